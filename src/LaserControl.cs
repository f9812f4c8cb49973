using UnityEngine;

public class LaserHitScanner : MonoBehaviour
{	
    public LaserMovement laser;
	
    void OnTriggerEnter(Collider hit)	
    {
		// Removes the whole laser, not only this scanner, on hitting an enemy.
		if(hit.gameObject.tag == "Enemy")
        {
            Destroy(laser.gameObject);
        }
    }
}

public class LaserMovement : MonoBehaviour
{	
	// Measured in meters per second
	public float laserSpeed;
	
	// Measured in seconds
	public float lifetime;
	
	private Transform mytransform;

	// Use this for initialization
	void Start ()
	{
		mytransform = transform;
		// Lasers that hit nothing are still destroyed after lifetime seconds.
		Destroy(gameObject, lifetime);
	}
	
	// Update is called once per frame
	void Update ()
	{
		float moveDistance = laserSpeed * Time.deltaTime;
		// Moves along the laser's own forward axis, so its rotation sets the direction.
		mytransform.Translate(0, 0, moveDistance);
	}
}
