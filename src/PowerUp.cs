/*
 * A pickup that slides along -z under a CharacterController while LevelManager is in GAME. It
 * parks itself at x=-120 when it passes LevelManager.disablerPoint, when collected, or at GAMEOVER
 * unless isStop is set. Activate places it and turns it on.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {

	public CharacterController controller;
	public ParticleSystem starsystem;
	public float speedAcceleration = 0f;
	Vector3 linearVector;
	public bool isActive=false;
	
	// Use this for initialization

	void Start () {
		Desactive();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME){
			if(isActive){
				// Turned back on every active frame because Desactive switches emission off.
				starsystem.enableEmission=true;
				if(transform.position.z<LevelManager.disablerPoint){
					Desactive();
					
				}else{
					linearVector = Vector3.zero;
				
					// With speedAcceleration left at 0, the pickup only falls and does not
					// advance.
					linearVector.z -= speedAcceleration*Time.deltaTime;
				
					linearVector.y += Physics.gravity.y * Time.deltaTime;
				
					controller.Move(linearVector);
				}
			}
		}else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER){
			if(!LevelManager.Instance.isStop){
				Desactive();
			}
		}
	}
	
	public void Activate(Vector3 position){
		
		transform.position=position;
		isActive=true;
	}
	
	public void Desactive(){
		isActive=false;
		starsystem.enableEmission=false;
		
		transform.position=new Vector3(-120f,0,0);
	}
	
	public void CallDestroy(){
		Desactive();
	}
}
