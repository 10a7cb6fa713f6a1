using UnityEngine;

public class deattachparrents : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		// Detaches at start so it moves in world space, free of its former parent's transform.
		transform.parent = null;
	}
	
}
