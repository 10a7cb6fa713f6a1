using UnityEngine;

/// <summary>
/// The main menu shows a banner on start, and the Escape key opens the exit panel with an
/// interstitial ad.
/// </summary>
public class MainMenuEscapeScript : MonoBehaviour {
	public dfPanel ExitPanel;
	// Use this for initialization
	void Start () {
		AdmobVNTIS._showBanner ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			AdmobVNTIS_Interstitial._showInterstitialImmediately ();
			ExitPanel.IsVisible=true;
			// The raised ZOrder keeps the exit panel drawn above the other menu controls.
			ExitPanel.ZOrder=12;
		}
	}
}
