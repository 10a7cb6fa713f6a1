/*
 * Handles main-menu clicks by control name, playing a sound and then switching panels or loading a
 * scene. Start uses the same level-10 rule as the in-game controller to choose scene 1 or 2.
 * Opening the mission or option panel records that screen in GameStatus.CurrentScreen. Opening
 * mission selection also makes the main menu non-interactive until buttonback restores it.
 */
using UnityEngine;

public class guimainmenu : MonoBehaviour 
{
	public dfPanel mainmenu;
	public dfPanel missionselection;
	public dfPanel option;
	public GameObject soundsource;
	// Use this for initialization
	void Start () 
	{
		if(GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen("Mainmenu");
	}
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) 
	{
		soundsource.GetComponent<AudioSource>().Play();
		if(control.name == "startgamebutton")
		{
			if(levelcompleted.currentlevel<=10)
			{
				Application.LoadLevel(1);
			}
			else
			{
				Application.LoadLevel(2);
			}
		}
		if(control.name == "showmissionselection")
		{
			GameStatus.CurrentScreen = GameScreen.LevelSelectionPanel;
			mainmenu.IsVisible = false;
			mainmenu.IsInteractive = false;
			missionselection.IsVisible = true;
		}
		if(control.name == "option")
		{
			GameStatus.CurrentScreen = GameScreen.SettingPanel;
			option.IsVisible = true;
			mainmenu.IsVisible = false;
		}
		// Back only swaps the option panel for the main menu and leaves GameStatus.CurrentScreen
		// unchanged.
		if(control.name == "Back")
		{
			Debug.Log("back");
			mainmenu.IsVisible = true;
			option.IsVisible = false;
		}
		if(control.name == "moregames")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
		
		if(control.name == "buttonback")
		{
			mainmenu.IsVisible = true;
			mainmenu.IsInteractive = true;
			missionselection.IsVisible = false;
		}
		
		
	}
}
