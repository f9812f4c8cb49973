using UnityEngine;

/// <summary>
/// Pooled roadside light; parked off-screen instead of destroyed so it can be reused.
/// </summary>
public class Lamppost : MonoBehaviour {
	
	public Light slight;
	private float speedAcceleration;
	private Vector3 linearVector;
	public bool isActive;
	
		 // Use this for initialization
	void Start () {
		Desactive();
	}
	
	// Update is called once per frame
	void Update () {

		if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
			//Destroy if it is time...
			if (transform.position.z < LevelManager.disablerPoint) {
				Desactive();
				return;
			}
			
			linearVector = Vector3.zero;
			// Create iteration vector
			linearVector.z -= speedAcceleration * Time.deltaTime;
			
			// Make the iteration... 
			transform.position = transform.position + linearVector;
		}
		else if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAMEOVER)
		{
			Desactive();
		}

	}
	
	public void Activate(Vector3 position, float speedAcceleration)
	{
		transform.position = position;
		this.speedAcceleration = speedAcceleration;
		isActive = true;
		slight.enabled = true;
	}
	
	public void Desactive()
	{
		isActive = false;		
		slight.enabled = false;
		// Parking spot far to the side, out of view, while the lamp waits in the pool.
		transform.position = new Vector3(-120f, 0, 0);
	}
	
	// Keeps the lamp where it is; it moves at the new speed from now on.
	public void setSpeed(float speedAcceleration)
	{
		this.speedAcceleration = speedAcceleration;
	}
	
	public void CallDestroy()
	{
		Desactive();
	}
}
