/*
 * Lays out and shows the game's screen GUI for the current Main.Instance.mainstate. Awake scales
 * two font sizes to the screen width, sets the 1024x768 reference size in the base-class fields
 * bwidth and bheight, and converts every authored rect and offset once through CalculeRects. Each
 * frame, Update first hides every element through Reset and then enables only those that belong to
 * the current state, pulling coin, score and settings values from Player and Preferences. OnGUI
 * either draws labelled boxes over the tap regions when DEBUG is set or draws the ammo counter
 * during play. Other classes reach the converted rects through Instance; LevelManager, for
 * example, passes GUI_MenuReturn.pixelInset to InputManager.GetTouchOn.
 */
using UnityEngine;

/// <summary>
/// GUI manager_ main.
/// </summary>
public class GUIManager_Main : GUIManager
{
	// Singleton instance
	private static GUIManager_Main instance;
	
	// Debbuger
	public bool DEBUG;
	
	// Rects for GUI Positioning
	public Rect RECT_Screen;	
	/// <summary>
	/// Authored in the 1024x768 reference layout. CalculeRects converts each of these into a GUI_
	/// field or a pixelInset, so editing one here changes the matching on-screen rect.
	/// </summary>
	public Rect RECT_MainMenu_Title;
	public Rect RECT_MainMenu_Start;
	public Rect RECT_MainMenu_Settings;
	public Rect RECT_MainMenu_More;
	public Rect RECT_MainMenu_Leaderboard;
	
	public Rect RECT_Settings_FX;
	public Rect RECT_Settings_Music;
	public Rect RECT_Settings_Rate;
	public Rect RECT_Settings_Instruc;
	public Rect RECT_Settings_Back;
	
	public Rect RECT_Instruc_Back;
	
	public Rect RECT_GameOver_AdLink;
	public Rect RECT_GameOver_Back;
	
	public Rect RECT_Ammo_Count;
	public Rect Rect_Ammo;
	
	public Rect RECT_Coin;
	
	public Rect RECT_MenuReturn;
	
	/// <summary>
	/// Reference-space positions for the GUIText elements. They are converted with CalculeVector2
	/// into pixelOffset values rather than rects.
	/// </summary>
	public Vector2 TX_GameScore;
	public Vector2 TX_YouScore;
	public Vector2 TX_Score1;
	public Vector2 TX_Score2;
	public Vector2 TX_Score3;
	
	// Calcule objects
	public Rect GUI_MainMenu_Start;
	/// <summary>
	/// Converted tap regions that have no texture of their own. They are read by OnGUI and, through
	/// Instance, by other classes.
	/// </summary>
	public Rect GUI_MainMenu_Title;
	public Rect GUI_MainMenu_Settings;
	public Rect GUI_MainMenu_More;
	public Rect GUI_MainMenu_Leaderboard;
	public Rect GUI_Settings_Rate;
	public Rect GUI_Settings_Instruc;
	public Rect GUI_Settings_Back;
	public Rect GUI_GameOver_Back;
	public Rect GUI_TutorialButton;
	public Rect GUI_GameOver_AdLink;
	/// <summary>
	/// Used only as the area for the ammo label drawn in OnGUI.
	/// </summary>
	public Rect GUI_Ammo_Count;
	
	// GUIStyle
	public GUIStyle AmmoCountStyle;
	
	/// <summary>
	/// Each texture gets its pixelInset once in CalculeRects and is shown or hidden by Update every
	/// frame.
	/// </summary>
	public GUITexture GUI_Settings;
	public GUITexture GUI_Settings_FXON;
	public GUITexture GUI_Settings_FXOFF;
	public GUITexture GUI_Settings_MUSICON;
	public GUITexture GUI_Settings_MUSICOFF;
	public GUITexture GUI_Settings_Tutorial;
	
	public GUITexture GUI_GameOver;
	public GUITexture GUI_Score;
	
	public GUITexture GUI_Tutorial;
	public GUITexture GUI_Title;
	
	// Game Screen 
	public GUITexture GUI_Coin;
	
	
	
	public GUITexture GUI_Play;
	public GUITexture GUI_MoreGames;
	public GUITexture GUI_PlayMoreGames;
	public GUITexture GUI_Home;
	public GUITexture GUI_GameCenter;
	public GUITexture GUI_MenuReturn;
	public GUITexture GUI_Ammo;	
	
	public GUIText GUI_GXCoin;
	public GUIText GUI_YouScore;
	public GUIText GUI_Score1;
	public GUIText GUI_Score2;
	public GUIText GUI_Score3;
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static GUIManager_Main Instance {
		// Stays null until Awake runs.
		get{ return instance; }
	}
	
	
	void Awake()
	{		
		// Ajusta tamanho de textos para iPad
		AmmoCountStyle.fontSize = Mathf.RoundToInt(AmmoCountStyle.fontSize * Screen.width / 1024f);
		// Scales against a 1024-pixel-wide screen. For example, a size of 40 becomes 80 at a width
		// of 2048 and 20 at a width of 512. The values set in the inspector are overwritten, so
		// the scaling is applied once per Awake.
		GUI_GXCoin.fontSize = Mathf.RoundToInt(GUI_GXCoin.fontSize * Screen.width / 1024f);
		
		// Initialize the instance
		instance = this;
		// Size of the image if it was placed in a 1024x768 background
		// This will be used to calcule the aspect in screens
		bwidth = 1024f;
		// Assigned before CalculeRects is called below, so every conversion sees this reference
		// size.
		bheight = 768f;
		// Calcule all the rects
		CalculeRects();
	}
	
	/// <summary>
	/// Calcules the rects.
	/// </summary>
	void CalculeRects()
	{	
		// ==========================================
		//  RECTS CALCULE
		// ==========================================
		GUI_MainMenu_Start = CalculeRectTo(RECT_MainMenu_Start);
		GUI_MainMenu_Settings = CalculeRectTo(RECT_MainMenu_Settings);
		GUI_MainMenu_More = CalculeRectTo(RECT_MainMenu_More);
		GUI_MainMenu_Leaderboard = CalculeRectTo(RECT_MainMenu_Leaderboard);
		
		// The four full-screen panels share RECT_Screen.
		GUI_Settings.pixelInset = CalculeRectTo(RECT_Screen);
		GUI_GameOver.pixelInset = CalculeRectTo(RECT_Screen);
		GUI_Tutorial.pixelInset = CalculeRectTo(RECT_Screen);
		GUI_TutorialButton = CalculeRectTo(RECT_Instruc_Back);
		GUI_GameOver_AdLink = CalculeRectTo(RECT_GameOver_AdLink);
		GUI_GameOver_Back = CalculeRectTo(RECT_GameOver_Back);
		GUI_Score.pixelInset = CalculeRectTo(RECT_Screen);
		
		// Each ON/OFF pair gets the same rect, so Update can swap the image in place by enabling
		// exactly one of the pair.
		GUI_Settings_MUSICON.pixelInset = CalculeRectTo(RECT_Settings_Music);
		GUI_Settings_MUSICOFF.pixelInset = CalculeRectTo(RECT_Settings_Music);
		GUI_Settings_FXON.pixelInset = CalculeRectTo(RECT_Settings_FX);
		GUI_Settings_FXOFF.pixelInset = CalculeRectTo(RECT_Settings_FX);
		GUI_Settings_Rate = CalculeRectTo(RECT_Settings_Rate);
		GUI_Settings_Instruc = CalculeRectTo(RECT_Settings_Instruc);
		GUI_Settings_Back = CalculeRectTo(RECT_Settings_Back);
		
		GUI_Coin.pixelInset = CalculeRectTo(RECT_Coin);
		
		// GUI_Play, GUI_MoreGames, GUI_GameCenter, GUI_PlayMoreGames and GUI_Home reuse the same
		// source rects as the tap regions above, so the images line up with their hit areas.
		GUI_Play.pixelInset = CalculeRectTo(RECT_MainMenu_Start);
		GUI_Title.pixelInset = CalculeRectTo(RECT_MainMenu_Title);
		GUI_MoreGames.pixelInset = CalculeRectTo(RECT_MainMenu_More);
		GUI_PlayMoreGames.pixelInset = CalculeRectTo(RECT_GameOver_AdLink);
		GUI_Home.pixelInset = CalculeRectTo(RECT_GameOver_Back);
		GUI_GameCenter.pixelInset = CalculeRectTo(RECT_MainMenu_Leaderboard);
		
		// Text elements are placed by offset, not by inset.
		GUI_GXCoin.pixelOffset = CalculeVector2(TX_GameScore);
		
		GUI_Ammo.pixelInset = CalculeRectTo(Rect_Ammo);
		GUI_Ammo_Count = CalculeRectTo(RECT_Ammo_Count);
		GUI_MenuReturn.pixelInset = CalculeRectTo(RECT_MenuReturn);
		
		GUI_YouScore.pixelOffset = CalculeVector2(TX_YouScore);
		GUI_Score1.pixelOffset = CalculeVector2(TX_Score1);
		GUI_Score2.pixelOffset = CalculeVector2(TX_Score2);
		GUI_Score3.pixelOffset = CalculeVector2(TX_Score3);
	
		
	}
	
	/// <summary>
	/// Resets all objects.
	/// </summary>
	void Reset()
	{
		// Hides every element. Update calls this first each frame, so anything left enabled by a
		// previous state disappears as soon as the state changes.
		GUI_Tutorial.enabled = false;
		GUI_Settings.enabled = false;
		GUI_Settings_FXON.enabled = false;
		GUI_Settings_FXOFF.enabled = false;
		GUI_Settings_MUSICON.enabled = false;
		GUI_Settings_MUSICOFF.enabled = false;
		GUI_Settings_Tutorial.enabled = false;
		GUI_Coin.enabled = false;
		GUI_Play.enabled = false;
		GUI_Title.enabled = false;
		GUI_MoreGames.enabled = false;
		GUI_PlayMoreGames.enabled = false;
		GUI_Home.enabled = false;
		GUI_GameCenter.enabled = false;
		GUI_Ammo.enabled = false;
		GUI_GXCoin.enabled = false;
		GUI_MenuReturn.enabled = false;
		GUI_GameOver.enabled = false;
		GUI_Score.enabled = false;		
		GUI_YouScore.enabled = false;
		GUI_Score1.enabled = false;
		GUI_Score2.enabled = false;
		GUI_Score3.enabled = false;
	}
	
	/// <summary>
	/// The final visibility for each frame comes from this one pass, which runs Reset and then
	/// applies the branch for the current state.
	/// </summary>
	void Update()
	{
		// Reset the object
		Reset();
				
		// Start method...
		if (Main.Instance.mainstate == Main.MainStates.MENU) {
			if ((Main.Instance.isGameCenterEnabled()) ) {
				// Plus Gamecenter
				GUI_Play.enabled = true;
				GUI_Title.enabled = true;
				// The more-games button is hidden in the paid version.
				GUI_MoreGames.enabled = !Main.Instance.PaidVersion;
			} else {
				// Menu Normal
				GUI_Play.enabled = true;
				GUI_Title.enabled = true;
				GUI_MoreGames.enabled = !Main.Instance.PaidVersion;
			}
		}
		// Settings Method.
		else if (Main.Instance.mainstate == Main.MainStates.SETTINGS) {
			GUI_Settings.enabled = true;
			
			// Mirrors the Preferences flags, so exactly one image of each pair is visible.
			if (Preferences.Instance.musicEnabled) {
				GUI_Settings_MUSICON.enabled = true;
			}
			else {
				GUI_Settings_MUSICOFF.enabled = true;	
			}
			
			if (Preferences.Instance.fxEnabled) {
				GUI_Settings_FXON.enabled = true;
			}
			else {
				GUI_Settings_FXOFF.enabled = true;
			}
		}
		// Instructions Method.
		else if (Main.Instance.mainstate == Main.MainStates.TUTORIAL) {
			GUI_Tutorial.enabled = true;
		}
		// Game Method
		else if (Main.Instance.mainstate == Main.MainStates.GAME) {
			GUI_Coin.enabled = true;
			GUI_GXCoin.enabled = true;
			// Atualiza o conteudo dinamicamente: Moedas
			if (LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME ) {				
				// The coin text is refreshed only while the level is in GAME. In other level
				// states it keeps its last value.
				GUI_GXCoin.text = Player.Instance.Coins.ToString();
			}
			
			GUI_MenuReturn.enabled = true;
			GUI_Ammo.enabled = true;
		}
		// Game Over Method
		else if (Main.Instance.mainstate == Main.MainStates.GAMEOVER) {
			GUI_GameOver.enabled = true;
			
			// The leaderboard button appears only when Game Center is enabled. The ad link is
			// hidden in the paid version.
			GUI_GameCenter.enabled = Main.Instance.isGameCenterEnabled();
			GUI_PlayMoreGames.enabled = !Main.Instance.PaidVersion;
			GUI_Home.enabled = true;
			
			GUI_YouScore.enabled = true;
			GUI_Score1.enabled = true;
			
			GUI_YouScore.text = Preferences.Instance.lastScore.ToString();
			// Shows the first entry of Preferences.score next to the last score.
			GUI_Score1.text = Preferences.Instance.score[0].ToString();
		}
			
	}
		
	/// <summary>
	/// OnGUI is immediate-mode, so whatever is drawn here must be redrawn on every call.
	/// </summary>
	void OnGUI()
	{
		// With DEBUG on, labelled boxes are drawn over each state's tap regions through
		// CalculeDebugger. The ammo label below is drawn only when DEBUG is off.
		if (DEBUG) {
			
			// Debugger for the box.
			if (Main.Instance.mainstate == Main.MainStates.MENU) {
				// Debug the mainmenu
				GUI.Box(CalculeDebugger(GUI_MainMenu_Start),"START");
				GUI.Box(CalculeDebugger(GUI_MainMenu_Settings),"SETTINGS");
				GUI.Box(CalculeDebugger(GUI_MainMenu_More),"MORE");
			}
			// Debug the settings
			else if (Main.Instance.mainstate == Main.MainStates.SETTINGS){
				// Debug all The objects
				GUI.Box(CalculeDebugger(GUI_Settings_FXON.pixelInset),"FX");
				GUI.Box(CalculeDebugger(GUI_Settings_MUSICON.pixelInset),"MUSIC");
				GUI.Box(CalculeDebugger(GUI_Settings_Rate),"RATE");
				GUI.Box(CalculeDebugger(GUI_Settings_Instruc),"INSTRUC");
				GUI.Box(CalculeDebugger(GUI_Settings_Back),"BACK");
			}
			else if (Main.Instance.mainstate == Main.MainStates.TUTORIAL) {
				GUI.Box(CalculeDebugger(GUI_TutorialButton),"INST_BACK");
			}
			
			else if (Main.Instance.mainstate == Main.MainStates.GAMEOVER) {
				GUI.Box(CalculeDebugger(GUI_GameOver_Back),"OVER_BACK");
				GUI.Box(CalculeDebugger(GUI_GameOver_AdLink),"ADLINK");
				// This rect comes from the same source rect as GUI_GameCenter's inset, so it
				// outlines that button.
				GUI.Box(CalculeDebugger(GUI_MainMenu_Leaderboard),"LEADERBOARD");
			}
			
			else if (Main.Instance.mainstate == Main.MainStates.GAME) {
				GUI.Box(CalculeDebugger(GUI_Coin.pixelInset),"COIN");
				GUI.Box(CalculeDebugger(GUI_MenuReturn.pixelInset),"RETURN");
				GUI.Box(CalculeDebugger(GUI_Ammo.pixelInset),"Ammo");
				
				GUI.Box(CalculeDebugger(GUI_GameOver_AdLink),"IIIIIIIIIIII");
			}
		} else { 
			if (Main.Instance.mainstate == Main.MainStates.GAME) {
				// Concatenating with an empty string turns bulletsLeft into the label text. The
				// label is re-read from Player on every OnGUI call.
				GUI.Label(CalculeDebugger(GUI_Ammo_Count), ""+ Player.Instance.bulletsLeft, AmmoCountStyle);
			}
		}
	}
}
