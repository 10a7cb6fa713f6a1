using UnityEngine;

public class destroybrokenpics : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		// Each spawned fragment removes itself after five seconds, capping how many stay alive.
		Destroy(this.gameObject,5);
	}

}
