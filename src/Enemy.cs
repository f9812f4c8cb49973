using UnityEngine;

/// <summary>
/// Pooled oncoming car that drives toward the player at its speed; it goes back to the pool by
/// parking at x=50, off the road.
/// </summary>
public class Enemy : MonoBehaviour {
	
	public CharacterController controller;
	// Explosion prefab, holding a KillPS
	public GameObject explosion;
	public bool isActive;
	private float speed;
	private Vector3 linearVector;
	
	// Update is called once per frame
	void Update () {
		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME) {
			if (isActive) {
				if (transform.position.z < LevelManager.disablerPoint) {
					Desactive(0);
				} else {
					linearVector = Vector3.zero;
					linearVector.z -= speed * Time.deltaTime;
					linearVector.y += Physics.gravity.y * Time.deltaTime;
					controller.Move(linearVector);
				}
			}
		} else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER) {
			// A run paused to the menu keeps its cars.
			if (!LevelManager.Instance.isStop) {
				Desactive(0);
			}
		}
	}
	
	public void Activate(Vector3 position, float speed) {
		transform.position = position;
		this.speed = speed;
		isActive = true;
	}
	
	// Halts the car where it stands.
	public void stopCars() {
		speed = 0;
	}
	
	// Back to the pool at the start of a new run, parked at z.
	public void init(float z) {
		Desactive(z);
	}
	
	void Desactive(float z) {
		isActive = false;
		transform.position = new Vector3(50f, 0, z);
	}
	
	// Shot down by a laser: it explodes, pays 15 coins and leaves the road.
	void OnTriggerEnter(Collider hit) {
		if (hit.GetComponent<LaserHitScanner>()) {
			GameObject ps = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
			ps.GetComponent<KillPS>().target = transform;
			Player.Instance.AddExpCoin();
			Desactive(0);
		}
	}
}
