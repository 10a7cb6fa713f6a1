/*
 * Keeps the volume set by a progress bar in a static field. Start restores the bar from that
 * field, and each change applies the new value to every AudioSource and stores it.
 */
using UnityEngine;

public class ProgressBarEvents : MonoBehaviour {
	public static float volumevalue =1;
	void Start()
	{
		gameObject.GetComponent<dfProgressBar> ().Value = volumevalue;
	}
	public void OnValueChanged( dfControl control, float value ) {
		var allAudioSources = FindObjectsOfType<AudioSource> ();
		foreach(var audioS in allAudioSources)
		{
			audioS.GetComponent<AudioSource>().volume=control.GetComponent<dfProgressBar>().Value;
		}
		volumevalue = control.GetComponent<dfProgressBar> ().Value;
	}
}
