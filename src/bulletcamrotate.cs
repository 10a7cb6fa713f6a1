using UnityEngine;

public class bulletcamrotate : MonoBehaviour 
{
	public GameObject obj;
	// Use this for initialization
	void Start () 
	{
		// Orbits the parent's first child, starting from a random angle around it.
		obj = transform.parent.GetChild(0).gameObject;
		transform.RotateAround(obj.transform.position,Vector3.up,Random.Range(0,360));
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GetComponent<Camera>().enabled)
		{
			if(transform.parent != null)
			{
				transform.LookAt(obj.transform);
				transform.RotateAround(obj.transform.position,Vector3.up,-0.4f);
			}
		}
	}
}
