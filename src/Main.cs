/*
 * Runs the top-level menu state machine of the game scene and exposes it as a static singleton.
 * Awake fixes the frame rate, screen sleep and camera size. In the unpaid build, Start schedules a
 * repeating notification, starts the ad SDKs and shows an interstitial; in both builds it then
 * authenticates the local social user and enters MENU. Each frame, Update reads mainstate, keeps
 * the matching music going through SoundManager, and tests touches on GUIManager_Main rectangles
 * through InputManager. A touch can switch state, toggle and save Preferences, open the rate page
 * or show ads. Nothing in this class sets GAMEOVER; mainstate is public.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class Main : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the Main that last woke; Instance returns null before that.
	/// </summary>
	private static Main instance;
	public enum MainStates
	{
		MENU,
		GAME,
		SETTINGS,
		TUTORIAL,
		GAMEOVER
	}
	
	/// <summary>
	/// Update dispatches on this every frame, and Start resets it to MENU.
	/// </summary>
	public Main.MainStates mainstate;
	
	/// <summary>
	/// Gates the leaderboard button on the game-over screen through isGameCenterEnabled.
	/// </summary>
	public bool gameCenter;
	
	//configurating the leaderboard
	public string GameCenter_LeaderBoard = String.Empty;
	public string URL_RATE_ANDROID = "http://www.studio.example/wrongway/rateandroid";
	public string URL_RATE_IOS = "http://www.studio.example/wrongway/rateios/pro.php";
	
	/// <summary>
	/// When true, showAds returns at once, and Start skips the notification and ad setup.
	/// </summary>
	public bool PaidVersion;
	
	static Dictionary<string,string> appIds;
	
	public static Main Instance
	{
		get{return instance;}
	}
	
	void Awake() {
		Application.targetFrameRate = 60;
		
		// Assigned in Awake so that other components' Start and Update can reach Main.Instance.
		instance = this;
	
    	Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
    	if(Application.platform == RuntimePlatform.Android){
			Camera.main.orthographicSize = 10;
    	}
		else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Camera.main.orthographicSize = 10;
		}else{
			Camera.main.orthographicSize = 10;
		}
    
	}
	
	// Use this for initialization
	void Start ()
	{
		if(!PaidVersion){
			ELANManager.CancelRepeatingNotification();
 			ELANManager.ScheduleRepeatingNotification("Game Time!","New Free Game!",86400L,172800L);
			AppLovin.InitializeSdk();
			
			HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);
			
			showAds();
		}
		
		// The result is only logged by SocialAuthcallback; gameCenter is not changed by it.
		Social.localUser.Authenticate(SocialAuthcallback);
		
		mainstate = Main.MainStates.MENU;
	}
	
	/// <summary>
	/// Random.Range with int bounds (0,2) returns 0 or 1. So about half the time AppLovin is tried
	/// if it has a preloaded interstitial, falling back to Heyzap; otherwise Heyzap is shown
	/// directly.
	/// </summary>
	void showAds(){
		if(PaidVersion)return;
		if(UnityEngine.Random.Range(0,2)==0){
			if(AppLovin.HasPreloadedInterstitial()){
				AppLovin.ShowInterstitial();
			}else{
				HZInterstitialAd.show();
			}
		}else{
			HZInterstitialAd.show();
		}
	}
	
	/// <summary>
	/// Ignores its argument and goes through showAds, so the PaidVersion check still applies.
	/// </summary>
	public void CallAdFullScreen(bool chartboost){
		showAds();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The branches and each button chain are exclusive, so at most one touch is handled per
		// frame, and earlier tests in a chain win.
		if(mainstate==MainStates.MENU){
			SoundManager.Instance.PlayMenu();
			// Starting play only changes mainstate. In the unpaid build it also asks Chartboost to
			// cache an interstitial if none is cached.
			if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Start)){
				mainstate=Main.MainStates.GAME;
				if(!PaidVersion && !Chartboost.hasCachedInterstitial(null)){
					Chartboost.cacheInterstitial(null);
				}
				
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Settings)){
				mainstate=Main.MainStates.SETTINGS;
			} else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_More)){
				showAds();
			}
		}else if(mainstate==MainStates.SETTINGS){
			SoundManager.Instance.PlayMenu();
			if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_Settings_FXON.pixelInset)){
				Preferences.Instance.fxEnabled=!Preferences.Instance.fxEnabled;
				Preferences.Instance.SaveConfigs();
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_Settings_MUSICON.pixelInset)){
				Debug.Log("Teste!");
				// PlayMenu reads musicEnabled every frame, so switching it off silences the menu
				// music on the next Update.
				Preferences.Instance.musicEnabled=!Preferences.Instance.musicEnabled;
				Preferences.Instance.SaveConfigs();
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_Settings_Rate)){
				// Any platform other than iPhone, the editor included, opens the Android link.
				Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? URL_RATE_IOS : URL_RATE_ANDROID);
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_Settings_Instruc)){
				mainstate=Main.MainStates.TUTORIAL;
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_Settings_Back)){
				mainstate=Main.MainStates.MENU;
			}
			
		}else if(mainstate==Main.MainStates.TUTORIAL){
			// Leaving the tutorial returns to SETTINGS, the screen it is entered from.
			if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_TutorialButton)){
				mainstate=Main.MainStates.SETTINGS;
			}
		}else if(mainstate==MainStates.GAME){
			// In GAME this class only keeps the level music going; steering and firing are read by
			// Player.
			SoundManager.Instance.PlayLevel();
		}else if(mainstate==MainStates.GAMEOVER){
			SoundManager.Instance.PlayMenu();
			if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_GameOver_AdLink)){
					showAds();
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_MainMenu_Leaderboard) && isGameCenterEnabled()){
					Social.ShowLeaderboardUI();
			}else if(InputManager.Instance.GetTouchOn(GUIManager_Main.Instance.GUI_GameOver_Back)){
				mainstate=Main.MainStates.MENU;
				// Going back to the menu from game over also shows an interstitial in the unpaid
				// build.
				showAds();
			}	
		}
	}
	
	public bool isGameCenterEnabled(){
		return gameCenter;
	}
	
	void SocialAuthcallback(bool success) 
     {
		if(success)
			Debug.Log("authentication done successfuly");
		else
	    	Debug.Log("authentication not done successfuly");
     }
}
