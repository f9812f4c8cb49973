using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CallArray {
	public float[] enemy_position;
	public float[] addcall_position;
}

/// <summary>
/// Level manager.
/// </summary>
public class LevelManager : MonoBehaviour
{
	// Base of the natural logarithm
	public const float EulerNumber = 2.7182817f;
	
	// Singleton instance
	private static LevelManager instance;
	
	/// <summary>
	/// z value behind the player where pooled objects are taken off the road.
	/// </summary>
	public static int disablerPoint = -23; // The point of deletion. :)
	
	// Enum for the Level Sequences
	public enum LevelStates {LOAD, GAME, GAMEOVER};
	
	// Level state of the state machine
	public LevelStates levelstate;
	
	// Reference to the road behavior
	public Road road;
	private float roadspeed;
	// Reference to the player prefab
	public GameObject player;
	// Reference to the enemy prefabs
	public GameObject[] enemys;
	
	public GameObject add_clock;
	public GameObject add_coin;
	public GameObject add_sack;
	public GameObject add_ammo;
	
	public CallArray[] callArray;
	
	public float spawntimed;
	public float spawntimer;
	
	private int randomarray;
	private int randomenemy;
	
	private int lastarray = 0;
	private int lastenemy = 0;
	private int addcall = 0;
	private int addon = 0;
	
	private int i;
	private int index;
	
	private float speed;
	private Vector3 position;
	private bool hasCreated;
	
	// Reference to the player
	private Player mplayer;
	
	// List for the cars
	private List<Enemy> cars;
	private List<PowerUp> coins;
	private List<PowerUp> sacks;
	private List<PowerUp> ammo;
	
	private int carslast;
	private int coinslast;
	private int clockslast;
	private int sackslast;
	private int ammolast;
	
	public float spawndistance = 40f;
	
	public bool isStop = false;
	
	public AudioClip crashSound;   					// Crash sounds.
	
	void Awake()
	{
		addon = 0;
		addcall = 0;
		// Initialize singleton
		instance = this;
		// Pool objects are instantiated at x 50, away from the road, until activated.
		position = new Vector3(50f , 0, 0);
		
		cars = new List<Enemy>();
		coins = new List<PowerUp>();
		sacks = new  List<PowerUp>();
		ammo = new List<PowerUp>();
		
		// Instantiate player
		mplayer = ((GameObject)Instantiate(player, new Vector3(0 , -2, -6) , Quaternion.identity)).GetComponent<Player>();
		// Hide player
		mplayer.Deactivate();
		
		// Create sample for CreateCars
		randomenemy = 0;
		
		// Pre-builds 19 enemies, cycling through the prefabs, so waves rarely need new instances.
		for (int ciclo = 0; ciclo < 19 ; ciclo++)
		{
			cars.Add( ((GameObject)Instantiate( enemys[randomenemy] , position , Quaternion.identity )).GetComponent<Enemy>() );
			randomenemy++;
			if (randomenemy == enemys.Length) {
				randomenemy = 0;
			}
		}
		
		for(index = 0; index < 3; index++) {
			coins.Add( ((GameObject)Instantiate( add_coin , position , Quaternion.identity )).GetComponent<PowerUp>() );
		}
		
		for (index = 0; index < 2; index++) {
			sacks.Add( ((GameObject)Instantiate( add_sack , position , Quaternion.identity )).GetComponent<PowerUp>() );
		}
		
		for (index = 0; index < 2; index++) {
			ammo.Add( ((GameObject)Instantiate( add_ammo , position , Quaternion.identity )).GetComponent<PowerUp>() );
		}
	}
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static LevelManager Instance {
		get{ return instance; }
	}
	
	void Start()
	{
		levelstate = LevelStates.LOAD;
		
		roadspeed = road.speedRoll;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if (Main.Instance.mainstate == Main.MainStates.GAME) {
			// LOAD is a one-frame step that resets timers and then moves on to GAME.
			if (levelstate == LevelStates.LOAD) {
				// Reset the time...
				spawntimed = 0;
				
				// Start road again
				road.speedRoll = roadspeed;
				
				// Start cars
				// Continue and spawn the cars
				levelstate = LevelStates.GAME;
				
				// Case the cars isnt stop...
				// Avoid repeting player and enemys
				if (isStop) {
					isStop = false;
				} else {
					// A 2 second delay before the first wave of a new run.
					spawntimer = 2f;
					mplayer.Activate();
					initCars();
				}				
			}
			else if (levelstate == LevelStates.GAME)
			{
				// Time to spawn...
				spawntimed += Time.deltaTime;
				
				
				// Elapsed time resets to 0 rather than subtracting, so leftover time is dropped at
				// each spawn.
				if (spawntimed >= spawntimer) {
					//Creates cars
					createCars();
					// Reset the spawn
					spawntimed = 0;
				}
				
				// Test the return game...
				if (InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_MenuReturn.pixelInset)) {
					// Callback for the menu...
					Main.Instance.mainstate = Main.MainStates.MENU;
					// Dispare flag de saida...
					isStop = true;
					// GAMEOVER here leads to LOAD on the next frame so a later run starts from
					// LOAD.
					levelstate = LevelStates.GAMEOVER;
				}
			}
			else if (levelstate == LevelStates.GAMEOVER)
			{
				levelstate = LevelStates.LOAD;
			}
		}
	}
	
	
	public void CallAddOn(Vector3 position)
	{
		// Every third call spawns a pickup; the other calls are ignored.
		addcall++;
		
		// addon counts the pickups since the last sack: after 8 coins an ammo pickup appears, and
		// at 12 a sack, which resets the count.
		if (addcall >= 3) {
			if (addon >= 12) {
				// Spawn Sack
				hasCreated = false;
				
				for(index = 0 ; index < sacks.Count ; index++) {
					// Reuse PowerUp in first position
					if ( !sacks[index].isActive && sackslast != index) {
						// Enable the first dead car...
						sacks[index].Activate(position);
						// Enable creation
						hasCreated = true;
						// Store the last car seed to avoid repeat
						sackslast = index;
						// Exit the loop.
						break;
					}
				}
				// Instantiate new  PowerUp
				if ( !hasCreated) {
					// Instantiate the car
					sacks.Add( ((GameObject)Instantiate( add_sack , position , Quaternion.identity )).GetComponent<PowerUp>() );
					// Activate the last seek...
					index = sacks.Count-1;
					sacks[index].Activate(position);
				}
				
				addon = 0;
				
			}else if (addon == 8) {
				// Spawn Ammo
				hasCreated = false;
				for(index = 0 ; index < ammo.Count ; index++) {
					// Reuse PowerUp in first position
					if ( !ammo[index].isActive && ammolast != index) {
						// Enable the first dead car...
						ammo[index].Activate(position);
						// Enable creation
						hasCreated = true;
						// Store the last car seed to avoid repeat
						ammolast = index;
						// Exit the loop.
						break;
					}
				}
				// Instantiate new  PowerUp
				if ( !hasCreated) {
					// Instantiate the car
					ammo.Add( ((GameObject)Instantiate( add_ammo , position , Quaternion.identity )).GetComponent<PowerUp>() );
					// Activate the last seek...
					index = ammo.Count-1;
					ammo[index].Activate(position);
				}
				addon++;

			}else {

				// Spawn Coin
				hasCreated = false;
				for(index = 0 ; index < coins.Count ; index++) {
					// Reuse PowerUp in first position
					if ( !coins[index].isActive && coinslast != index) {
						// Enable the first dead car...
						coins[index].Activate(position);
						// Enable creation
						hasCreated = true;
						// Store the last car seed to avoid repeat
						coinslast = index;
						// Exit the loop.
						break;
					}
				}
				// Instantiate new  PowerUp
				if ( !hasCreated) {
					// Instantiate the car
					coins.Add( ((GameObject)Instantiate( add_coin , position , Quaternion.identity )).GetComponent<PowerUp>() );
					// Activate the last seek...
					index = coins.Count-1;
					coins[index].Activate(position);
				}
				addon++;
			}

			addcall = 0;
		}
	}
	
	public void createCars()
	{
		// Randomize the cars...
		randomarray = Random.Range (0, callArray.Length);

		// Testa para nao repetir o ultimo array
		if (randomarray == lastarray) {
			randomarray += 1;
			if (randomarray == callArray.Length) {
				randomarray = 0;
			}
		}
		lastarray = randomarray;
		
		if (callArray[randomarray].enemy_position.Length > 0) {
			for(i = 0; i < callArray[randomarray].enemy_position.Length; i++) {
				// Randomize enemys...
				randomenemy = Random.Range(0, enemys.Length);
				
				// Testa para nao repetir o ultimo array
				if (randomenemy == lastenemy) {
					randomenemy += 1;
					if (randomenemy == enemys.Length) {
						randomenemy = 0;
					}
				}
				lastenemy = randomenemy;
				
				hasCreated = false;
				// Randomize car position by line...
				speed = ( 32 + 3 * Mathf.Log( 1 + Player.Instance.Coins/50f , EulerNumber) ) * Random.Range(1f,1.25f) ;
				position = new Vector3( callArray[randomarray].enemy_position[i], 0 , spawndistance);
				
				for(index = 0 ; index < cars.Count ; index++) {
					// Reuse cars in first position
					if ( !cars[index].isActive) {
						// Enable the first dead car...
						cars[index].Activate(position , speed);
						// Enable creation
						hasCreated = true;
						// Exit the loop.
						break;
					}
				}
				// Instantiate new cars
				if ( !hasCreated) {
					// Instantiate the car
					cars.Add( ((GameObject)Instantiate( enemys[randomenemy] , position , Quaternion.identity )).GetComponent<Enemy>() );
					// Activate the last seek...
					index = cars.Count-1;
					cars[index].Activate(position , speed);
				}
				
				// Calibragem de spawn
				spawntimer = 0.8f - 0.15f * Mathf.Log(1 + Player.Instance.Coins/50f , EulerNumber);
			}
		}
		
		// Build AddOns
		if (callArray[randomarray].addcall_position.Length > 0) {
			for(i = 0; i < callArray[randomarray].addcall_position.Length; i++) {
				// Each pickup slot in the pattern counts toward the every-third rule in CallAddOn.
				CallAddOn( new Vector3( callArray[randomarray].addcall_position[i], 0 , spawndistance) );
			}
		}
	}

	public IEnumerator CallGameEnd()
	{
		// Save my progress!
		Preferences.Instance.InsertScore(Player.Instance.Coins);
		Preferences.Instance.SaveConfigs();
		// Stop the gameplay...
		road.speedRoll = 0;
		// Stop all cars...
		StopAllCars();
		// Stop trees...

		road.stopTrees();
		
				// Call crash sound at crash position
		if (crashSound && Preferences.Instance.fxEnabled)
			AudioSource.PlayClipAtPoint(crashSound ,Vector3.zero);
			
		// Wait seconds..
		yield return new WaitForSeconds(1);
		
		// Callback
		Main.Instance.mainstate = Main.MainStates.GAMEOVER;
		
		// Call fullscreen ad
		Main.Instance.CallAdFullScreen(true);
		
		// Game over leads LevelManager back to LOAD on the next frame that is in GAME state.
		levelstate = LevelStates.GAMEOVER;
		
		// Save the score
		// Realiza o lancar da coloacao
		if (Main.Instance.PaidVersion){
			// Free and paid builds report to separate leaderboard IDs.
			Social.ReportScore(Player.Instance.Coins,"com.miratec.BanditBuggyPaid.highscore",Reportscorecallback);		
		} else {
			Social.ReportScore(Player.Instance.Coins,"com.miratec.BanditBuggyFree.highscore",Reportscorecallback);
		}
	}
	
	/// <summary>
	/// Stops all cars.
	/// </summary>
	public void StopAllCars()
	{
		foreach (Enemy enemy in cars) 
		{
			enemy.stopCars();
		}
	}
	
	/// <summary>
	/// Inits the cars.
	/// </summary>
	public void initCars()
	{
		foreach (Enemy enemy in cars) 
		{
			// Passes 350 to every pooled enemy at the start of each new run.
			enemy.init(350f);
		}
	}
	
	/// <summary>
	/// Reportscorecallback the specified success.
	/// </summary>
	/// <param name="success">If set to <c>true</c> success.</param>
	private void Reportscorecallback(bool success) {

	}
}
