/*
 * Handles nextlevel and restart for the mission-based mode. Each clears the MISSITIONMANAGER kill,
 * shot and headshot values, sets Gamemanager.guienable1 and reloads the current scene. Only
 * nextlevel increments missionnumber.
 */
using UnityEngine;

public class ingamegui : MonoBehaviour {

	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent) 
	{
	if(control.name == "nextlevel")
	{
			Gamemanager.guienable1 = true;
			MISSITIONMANAGER.headshot = false;
			MISSITIONMANAGER.missionnumber++;
			MISSITIONMANAGER.enemykilled = 0;
			MISSITIONMANAGER.bulletfired = 0;
			Application.LoadLevel(Application.loadedLevel);
		}
		if(control.name == "restart")
		{
			Gamemanager.guienable1 = true;
			MISSITIONMANAGER.headshot = false;
			MISSITIONMANAGER.enemykilled = 0;
			MISSITIONMANAGER.bulletfired = 0;
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
}
