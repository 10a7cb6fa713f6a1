/*
 * Sets up and judges one mission of a shooting game. Start reads the static missionnumber, moves
 * the player to that mission's spawn transform and destroys the parent object of every enemy in
 * each group the mission does not use. Update then checks each frame the static counters
 * enemykilled and bulletfired (and headshot for mission 1) against that mission's pass or fail
 * thresholds. On a result it clears Gamemanager.guienable1 and starts a coroutine that, after two
 * seconds, shows the pass or fail panel and hides the main panel. This class only reads the
 * counters and never resets them.
 */
using UnityEngine;
using System.Collections;

public class MISSITIONMANAGER : MonoBehaviour {
    /// <summary>
    /// Read only in mission 1: a pass needs this set at the time the first bullet exists.
    /// </summary>
    public static bool headshot;
	/// <summary>
	/// Defaults to 9. Because it is static, whatever value it holds when the scene starts picks the
	/// branch in both Start and Update; a value outside 1 to 9 matches no branch, so no enemies are
	/// removed and the player is not moved.
	/// </summary>
	public static int missionnumber = 9;
	/// <summary>
	/// Static kill counter compared against each mission's threshold every frame.
	/// </summary>
	public static int enemykilled;
	/// <summary>
	/// Static shot counter used by the shot limits of missions 2 and 4 to 7.
	/// </summary>
	public static int bulletfired;
	public bool flag;
	/// <summary>
	/// Spawn markers indexed by mission number minus one; missions 8 and 9 both use index 7, so
	/// eight entries cover every mission.
	/// </summary>
	public GameObject[] playerpositions;
	/// <summary>
	/// Each entry is an enemy whose parent object is the unit removed when its group is not needed;
	/// mission N keeps enemieslevelN, and mission 9 removes all eight groups.
	/// </summary>
	public GameObject[] enemieslevel1;
	public GameObject[] enemieslevel2;
	public GameObject[] enemieslevel3;
	public GameObject[] enemieslevel4;
	public GameObject[] enemieslevel5;
	public GameObject[] enemieslevel6;
	public GameObject[] enemieslevel7;
	public GameObject[] enemieslevel8;
	public GameObject player;
	/// <summary>
	/// mainpanel is hidden and one of the other two is shown when the mission ends.
	/// </summary>
	public dfPanel mainpanel,missionpasspanel,missionfailpanel;
	/// <summary>
	/// Activated in mission 9 once at least two enemies are dead.
	/// </summary>
	public GameObject level9helicopter;

	// Use this for initialization
	void Start () {
		// Mission 1 keeps only enemieslevel1.
		if (missionnumber==1)
		{
			// Both position and rotation are copied, so the player starts facing the way the
			// marker faces.
			player.transform.position=playerpositions[0].transform.position;
			player.transform.rotation=playerpositions[0].transform.rotation;

			foreach(GameObject go in enemieslevel8)
			{
				// Destroying the parent removes the enemy together with everything grouped under
				// it, such as its hiding point.
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		// Mission 2 keeps enemieslevel2 but starts those enemies crouched in cover.
		if (missionnumber==2)
		{
			player.transform.position=playerpositions[1].transform.position;
			player.transform.rotation=playerpositions[1].transform.rotation;

			foreach(GameObject go in enemieslevel2)
			{
				// The hiding status makes NWEEMENYAI crouch until its hiding timer runs out, after
				// which it moves to a patrol point.
				go.GetComponent<NWEEMENYAI>().cruttentStatus=NWEEMENYAI.Status.hiding;
				// Each enemy's parent must have a child named hidingpoint, because the enemy is
				// placed exactly there.
				go.transform.position=go.transform.parent.FindChild("hidingpoint").position;
			}
			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		// Missions 3 to 8 follow the same pattern: spawn at index mission minus one and keep only
		// that mission's group.
		if (missionnumber==3)
		{
			player.transform.position=playerpositions[2].transform.position;
			player.transform.rotation=playerpositions[2].transform.rotation;

			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		if (missionnumber==4)
		{
			player.transform.position=playerpositions[3].transform.position;
			player.transform.rotation=playerpositions[3].transform.rotation;
			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		if (missionnumber==5)
		{
			player.transform.position=playerpositions[4].transform.position;
			player.transform.rotation=playerpositions[4].transform.rotation;

			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		if (missionnumber==6)
		{
			player.transform.position=playerpositions[5].transform.position;
			player.transform.rotation=playerpositions[5].transform.rotation;
			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		if (missionnumber==7)
		{
			player.transform.position=playerpositions[6].transform.position;
			player.transform.rotation=playerpositions[6].transform.rotation;
			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		if (missionnumber==8)
		{
			player.transform.position=playerpositions[7].transform.position;
			player.transform.rotation=playerpositions[7].transform.rotation;
			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
		// Mission 9 uses mission 8's spawn point and removes all eight groups, so none of these
		// arrayed enemies remain.
		if (missionnumber==9)
		{
			player.transform.position=playerpositions[7].transform.position;
			player.transform.rotation=playerpositions[7].transform.rotation;
			foreach(GameObject go in enemieslevel1)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel2)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel3)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel4)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel5)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel6)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel7)
			{
				Destroy(go.transform.parent.gameObject);
			}
			foreach(GameObject go in enemieslevel8)
			{
				Destroy(go.transform.parent.gameObject);
			}
		}
	}

	/// <summary>
	/// Waits delaytime seconds of scaled game time, then swaps the main panel for the pass panel.
	/// </summary>
	IEnumerator missionpassdelay(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		missionpasspanel.gameObject.SetActive(true);
		mainpanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Same as the pass delay, but it shows the fail panel.
	/// </summary>
	IEnumerator missionfaildelay(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		missionfailpanel.gameObject.SetActive(true);
		mainpanel.gameObject.SetActive(false);
	}
	
	void Update () {
		// Mission 1 is decided in the first frame in which any object tagged Bullet exists. A pass
		// needs headshot set and at least one kill; every other case fails.
		if (missionnumber==1)
		{
			if (GameObject.FindGameObjectWithTag("Bullet")!=null)
			{
				if (headshot)
				{
					if (enemykilled>=1)
					{
						Debug.Log("Mission 1 pass");
						Gamemanager.guienable1=false;
						StartCoroutine( missionpassdelay(2f) );
					}
					else
					{
						Debug.Log("mission 1 fail");
						Gamemanager.guienable1=false;
						StartCoroutine( missionfaildelay(2f) );
					}
				}
				else
				{
					Debug.Log("mission 1 fail");
					Gamemanager.guienable1=false;
					StartCoroutine( missionfaildelay(2f) );
				}
			}
		}

		// Mission 2 waits for two shots, then passes only with two or more kills. For example, 2
		// shots and 1 kill fails.
		if (missionnumber==2)
		{
			if (bulletfired>=2)
			{
				if (enemykilled>=2)
				{
					Debug.Log("Mission 2  pass");
					Gamemanager.guienable1=false;
					StartCoroutine( missionpassdelay(2f) );
				}
				else
				{
					Debug.Log("mission 2 fail");
					Gamemanager.guienable1=false;
					StartCoroutine( missionfaildelay(2f) );
				}
			}

		}
		// Pass and fail are tested separately, so some states decide nothing and the mission
		// continues. For example, 1 kill after 2 shots matches neither branch, and neither does 2
		// kills after 4 shots.
		if (missionnumber==4)
		{
			if(enemykilled>=2 && bulletfired<=3)
			{
				Debug.Log("Mission 4  pass");
				Gamemanager.guienable1=false;
				StartCoroutine( missionpassdelay(2f) );
			}
			if (enemykilled<2 && bulletfired>3)
			{
				Debug.Log("mission 4 fail");
				Gamemanager.guienable1=false;
				StartCoroutine( missionfaildelay(2f) );
			}
		}
		// Mission 5 needs three kills within three shots. Below, mission 6 needs two within two
		// and mission 7 three within three.
		if (missionnumber==5)
		{
			if(enemykilled>=3 && bulletfired<=3)
			{
				Debug.Log("Mission 5  pass");
				Gamemanager.guienable1=false;
				StartCoroutine( missionpassdelay(2f) );
			}
			if (enemykilled<3 && bulletfired>3)
			{
				Debug.Log("mission 5 fail");
				Gamemanager.guienable1=false;
				StartCoroutine( missionfaildelay(2f) );
			}
		}
		if (missionnumber==6)
		{
			if(enemykilled>=2 && bulletfired<=2)
			{
				Debug.Log("Mission 6  pass");
				Gamemanager.guienable1=false;
				StartCoroutine( missionpassdelay(2f) );
			}
			if (enemykilled<2 && bulletfired>2)
			{
				Debug.Log("mission 6 fail");
				Gamemanager.guienable1=false;
				StartCoroutine( missionfaildelay(2f) );
			}
		}
		if (missionnumber==7)
		{
			if(enemykilled>=3 && bulletfired<=3)
			{
				Debug.Log("Mission 7  pass");
				Gamemanager.guienable1=false;
				StartCoroutine( missionpassdelay(2f) );
			}
			if (enemykilled<3 && bulletfired>3)
			{
				Debug.Log("mission 7 fail");
				Gamemanager.guienable1=false;
				StartCoroutine( missionfaildelay(2f) );
			}
		}
		// Mission 8 has only a pass condition, four kills, with no shot limit and no fail branch.
		if (missionnumber==8)
		{
			if(enemykilled>=4)
			{
				Debug.Log("Mission 8  pass");
				Gamemanager.guienable1=false;
				StartCoroutine( missionpassdelay(2f) );
			}
		}
		if (missionnumber==9)
		{
			// SetActive runs every frame from two kills on, so level9helicopter must be assigned
			// for mission 9.
			if(enemykilled>=2)
			{
				level9helicopter.SetActive (true);
			}
			// Six kills end mission 9 with a pass; this mission has no fail branch.
			if(enemykilled>=6)
			{
				Debug.Log("Mission 9  pass");
				Gamemanager.guienable1=false;
				StartCoroutine( missionpassdelay(2f) );
			}
		}

	}
}
