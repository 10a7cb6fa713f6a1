using UnityEngine;

/// <summary>
/// Acts only after this camera is detached from its parent; it then turns toward the target and
/// removes itself 3 seconds later.
/// </summary>
public class actioncamera : MonoBehaviour {
	public GameObject looktarget;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.parent == null) {
						var targetRotation = Quaternion.LookRotation (looktarget.transform.position - transform.position);
						transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * 1f);
						// Called every frame while detached. Each call schedules another destroy,
						// but the object is removed when the first one runs.
						Destroy (gameObject, 3f);
				}
	}
}
