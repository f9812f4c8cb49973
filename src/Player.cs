/*
 * Moves the player car sideways from tilt or left and right input, fires lasers from touches on
 * the ammo button, and tracks coins and ammo. All of this runs only while LevelManager is in GAME
 * and Working is set. Activate resets coins and the clip and places the car; Deactivate parks it
 * far to the side and clears Working. PlayerHitScanner calls ApplyDamage and the Add methods on
 * trigger contacts. ApplyDamage spawns a wreck, starts LevelManager's end coroutine and
 * deactivates the car. On GAMEOVER the motor sound stops and, unless LevelManager.isStop is set,
 * the car is deactivated.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	private static Player instance;
	/// <summary>
	/// Incremented per shot and zeroed every three seconds; nothing in this class reads it.
	/// </summary>
	private int shotsFired;
	public AudioClip coinPickupSound;
	private Vector3 linearVector;
	public CharacterController controller;
	public AudioSource motor_sound;
	/// <summary>
	/// Every entry must be assigned, since Update rotates each one.
	/// </summary>
	public GameObject[] F_Wheels = new GameObject[4];
	public float wheelAcceleration = 10.0f;
	public float torqueAcceleration = 32.0f;
	public float maxrotor = 10.0f;
	public bool Working = false;
	/// <summary>
	/// Time at which shotsFired is next zeroed, kept three seconds ahead.
	/// </summary>
	float resetTimer;
    public float limit = 4.5f;
	
	public int Coins;
	public int Ammo;
	
	public Transform muzzleFlash;
	public GameObject laser;
	public GameObject RagCar;
	private float muzzleFlashTimer = 0;
	
	/// <summary>
	/// Counts the shots that can still be fired; bulletsLeft copies it after each shot and feeds
	/// Ammo.
	/// </summary>
	public int bulletsperClip = 25;//bullets by Clip.
	public int bulletsLeft=0;
	
	public static Player Instance
	{
		get{return instance;}
	}
	
	void Awake ()
	{
		instance = this;
	}
	
	
	// Use this for initialization
	void Start ()
	{
		Coins=0;
		// Ammo gets the inspector clip size added before bulletsperClip is forced back to 25.
		Ammo+=bulletsperClip;
		bulletsperClip=25;
		resetTimer=Time.time+3f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if((LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME)
			&& Working==true){
			
			PlayCarSound();
			
			linearVector = Vector3.zero;
			
			// Tilt takes priority over the buttons. Any nonzero reading replaces them, so a
			// reading of 0.5 moves half of torqueAcceleration*deltaTime.
			if(InputManager.Instance.GetAccelerometer()!=0){
				linearVector.x = this.torqueAcceleration*InputManager.Instance.GetAccelerometer() * Time.deltaTime;
			}
			else if(InputManager.Instance.GetLeftPressed()){
				linearVector.x -= this.torqueAcceleration * Time.deltaTime;
			}else if(InputManager.Instance.GetRightPressed()){
				linearVector.x += this.torqueAcceleration * Time.deltaTime;
			}
			if(Time.time>resetTimer){
				shotsFired=0;
				resetTimer=Time.time+3f;
			}
			
			// One shot per frame in which the ammo button registers; the laser spawns half the
			// car's z scale ahead of its centre.
			if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_Ammo.pixelInset)){
				if(bulletsperClip>0){
					Vector3 v3Pos = new Vector3(transform.position.x,transform.position.y,transform.position.z+transform.localScale.z/2);
					Instantiate(laser, v3Pos, Quaternion.identity);
					
					shotsFired+=1;
					bulletsperClip--;
					bulletsLeft=bulletsperClip;
					
					muzzleFlashTimer = 0.1f;
					muzzleFlash.gameObject.SetActive(true);
				}
			}
			
			// The flash stays on for 0.1 s after the latest shot, and each new shot restarts that
			// timer.
			if(muzzleFlashTimer > 0.0f)
			{
				muzzleFlashTimer -= Time.deltaTime;
				if(muzzleFlashTimer <= 0.0f)
				{
					muzzleFlash.gameObject.SetActive(false);
				}	
			}
			// Rewritten every GAME frame, so Ammo shows the same count as bulletsLeft.
			Ammo=bulletsLeft;
			
			// Sideways motion that would carry the vehicle past plus or minus limit stops, so it
			// stays within 4.5 units of the road centre.
			if(linearVector.x > 0.0f){
				// The whole step is dropped, not trimmed. Example: at x=4.4, a step of 0.2 would
				// reach 4.6, so the car stays at 4.4 instead of reaching the edge.
				if(transform.position.x + linearVector.x > limit)
					linearVector.x = 0.0f;
			}if(linearVector.x < 0.0f){
				if(transform.position.x + linearVector.x < -limit)
					linearVector.x = 0.0f;
			}
			
			// linearVector is zeroed each frame, so only one frame's gravity step is applied; the
			// downward push does not build up.
			linearVector.y += Physics.gravity.y * Time.deltaTime;
			
			// The angle is the step as a fraction of a full button step. A full right step gives
			// -maxrotor degrees about z, a full left step +maxrotor, and a step cleared at the
			// edge gives 0.
			transform.localRotation = Quaternion.Euler(0,0,maxrotor*(-(linearVector.x/(this.torqueAcceleration*Time.deltaTime))));
			
			foreach(GameObject wheel in F_Wheels){
				// Wheels spin at a fixed rate whatever the steering; with wheelAcceleration 10
				// that is -1000 degrees per second about their x axis.
				wheel.transform.Rotate(wheelAcceleration * -100f * Time.deltaTime,0,0,Space.Self);
			}
			
			controller.Move(linearVector);
		}
		else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER){
			StopCarSound();
			if(!LevelManager.Instance.isStop){
				Deactivate();
			}
		}
	}
	
	public void ApplyDamage(){
		GameObject rg = Instantiate(RagCar,transform.position+new Vector3(0,0.3f,0),transform.rotation) as GameObject;
		RagDestruction pRag = rg.GetComponent<RagDestruction>();
		if(Instance.transform.position.x>this.transform.position.x){
			pRag.SetVelocity(-15f,5f);
		}else{
			pRag.SetVelocity(15f,-5f);
		}
		StartCoroutine(LevelManager.Instance.CallGameEnd());
		
		this.Deactivate();
	}
	
	public void AddCoin(){
		// A coin adds 25 and also grants ammo through AddAmmo; the pickup sound plays only when
		// effects are enabled.
		Coins+=25;
		if(Preferences.Instance.fxEnabled)
			AudioSource.PlayClipAtPoint(coinPickupSound, Vector3.zero);
		AddAmmo();
	}
	
	public void AddSack(){
		Coins+=100;
	}
	
	/// <summary>
	/// The clip is not held at 25. Starting from 25 left, one pickup sets bulletsLeft, Ammo and
	/// bulletsperClip to 35.
	/// </summary>
	public void AddAmmo(){
		bulletsLeft+=10;
		Ammo=bulletsLeft;
		bulletsperClip=Ammo;
	}
	
	public void AddExpCoin(){
		Coins+=15;
	}
	
	public void PlayCarSound(){
		// Called every GAME frame; Play runs only when the source is idle, so the motor clip is
		// not restarted each frame.
		if(Preferences.Instance.musicEnabled && !motor_sound.isPlaying){
			motor_sound.Play();
		}
	}
	public void StopCarSound(){
		motor_sound.Stop();
	}
	
	public void Activate(){
		Coins=0;
		bulletsperClip=25;
		bulletsLeft=bulletsperClip;
		transform.position=new Vector3(0,-2,-6);
		// Update is gated on Working, so the car only responds after Activate.
		Working=true;
	}
	
	public void Deactivate(){
		transform.position=new Vector3(100,0,0);
		Working=false;
	}
}
