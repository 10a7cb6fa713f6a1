/*
 * Each frame, checks the shared static counters on levelcompleted and shows either the
 * level-complete panel or the game-over panel. Either panel freezes time, hides the main panel and
 * disables the zoom and fire controls. Start looks up the UI by tag and writes the starting
 * hits/thrown label. The two shown flags make each panel's setup run only once.
 */
using UnityEngine;

public class checkstatus : MonoBehaviour 
{
	public dfPanel gameoverpanel;
	public dfPanel levelcompletedpanel;
	
	public dfPanel trackpad;
	public dfButton zoom;
	public dfButton fire;
	
	public dfLabel totaltime;
	public dfLabel totalshoot;
	public dfLabel shothit;
	public dfLabel leveltime;
	
	public dfPanel mainpanel;
	
	
	bool levelcompletedshown;
	bool gameovershown;
	public float timer = 2f;
	// Use this for initialization
	void Start () 
	{
		// The previous scene may have left time frozen by a pause or end panel, so time is
		// restored here.
		Time.timeScale = 1;
		GameObject.FindGameObjectWithTag("totaldiskhitted").GetComponent<dfLabel>().Text = levelcompleted.count+"/"+levelcompleted.totalthrowdisk;
		trackpad = GameObject.FindGameObjectWithTag("lookpad").GetComponent<dfPanel>();
		zoom = GameObject.FindGameObjectWithTag("zoom").GetComponent<dfButton>();
		fire = GameObject.FindGameObjectWithTag("fire").GetComponent<dfButton>();
		mainpanel = GameObject.FindGameObjectWithTag("mainpanel").GetComponent<dfPanel>();
		levelcompletedpanel = GameObject.FindGameObjectWithTag("levelcompletedpanel").GetComponent<dfPanel>();
		gameoverpanel = GameObject.FindGameObjectWithTag("gameoverpanel").GetComponent<dfPanel>();
		totalshoot = GameObject.FindGameObjectWithTag("totalshoot").GetComponent<dfLabel>();
		shothit = GameObject.FindGameObjectWithTag("l-sh").GetComponent<dfLabel>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Debug.Log("time : "+timer);
		// The goal is currentlevel*5 hits. At level 2 that is 10 hits, while guicontroller sets 20
		// disks to be thrown.
		if(levelcompleted.count >= levelcompleted.currentlevel*5)
		{
			if(!levelcompletedshown)
			{
				
				// Update still runs at timeScale 0; levelcompletedshown keeps this to a single pass.
				Time.timeScale = 0;
				levelcompletedshown = true;
				levelcompletedpanel.IsVisible = true;
				mainpanel.IsVisible = false;
				mainpanel.IsInteractive = false;
				zoom.IsInteractive = false;
				fire.IsVisible =  false;
				fire.IsInteractive =  false;
				// This saves the current level, not the next one, so the next level's button stays
				// locked until guicontroller's nextlevel saves the higher number.
				PlayerPrefs.SetInt ("levelplayed", levelcompleted.currentlevel);
				totalshoot.Text = levelcompleted.totalshoot.ToString ();
				shothit.Text = levelcompleted.shoothit.ToString ();

				
			}
		}
		if(!gameovershown)
		{
			// diskthrow stops throwing only after totaldisk passes totalthrowdisk, so this is true
			// once every disk is out.
			if(levelcompleted.totaldisk > levelcompleted.totalthrowdisk || timer<=0f)
			{
				Debug.Log ("time : " + timer);
				if(levelcompleted.count < levelcompleted.totalthrowdisk || timer <= 0f)
				{
					Time.timeScale = 0;
					gameovershown = true;
					gameoverpanel.IsVisible = true;
					
					// These lines swap the label references from Start for the ts and sh labels,
					// so the final stats are written on the game-over panel.
					totalshoot = GameObject.FindGameObjectWithTag("ts").GetComponent<dfLabel>();
					totalshoot.Text = levelcompleted.totalshoot.ToString();
					shothit = GameObject.FindGameObjectWithTag("sh").GetComponent<dfLabel>();
					shothit.Text = levelcompleted.shoothit.ToString();
					
					
					// Counters are zeroed here because they are static and would otherwise carry
					// into a restarted scene.
					levelcompleted.totaldisk = 0;
					levelcompleted.count = 0;
					
					levelcompleted.totalshoot = 0;
					levelcompleted.shoothit = 0;
					
					mainpanel.IsVisible =  false;
					mainpanel.IsInteractive = false;
					zoom.IsInteractive =  false;
					fire.IsInteractive =  false;
					fire.IsVisible =  false;
				}
			}
		}
	}
}
