using UnityEngine;

/// <summary>
/// Unlocks level buttons from saved progress. With levelplayed 3, buttons[1] and [2] get the
/// sprites "2" and "3" and become clickable, and buttons[0] is left as it is.
/// </summary>
public class buttonbehaviour : MonoBehaviour 
{

	public dfButton[] buttons;
	// Use this for initialization
	void Start () 
	{
		if(!PlayerPrefs.HasKey("levelplayed"))
		{
			PlayerPrefs.SetInt("levelplayed",1);
		}
		int levelplayed = PlayerPrefs.GetInt("levelplayed");
		for(int i=1;i<levelplayed;i++)
		{
			buttons[i].BackgroundSprite = (i+1).ToString();
			buttons[i].IsInteractive = true;
		}
	}

}
