/*
 * A thrown target that destroys itself after 10 seconds and is launched with a random push. The
 * forward part of the push grows by 200 for each level, giving 20600 at level 3. When diskHit is
 * called, it counts the hit, updates the hits/thrown label, spawns brokenpartsnumber fragments and
 * then destroys the disk.
 */
using UnityEngine;

public class disk : MonoBehaviour 
{
	public GameObject brokenparts;
	public float brokenpartsnumber;

	// Use this for initialization
	void Start () 
	{
		Destroy(this.gameObject,10);
		rigidbody.AddForce(new Vector3(Random.Range(-10000,20000),Random.Range(2000,18000),levelcompleted.currentlevel*200+20000));
		
	}
	
	public void diskHit()
	{
		levelcompleted.count++;
		GameObject.FindGameObjectWithTag("totaldiskhitted").GetComponent<dfLabel>().Text = levelcompleted.count+"/"+levelcompleted.totalthrowdisk;
		for(int i=0;i < brokenpartsnumber;i++)
		{

			Instantiate(brokenparts,transform.position,Quaternion.identity);
			rigidbody.AddExplosionForce(20f,transform.position,5f);
		}
		levelcompleted.shoothit++;
		Destroy(this.gameObject);
	}
}
