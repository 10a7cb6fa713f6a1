/*
 * Routes button clicks on the in-game panels by control name, playing the click sound first. Level
 * changes reset the static counters on levelcompleted before loading a scene. Scene 1 is used for
 * levels up to 10 and scene 2 after that. Pause and resume toggle the panels and Time.timeScale.
 */
using UnityEngine;

public class guicontroller : MonoBehaviour 
{
	public dfPanel pause;
	public dfPanel quit;
	public dfPanel main;
	public GameObject soundsource;
	public GameObject cube4;
	public GameObject cube5;
	public GameObject cube6;
	// Use this for initialization
	void Start () 
	{
	}
	
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) 
	{
		soundsource.GetComponent<AudioSource>().Play();
		if(control.name == "nextlevel")
		{
			AdmobVNTIS_Interstitial._showInterstitialImmediately();
			levelcompleted.totaldisk = 0;
			levelcompleted.count = 0;
			
			levelcompleted.totalshoot = 0;
			levelcompleted.shoothit = 0;
			levelcompleted.currentlevel++;
			// Sets how many disks the new level throws. Level 3 gets 25 disks, and checkstatus
			// requires 15 hits.
			levelcompleted.totalthrowdisk = 10+levelcompleted.currentlevel*5;
			// Saving the new level number unlocks its button, through buttonbehaviour's loop, the
			// next time the menu loads.
			PlayerPrefs.SetInt ("levelplayed", levelcompleted.currentlevel);
			// Moving from level 10 to 11 gives 65 disks and loads scene 2.
			if(levelcompleted.currentlevel<=10)
			{
				Application.LoadLevel(1);
			}
			else
			{
				Application.LoadLevel(2);
			}
		}
		if(control.name == "restart")
		{
			// Restart keeps currentlevel and only clears this attempt's counters.
			levelcompleted.count = 0;
			levelcompleted.totaldisk = 0;
			levelcompleted.shoothit = 0;
			levelcompleted.totalshoot = 0;
			
			if(levelcompleted.currentlevel<=10)
			{
				Application.LoadLevel(1);
			}
			else
			{
				Application.LoadLevel(2);
			}
		}
		if(control.name == "Mainmenu")
		{
			AdmobVNTIS_Interstitial._showInterstitialImmediately();
			levelcompleted.totaldisk = 0;
			levelcompleted.count = 0;
			
			levelcompleted.totalshoot = 0;
			levelcompleted.shoothit = 0;
			Application.LoadLevel(0);
		}
		if(control.name == "quityes")
		{
			Application.Quit();
		}
		if(control.name == "quitno")
		{
			AdmobVNTIS_Interstitial._showInterstitialImmediately();
			quit.IsVisible = false;
		}
		if(control.name == "pause")
		{
			pause.ZOrder = 10;
			pause.IsVisible = true;
			main.IsVisible =  false;
			// A timeScale of 0 makes Time.deltaTime 0, which stops disk throwing, play-time
			// counting and the enemy timers until resume sets it back to 1.
			Time.timeScale = 0f;
		}
		if(control.name == "resume")
		{
			main.ZOrder = 10;
			pause.IsVisible = false;
			main.IsVisible = true;
			Time.timeScale = 1;
		}
	    if(control.name=="rateus")
		{		
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.skeetgame");
		}
		
	}
}
