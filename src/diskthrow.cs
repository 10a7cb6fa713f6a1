/*
 * Each frame, adds to the total play time, opens the quit panel on Escape, and throws a disk from
 * a random throwing point every 2 seconds, tinting the disk by that point's index.
 */
using UnityEngine;

public class diskthrow : MonoBehaviour 
{
	public dfPanel quit;
	public dfPanel mainpanel;
	public GameObject  disk;
	public GameObject[] throwingpoint;
	public dfLabel diskthrown;
	
	float delaytime;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			AdmobVNTIS_Interstitial._showInterstitialImmediately();
			quit.IsVisible=true;
			// ZOrder 12 places the quit panel above the pause and main panels, which guicontroller
			// raises to 10.
			quit.ZOrder = 12;
		}
		totaltime();
		delaytime += Time.deltaTime;
		// A disk is thrown while totaldisk is at most totalthrowdisk, and the count goes up before
		// the spawn. With 20 disks set for the level, 21 disks are thrown and totaldisk ends at
		// 21, the value checkstatus reads as all disks thrown.
		if(delaytime > 2f && !(levelcompleted.totaldisk > levelcompleted.totalthrowdisk))
		{

					levelcompleted.totaldisk++;
					delaytime = 0f;
					// Random.Range(int,int) excludes Length, so any index of throwingpoint can be
					// drawn. Only indexes 0 to 3 have a colour branch below.
					int t = Random.Range(0,throwingpoint.Length);
					
					if(t==0)
					{
						(Instantiate(disk, throwingpoint[t].transform.position,throwingpoint[t].transform.rotation) as GameObject).GetComponent<MeshRenderer>().materials[0].color = Color.blue;
					}
					if(t==1)
					{
						(Instantiate(disk, throwingpoint[t].transform.position,throwingpoint[t].transform.rotation) as GameObject).GetComponent<MeshRenderer>().materials[0].color = Color.cyan;
					}
					if(t==2)
					{
						(Instantiate(disk, throwingpoint[t].transform.position,throwingpoint[t].transform.rotation) as GameObject).GetComponent<MeshRenderer>().materials[0].color = Color.yellow;
					}
					if(t==3)
					{
						(Instantiate(disk, throwingpoint[t].transform.position,throwingpoint[t].transform.rotation) as GameObject).GetComponent<MeshRenderer>().materials[0].color = Color.red;
					}
			
		}
	}
	public void totaltime()
	{
		levelcompleted.totaltime += Time.deltaTime;
	}
}
