using UnityEngine;

public class Gamemanager : MonoBehaviour 
{
	// A mission result turns the in-game GUI off; ingamegui turns it back on.
	public static bool guienable1 = true;
}
