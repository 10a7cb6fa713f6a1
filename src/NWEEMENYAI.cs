/*
 * Drives one enemy through a state machine kept in cruttentStatus. Start finds the target by tag
 * and, for patrol states, sends the NavMeshAgent to the current patrol point. While the enemy is
 * alive, Update plays currentanimation and runs the branch for the current state, and several
 * branches hand off to another: changeingposition and runtohide end in firing, more than three
 * shots switch to hiding, and hiding times out into changeingposition. The first frame in which
 * any object tagged Bullet exists also schedules a switch to runtohide one second later. An object
 * named commander uses a different set of animations and a faster run speed.
 */
using UnityEngine;
using System.Collections;

public class NWEEMENYAI : MonoBehaviour {
	public enum Status {firing,hiding,changeingposition,idel,runtohide,petrol,holdingcaptive,relaxedpetrol};
	/// <summary>
	/// Waypoints used by the patrol states and as new cover spots when changing position;
	/// currentindex selects the active one.
	/// </summary>
	public GameObject[] petrolpoints;
	public int currentindex,previousindex;
	public Status cruttentStatus;
	private string currentanimation;
	public string targettag;
	private bool dead;
	private bool pointchange;
	private float timer;
	private float timer2;
	private float hidingtimer;
	public GameObject player;
	public GameObject hidingpoint;
	public bool flag2;
	/// <summary>
	/// ideltimer counts the seconds of the pause at patrol point 1 in relaxedpetrol, and
	/// standwhilepetroltime is the length of that pause.
	/// </summary>
	public float ideltimer,standwhilepetroltime;
	// Use this for initialization
	void Start () {
		// An object tagged targettag must exist when Start runs, because the firing state aims at
		// player every frame.
		player=GameObject.FindGameObjectWithTag(targettag);
		if(transform.name=="commander")
		{
			currentanimation="Move_Walk225";
		}
		else
		{
			currentanimation="CrouchRun";
		}
		// Patrol states need a starting destination, because the patrol code in Update only sets a
		// new one when a point is reached.
		if(cruttentStatus==Status.petrol || cruttentStatus==Status.relaxedpetrol)
		{
			gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
		}

}
		/// <summary>
		/// Set once the delayed switch to runtohide has been started, so it is scheduled only one
		/// time.
		/// </summary>
		public bool flag;
		/// <summary>
		/// Counts shots since the last switch to hiding; fireray increments it.
		/// </summary>
		public int shotfired;
		/// <summary>
		/// Seconds between shots in the firing state.
		/// </summary>
		public float firingrate;

		// Update is called once per frame
	void Update () {

		if (dead==false)
		{
			// Play is called every frame with the current name, so assigning currentanimation is
			// enough to change the clip.
			animation.Play(currentanimation);
			if (cruttentStatus==Status.changeingposition) {
				gameObject.GetComponent<NavMeshAgent>().enabled=true;
					// pointchange makes this setup run once per entry into the state; hiding and
					// the shot limit clear it again.
					if (pointchange==false)
					{
						pointchange = true;
						currentanimation="CrouchRun";
						// Shrinks the collider to the crouched shape used while running and
						// hiding.
						gameObject.GetComponent<BoxCollider>().center=new Vector3(0f,0.5f,0.15f);
						gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f,1f,0.79f);

						// This picks a different point from the last one; with a single patrol
						// point the loop is skipped and the same point is reused.
						while(currentindex==previousindex && petrolpoints.Length > 1)
						{
							currentindex=Random.Range(0,petrolpoints.Length);
						}
						// The chosen point is stored so that the next change of position avoids
						// it.
						previousindex = currentindex;
						gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
					}


				
					// Arriving within 1 unit of the chosen point turns it into a firing position.
					if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)< 1f)
					{
						cruttentStatus=Status.firing;
					}
				}
			if (cruttentStatus==Status.petrol) {
					gameObject.GetComponent<NavMeshAgent>().enabled=true;

			if (transform.name=="commander")
			{
				currentanimation = "Move_Walk225";
			}
			else
			{
				currentanimation = "RelaxedWalk";
			}
			gameObject.GetComponent<NavMeshAgent>().speed=1f;

				// Points are visited in a cycle; with three points the index goes 0, 1, 2, 0.
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)< 1f)
				{
					currentindex++;
					if(currentindex>= petrolpoints.Length)
					{
						currentindex=0;
					}
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
			}
			if (cruttentStatus==Status.relaxedpetrol)
			{
				
				if(Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position)< 1f)
				{
					// Only point 1 is a stop: the agent is disabled and flag2 starts the wait.
					// currentindex still advances below, so after the wait the enemy heads for
					// point 2, or for point 0 if there are only two points.
					if(currentindex==1)
					{
						currentanimation = "Idle";
						gameObject.GetComponent<NavMeshAgent>().enabled=false;
						flag2=true;
					}
					else
					{
					currentanimation = "RelaxedWalk";
					}
					currentindex++;
					if(currentindex>= petrolpoints.Length)
					{
						currentindex=0;
					}
					// While the agent is stopped no destination is set; the wait below sets it
					// when the agent is enabled again.
					if(gameObject.GetComponent<NavMeshAgent>().enabled)
					{
						gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
					}
				}
				if(flag2)
				{
					ideltimer+=Time.deltaTime;
					if(ideltimer>=standwhilepetroltime)
					{
						ideltimer=0;
						gameObject.GetComponent<NavMeshAgent>().enabled=true;
						flag2=false;
						currentanimation = "RelaxedWalk";
						if(gameObject.GetComponent<NavMeshAgent>().enabled)
						{
							gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
						}

					}
				}
			}
			if (cruttentStatus==Status.idel) {
					currentanimation = "Idle";

					gameObject.GetComponent<NavMeshAgent>().enabled=false;
				}
		if (cruttentStatus==Status.holdingcaptive) {
			currentanimation = "Standing";
		}
		if (cruttentStatus==Status.runtohide) {
			gameObject.GetComponent<NavMeshAgent>().enabled=true;
			
			if (transform.name=="commander")
			{
				currentanimation = "Move_Sprint450";
				gameObject.GetComponent<NavMeshAgent>().speed=5f;
			}
			else
			{
				currentanimation = "CrouchRun";
				gameObject.GetComponent<NavMeshAgent>().speed=3f;
			}
			gameObject.GetComponent<BoxCollider>().center=new Vector3(0f,0.5f,0.15f);
			gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f,1f,0.79f);
			
			gameObject.GetComponent<NavMeshAgent>().SetDestination(hidingpoint.transform.position);
			
			// The destination is set again every frame, and arriving within 1 unit switches to
			// firing.
			if(Vector3.Distance(transform.position,hidingpoint.transform.position)< 1f)
			{
				cruttentStatus=Status.firing;
			}
		}
		if (cruttentStatus==Status.firing) {
			// Enlarges the collider to the standing shape while firing.
			gameObject.GetComponent<BoxCollider>().center=new Vector3(0.11f,0.77f,0.02f);
			gameObject.GetComponent<BoxCollider>().size=new Vector3(0.52f,1.62f,0.36f);

					currentanimation="StandingFire";

					Vector3 dir = player.transform.position-transform.position;
					// Zeroing y keeps the turn on the horizontal plane.
					dir.y=0;
					// The turn limit is Time.time times 2 degrees, so it grows with time since the
					// game started; at 10 seconds it is 20 degrees per frame.
					transform.rotation = Quaternion.RotateTowards(transform.rotation,Quaternion.LookRotation(dir), Time.time*2f);



					timer+=Time.deltaTime;
					if(timer>firingrate)
					{
						timer=0;
						fireray();
					}
				}
				if (cruttentStatus==Status.hiding) {
					currentanimation="Crouch";
					gameObject.GetComponent<BoxCollider>().center=new Vector3(0f,0.5f,0.15f);
					gameObject.GetComponent<BoxCollider>().size=new Vector3(0.63f,1f,0.79f);

					hidingtimer+=Time.deltaTime;
					// The limit is drawn again every frame from the integers 6 to 9, so hiding
					// ends after a little more than 6 seconds and at most a little more than 9.
					if(hidingtimer>Random.Range(6,10))
					{
						hidingtimer=0;
						cruttentStatus=Status.changeingposition;
						pointchange=false;
					}
				}
		// On the fourth shot the enemy ducks into hiding and will later move to a new point.
		if(shotfired>3)
		{
				shotfired=0;
				cruttentStatus=Status.hiding;
				pointchange=false;
		}
		// In the first frame in which an object tagged Bullet exists, runtohide is scheduled; flag
		// stops this from repeating.
		if(GameObject.FindGameObjectWithTag("Bullet")!=null && flag==false)
		{
			StartCoroutine (delaytochangestate());
			flag=true;
		}
		}
	}

	public GameObject firingpositionmain,firingposition;
	public GameObject bullet;
	public float accuracy;
	IEnumerator delaytochangestate()
	{
		yield return new WaitForSeconds (1f);
		cruttentStatus=Status.runtohide;
	}

	public void fireray()
	{
		shotfired ++;
		// Points the main muzzle at the player before the random spread is added.
		firingpositionmain.transform.LookAt (player.transform);
		// Adds a random pitch and yaw of up to accuracy degrees either way.
		firingposition.transform.Rotate (Random.Range (-accuracy, accuracy), Random.Range (-accuracy, accuracy), 0f);
		Instantiate (bullet, firingposition.transform.position, firingposition.transform.rotation);
		// Resetting the local rotation keeps the spread of successive shots from adding up.
		firingposition.transform.localEulerAngles=new Vector3(0,0,0);
	}
}
