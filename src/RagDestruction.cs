/*
 * A wreck body that flies off with a set velocity. SetVelocity chooses its sideways speed and
 * spin. Update keeps rewriting the velocity to (rforce, rforce/5, 10) until the wreck passes z=-13
 * during GAME, or the level reaches GAMEOVER, and then destroys it.
 */
using UnityEngine;

public class RagDestruction : MonoBehaviour
{
	private static float force = 10f;
	private float rforce =10f;

    void Update()
    {
       if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME){
			if(transform.position.z<- 13){
				Destroy(this.gameObject);
				return;
			}
		}else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER){
			Destroy(this.gameObject);
		}
		
		rigidbody.velocity=new Vector3(rforce,rforce/5f,force);
    }
    
	
	public void SetVelocity(float rforce,float angular){
		
		this.rforce=rforce;
		rigidbody.velocity=new Vector3(rforce,0,force);
		rigidbody.angularVelocity=new Vector3(-angular,0,0);
	}
}
