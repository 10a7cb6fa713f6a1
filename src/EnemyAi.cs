/*
 * Runs one enemy as a per-frame state machine that cycles from changeingposition (run to a patrol
 * point) to firing (turn toward the player and shoot) to hiding (crouch for a few seconds) and
 * back to changeingposition. Update sets the animation and box collider size for the current state
 * each frame. fireray counts each shot in shotfired, and Update moves the enemy into hiding once
 * that count passes 3. The player object is found once in Start by the name held in targettag.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour 
{
	public  GameObject[] petrolpoints;
	public  int currentindex;
	public int previousindex ;
	public enum Status
	{
		firing,
		hiding,
		changeingposition,
	}
	public Status cruttentStatus;
	string currentanimation;
	bool dead;
	bool pointchange;
	float timer;
	float timer2;
	float hidingtimer;
	public string targettag = "Player";
	public  GameObject player;
	
	public int shotfired;
	public float firingrate;
	public GameObject firingpositionmain;
	public GameObject firingposition;
	public GameObject bullet;
	public float accuracy;
	// Use this for initialization
	void Start () 
	{
		cruttentStatus = Status.changeingposition;
		player = GameObject.Find(targettag);
		currentanimation = "CrouchRun";

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!dead)
		{
			animation.Play(currentanimation);
			if(cruttentStatus == Status.changeingposition)
			{
				// pointchange makes the new destination get picked only once per move; hiding and
				// the shot-count check clear it so the next move chooses again.
				if(!pointchange)
				{
					pointchange = true;
					currentanimation = "CrouchRun";
					this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0.5f,0.15f);
					this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.63f,1f,0.79f);
					// Re-rolls until the index differs from the last point used;
					// Random.Range(int,int) excludes its upper bound. Both indexes start at 0, so
					// the first move still rolls. With a single patrol point the loop is skipped
					// and that point is reused.
					while(currentindex == previousindex && petrolpoints.Length > 1)
					{
						currentindex = Random.Range(0,petrolpoints.Length);

					}
					previousindex = currentindex;
					this.gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
				// Reaching within 1 unit of the target point ends the run and starts firing.
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position) < 1 )
				{
					cruttentStatus = Status.firing;
				}
			}
			if(cruttentStatus == Status.firing)
			{
				this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0.11f,0.77f,0.02f);
				this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.52f,1.62f,0.36f);
				currentanimation = "StandingFire";
				Vector3 vectortarget = player.transform.position - this.transform.position;
				// Zeroing the height difference keeps the enemy turning only around its vertical
				// axis.
				vectortarget.y = 0;
				this.transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(vectortarget),Time.time*2);
				timer += Time.deltaTime;
				// timer counts up between shots, so one shot leaves every firingrate seconds.
				if(timer > firingrate)
				{
					timer = 0f;
					fireray ();
				}
			}
			if(cruttentStatus == Status.hiding)
			{
				currentanimation = "Crouch";
				this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0.5f,0.15f);
				this.gameObject.GetComponent<BoxCollider>().size = new Vector3(0.63f,1f,0.79f);
				hidingtimer += Time.deltaTime;
				// Random.Range(3,6) yields 3, 4 or 5 and is rolled again every frame, so each
				// frame compares against a fresh threshold.
				if(hidingtimer > Random.Range(3,6))
				{
					hidingtimer = 0f;
					cruttentStatus = Status.changeingposition;
					pointchange = false;
				}
			}
			// This runs after the state blocks. The fourth shot makes shotfired 4, which sends the
			// enemy to hide and resets the count.
			if(shotfired > 3)
			{
				shotfired = 0;
				cruttentStatus = Status.hiding;
				pointchange= false;
			}
		}
	}
	/// <summary>
	/// Aims the parent firing point at the player and tilts the child by up to ±accuracy degrees in
	/// pitch and yaw. It then spawns the bullet along that tilted direction and zeroes the child's
	/// local rotation, so the spread does not build up from shot to shot.
	/// </summary>
	public void fireray()
	{
		shotfired++;
		firingpositionmain.transform.LookAt(player.transform);
		firingposition.transform.Rotate(Random.Range(-accuracy,accuracy),Random.Range(-accuracy,accuracy),0);
		Instantiate(bullet,firingposition.transform.position,firingposition.transform.rotation);
		firingposition.transform.localEulerAngles = new Vector3(0,0,0);
	}
}
