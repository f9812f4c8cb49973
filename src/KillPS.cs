using UnityEngine;

public class KillPS : MonoBehaviour {

	// The target we are following
	public Transform target;

	// Use this for initialization
	void Start () {
		// Removes the object one second after start, whatever it is following.
		Invoke("Kill",1);
	}
	
	void Kill () {
		Destroy(gameObject);
	}
	
	void Update () {
		// Make sure the target is valid.
		if (target) {
			// Follows the target only while it stays below x 40 and z 80, so it stops at that area
			// instead of trailing the target off.
			if (target.position.x < 40) {
				if (target.position.z < 80) {
					transform.position = target.position;
				}
			}
		}
	}
}
