using UnityEngine;

public class googlescene2 : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Logs the view only if an analytics instance exists in the scene.
		if(GoogleAnalytics.instance)
			GoogleAnalytics.instance.LogScreen("scene2");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
