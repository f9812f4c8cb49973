/*
 * Plays each job of the game end to end through the Play base. Every test boots the scenes,
 * advances frames, taps rects at their centre and presses keys, then checks live objects, GUI
 * state, saved prefs and the console lines that Said returns. Tests chain the Play helpers
 * ShootDown, TakeCoin and Crash, which wait frame by frame and steer the car, so a run's coins and
 * shots follow from them: one car shot down pays 15 coins and uses one of the 25 shots. A second
 * Boot in the same test reloads the same prefs file, which is how saved settings are checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, in their order.
public class JobTests : Play
{
	[Fact]
	public void Splash_FillsTheScreen_ThenTheMenuShows()
	{
		// Boot(29) stops two frames short of the default 31, so the banner is still up. The two
		// frames below reach 31, by which point the banner is destroyed (a destroyed Unity object
		// tests false) and the play button shows.
		Boot(29);
		GUITexture banner = Named<GUITexture>("Banner").Single();
		Assert.Equal(new Rect(-1, -1, 962, 642), banner.pixelInset);
		Frames(2);
		Assert.False(banner);
		Assert.True(Gui.GUI_Play.enabled);
	}

	[Fact]
	public void Menu_ShowsItsImagesAndMusic_AndItsButtonsWork()
	{
		Boot();
		Assert.True(Gui.GUI_Title.enabled && Gui.GUI_Play.enabled && Gui.GUI_MoreGames.enabled);
		Assert.True(SoundManager.Instance.Menu.isPlaying);
		// Clears the startup output, which already holds an interstitial line, so the check after
		// the More tap can only pass on that tap's own output.
		Said();
		Tap(Gui.GUI_MainMenu_More);
		Assert.Contains("interstitial shown", Said());
		Tap(Gui.GUI_MainMenu_Settings);
		Assert.Equal(Main.MainStates.SETTINGS, State);
		// Boots again to get back to the menu from the settings screen, whose back button is not
		// used here.
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		Assert.Equal(Main.MainStates.GAME, State);
	}

	[Fact]
	public void Settings_TogglesAreShownAppliedAndSaved_RateInstructionsAndBackWork()
	{
		// Seed 2 is the one TakeCoin needs for the coin taken later in this test.
		Boot(seed: 2);
		Tap(Gui.GUI_MainMenu_Settings);
		Assert.True(Gui.GUI_Settings.enabled && Gui.GUI_Settings_MUSICON.enabled && Gui.GUI_Settings_FXON.enabled);
		Tap(Gui.GUI_Settings_MUSICON.pixelInset);
		// Off must stop the menu music and store 0 under musicenabled; on again must restart it
		// and store 1.
		Frames(1);
		Assert.True(Gui.GUI_Settings_MUSICOFF.enabled && !Gui.GUI_Settings_MUSICON.enabled);
		Assert.False(SoundManager.Instance.Menu.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("musicenabled"));
		Tap(Gui.GUI_Settings_MUSICOFF.pixelInset);
		Frames(1);
		Assert.True(Gui.GUI_Settings_MUSICON.enabled && SoundManager.Instance.Menu.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("musicenabled"));

		// Turning effects off must silence both the coin and the crash sound in a later run,
		// checked through the console lines the audio prints.
		Tap(Gui.GUI_Settings_FXON.pixelInset);
		Assert.True(Gui.GUI_Settings_FXOFF.enabled && !Gui.GUI_Settings_FXON.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("fxenabled"));
		Said();
		Tap(Gui.GUI_Settings_Rate);
		Assert.Contains("OpenURL http://www.studio.example/wrongway/rateandroid", Said());
		Tap(Gui.GUI_Settings_Back);
		Tap(Gui.GUI_MainMenu_Start);
		TakeCoin();
		Crash();
		string said = Said();
		Assert.DoesNotContain("[Audio] coin", said);
		Assert.DoesNotContain("[Audio] crash", said);

		// Rebooting reloads the same prefs file, so the effects toggle must still be off; once it
		// is turned back on, the crash sound returns.
		Boot();
		Tap(Gui.GUI_MainMenu_Settings);
		Assert.True(Gui.GUI_Settings_FXOFF.enabled);
		Tap(Gui.GUI_Settings_FXOFF.pixelInset);
		Assert.True(Gui.GUI_Settings_FXON.enabled);
		Tap(Gui.GUI_Settings_Back);
		Assert.Equal(Main.MainStates.MENU, State);
		Tap(Gui.GUI_MainMenu_Start);
		Crash();
		Assert.Contains("[Audio] crash", Said());
	}

	[Fact]
	public void Tutorial_Shows_AndItsBackButtonReturnsToTheSettings()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Settings);
		Tap(Gui.GUI_Settings_Instruc);
		Assert.True(Gui.GUI_Tutorial.enabled && !Gui.GUI_Settings.enabled);
		Tap(Gui.GUI_TutorialButton);
		Assert.True(Gui.GUI_Settings.enabled && !Gui.GUI_Tutorial.enabled);
	}

	[Fact]
	public void Run_ScrollsTheRoad_RecyclesTheProps_SendsWaves_PlaysAndShowsTheHud()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		// The road's texture offset is sampled before the frames run; scrolling lowers its y.
		Road road = Engine.Live<Road>().Single();
		float offset = road.mesh.material.mainTextureOffset.y;
		Frames(1);
		Lamppost[] props = Engine.Live<Lamppost>().ToArray();
		// Of the 14 pooled lampposts, 13 start active on the line x = -8.5. After 120 frames the
		// pool size is unchanged, but one of the first set has moved ahead past z 320, so props
		// are reused rather than created.
		Assert.Equal(14, props.Length);
		Assert.Equal(13, props.Count(p => p.isActive && At(p).x == -8.5f));
		Frames(120);
		Assert.True(road.mesh.material.mainTextureOffset.y < offset);
		Assert.Equal(14, Engine.Live<Lamppost>().Count);
		Assert.Contains(props, p => p.isActive && At(p).z > 320);
		Assert.NotEmpty(Oncoming);
		// At the start the spawn interval is 0.8 and the HUD coin text is 0.
		Assert.Equal(0.8f, LevelManager.Instance.spawntimer, 3);
		Assert.True(SoundManager.Instance.Level.isPlaying && Car.motor_sound.isPlaying);
		Assert.Equal("0", Gui.GUI_GXCoin.text);
		Assert.Contains(GUI.drawn, d => d.what == "Label 25");

		// With 500 coins, the next car's spawn must shrink the interval to 0.8 - 0.15 * log of 11
		// in base EulerNumber. The newest car, the one with the largest z, must then close in by
		// more than (32 + 3 * that log) / 60 in one frame.
		Car.Coins = 500;
		int before = Oncoming.Length;
		WaitFor(() => Oncoming.Length > before);
		Assert.Equal(0.8f - 0.15f * Mathf.Log(11, LevelManager.EulerNumber), LevelManager.Instance.spawntimer, 3);
		Enemy fresh = Oncoming.OrderBy(e => -At(e).z).First();
		float z = At(fresh).z;
		Frames(1);
		Assert.True(z - At(fresh).z > (32 + 3 * Mathf.Log(11, LevelManager.EulerNumber)) / 60f);
	}

	[Fact]
	public void Steering_KeysMoveTheCarWithinTheLimitAndRollIt_TiltSteersOnAPhone()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		// Two frames of the right key move the car past x 1 and roll it (negative local z
		// rotation). After 30 more it stays between 4 and 4.5, the steering limit, and 60 frames
		// of A take it to the mirror range on the left.
		Run("press RightArrow");
		Assert.True(InputManager.Instance.GetRightPressed() && !InputManager.Instance.GetLeftPressed());
		Frames(2);
		Assert.True(At(Car).x > 1f);
		Assert.True(Car.transform.localRotation.z < -0.05f);
		Frames(30);
		Assert.InRange(At(Car).x, 4f, 4.5f);
		Run("release RightArrow");
		Run("press A");
		Frames(60);
		Assert.InRange(At(Car).x, -4.5f, -4f);
		Run("release A");
		// Tilt is ignored on the desktop platform that Boot sets, so the car holds its place.
		// After the second Boot, Android with the same tilt moves it right. Both values are set
		// after Boot because Boot resets them.
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Frames(10);
		Assert.InRange(At(Car).x, -4.5f, -4f);

		Boot();
		Application.platform = RuntimePlatform.Android;
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Tap(Gui.GUI_MainMenu_Start);
		Frames(10);
		Assert.True(At(Car).x > 1f);
	}

	[Fact]
	public void Shooting_FiresALaserFromTheFront_ThatFliesAndExpires_OrDownsACar()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		// One shot spawns a laser at (0, -2, -5.5), takes one of the 25 shots and shows the muzzle
		// flash, which is off again within 6 frames. After 93 frames in all, the laser is
		// destroyed.
		Tap(Gui.GUI_Ammo.pixelInset);
		LaserMovement laser = Engine.Live<LaserMovement>().Single();
		Assert.Equal("(0.0, -2.0, -5.5)", At(laser).ToString());
		Assert.Equal(24, Car.bulletsLeft);
		Assert.True(Car.muzzleFlash.gameObject.activeSelf);
		Frames(6);
		Assert.False(Car.muzzleFlash.gameObject.activeSelf);
		Assert.True(At(laser).z > -1);
		Frames(87);
		Assert.False(laser);

		// The car hit by ShootDown pays 15 coins, is parked at x 50, and the laser is destroyed.
		Enemy target = ShootDown();
		Assert.Equal(15, Car.Coins);
		Assert.Equal(50, At(target).x);
		Assert.Empty(Engine.Live<LaserMovement>());
	}

	[Fact]
	public void Shooting_WithNoShotsLeft_FiresNothing()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		// 25 taps use every shot. A new laser starts at z -5.5 as in the shooting test, so finding
		// none below z -5 after the 26th tap means nothing fired.
		for (int i = 0; i < 25; i++) Tap(Gui.GUI_Ammo.pixelInset);
		Assert.Equal(0, Car.bulletsLeft);
		Tap(Gui.GUI_Ammo.pixelInset);
		Assert.DoesNotContain(Engine.Live<LaserMovement>(), l => At(l).z < -5);
		Assert.Equal(0, Car.bulletsLeft);
	}

	[Fact]
	public void Pickups_ACoinPaysCoinsAndShots_AndLeavesTheRoad()
	{
		Boot(seed: 2);
		Tap(Gui.GUI_MainMenu_Start);
		// The coin adds 25 coins and 10 shots to the starting 25, plays the coin sound and is
		// parked at x -120.
		PowerUp coin = TakeCoin();
		Assert.Equal(25, Car.Coins);
		Assert.Equal(35, Car.bulletsLeft);
		Assert.Contains("[Audio] coin", Said());
		Assert.Equal(-120, At(coin).x);
	}

	[Fact]
	public void Crash_StopsTheRun_SavesTheScore_ThenGameOverWithAnAdAndTheLeaderboard()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		// After ShootDown the score is 15. The crash stops the road roll, parks the car at x 100
		// and saves 15 as the best score, both in memory and in the prefs file.
		ShootDown();
		Crash();
		RagDestruction wreck = Engine.Live<RagDestruction>().Single();
		Enemy[] cars = Oncoming;
		Vector3 crashed = At(cars[0]), flies = At(wreck);
		Assert.Contains("[Audio] crash", Said());
		Assert.Equal(0, Engine.Live<Road>().Single().speedRoll);
		Assert.Equal(100, At(Car).x);
		Assert.Equal(15, Preferences.Instance.score[0]);
		Assert.Equal(15, PlayerPrefs.GetInt("score_0"));
		// For 30 frames the hit car keeps its place while the wreck flies on more than 3 along z,
		// and the state stays GAME. Within 32 more frames it becomes GAMEOVER, showing an
		// interstitial and reporting the score.
		Frames(30);
		Assert.Equal(crashed.ToString(), At(cars[0]).ToString());
		Assert.True(At(wreck).z > flies.z + 3);
		Assert.Equal(Main.MainStates.GAME, State);
		Frames(32);
		Assert.Equal(Main.MainStates.GAMEOVER, State);
		string said = Said();
		Assert.Contains("interstitial shown", said);
		Assert.Contains("[Social] score 15 reported to com.miratec.BanditBuggyFree.highscore", said);
	}

	[Fact]
	public void GameOver_ShowsTheScores_AndItsButtonsWork()
	{
		Boot();
		// A stored best of 40 with this run's 15 shows 15 as the run's score and 40 in the first
		// slot.
		Preferences.Instance.score = new[] { 40, 0, 0 };
		Tap(Gui.GUI_MainMenu_Start);
		ShootDown();
		Crash();
		WaitFor(() => State == Main.MainStates.GAMEOVER);
		Frames(1);
		Assert.True(Gui.GUI_GameOver.enabled && Gui.GUI_Home.enabled && Gui.GUI_GameCenter.enabled && Gui.GUI_PlayMoreGames.enabled);
		Assert.Equal("15", Gui.GUI_YouScore.text);
		Assert.Equal("40", Gui.GUI_Score1.text);
		Said();
		// Each output check reads only what the preceding tap printed, because Said clears on
		// every call. Leaving through back shows another interstitial.
		Tap(Gui.GUI_GameOver_AdLink);
		Assert.Contains("interstitial shown", Said());
		Tap(Gui.GUI_MainMenu_Leaderboard);
		Assert.Contains("[Social] leaderboard shown", Said());
		Tap(Gui.GUI_GameOver_Back);
		Assert.Equal(Main.MainStates.MENU, State);
		Assert.Contains("interstitial shown", Said());
	}

	[Fact]
	public void Pause_GoesToTheMenuKeepingTheRun_AndStartResumesIt()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		ShootDown();
		WaitFor(() => Oncoming.Any());
		Enemy car = Oncoming[0];
		// The pause button goes to the menu and keeps the run: the oncoming car neither moves nor
		// leaves the pool while paused. Start resumes with the car advancing and the player's x,
		// 15 coins and 24 shots unchanged.
		Tap(Gui.GUI_MenuReturn.pixelInset);
		Assert.Equal(Main.MainStates.MENU, State);
		Vector3 stood = At(car), player = At(Car);
		Frames(30);
		Assert.Equal(stood, At(car));
		Assert.True(car.isActive);
		Tap(Gui.GUI_MainMenu_Start);
		Frames(3);
		Assert.True(At(car).z < stood.z);
		Assert.Equal(player.x, At(Car).x);
		Assert.Equal(15, Car.Coins);
		Assert.Equal(24, Car.bulletsLeft);
	}

	[Fact]
	public void NewRun_AfterAGameOver_StartsAfresh()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		ShootDown();
		Crash();
		WaitFor(() => State == Main.MainStates.GAMEOVER);
		// A new run after game over starts with 0 coins, 25 shots and the car at (0, -2, -6). No
		// cars or pickups are active, and every pooled car is back at z 350.
		Tap(Gui.GUI_GameOver_Back);
		Tap(Gui.GUI_MainMenu_Start);
		Frames(1);
		Assert.Equal(0, Car.Coins);
		Assert.Equal(25, Car.bulletsLeft);
		Assert.Equal("(0.0, -2.0, -6.0)", At(Car).ToString());
		Assert.Empty(Oncoming);
		Assert.All(Engine.Live<Enemy>(), e => Assert.Equal(350, At(e).z));
		Assert.DoesNotContain(Engine.Live<PowerUp>(), p => p.isActive);
	}

	[Fact]
	public void Preferences_DefaultsAreWritten_AndSettingsAndScoresSurviveARestart()
	{
		Boot();
		Assert.True(Preferences.Instance.musicEnabled && Preferences.Instance.fxEnabled);
		// The first boot writes the prefs file with both toggles at 1 and three zero scores. The
		// later Boot reads back music off, effects still on and 15 in the top slot.
		Assert.Equal("fxenabled=1 musicenabled=1 score_0=0 score_1=0 score_2=0", string.Join(" ", File.ReadAllLines(prefs)));
		Tap(Gui.GUI_MainMenu_Settings);
		Tap(Gui.GUI_Settings_MUSICON.pixelInset);
		Tap(Gui.GUI_Settings_Back);
		Tap(Gui.GUI_MainMenu_Start);
		ShootDown();
		Crash();
		Boot();
		Assert.False(Preferences.Instance.musicEnabled);
		Assert.True(Preferences.Instance.fxEnabled);
		Assert.Equal(new[] { 15, 0, 0 }, Preferences.Instance.score);
	}

	[Fact]
	public void Music_MenuMusicOnTheMenuScreens_LevelMusicInARun_NoneWhenOff()
	{
		Boot();
		// Menu music plays on the menu and settings screens and after game over, and level music
		// only in a run. With music off, neither plays, and the engine sound is silent too.
		AudioSource menu = SoundManager.Instance.Menu, level = SoundManager.Instance.Level;
		Tap(Gui.GUI_MainMenu_Settings);
		Assert.True(menu.isPlaying && !level.isPlaying);
		Tap(Gui.GUI_Settings_Back);
		Tap(Gui.GUI_MainMenu_Start);
		Frames(1);
		Assert.True(level.isPlaying && !menu.isPlaying);
		Crash();
		WaitFor(() => State == Main.MainStates.GAMEOVER);
		Frames(1);
		Assert.True(menu.isPlaying && !level.isPlaying);
		Tap(Gui.GUI_GameOver_Back);
		Tap(Gui.GUI_MainMenu_Settings);
		Tap(Gui.GUI_Settings_MUSICON.pixelInset);
		Tap(Gui.GUI_Settings_Back);
		Assert.False(menu.isPlaying || level.isPlaying);
		Tap(Gui.GUI_MainMenu_Start);
		Frames(1);
		Assert.False(menu.isPlaying || level.isPlaying || Car.motor_sound.isPlaying);
	}

	[Fact]
	public void Start_OfTheFreeVersion_SchedulesTheReminder_StartsTheAdsAndShowsOne_AndAsksForSignIn()
	{
		Boot();
		string said = Said();
		// The free version cancels the repeating reminder before scheduling it again 86400 s
		// ahead, repeating every 172800 s. It then starts two ad SDKs, shows an interstitial and
		// asks for sign-in.
		Assert.Contains("[ELAN] repeating notification cancelled", said);
		Assert.Contains("[ELAN] 'Game Time!' scheduled in 86400 s, every 172800 s", said);
		Assert.Contains("[AppLovin] SDK started", said);
		Assert.Contains("[Heyzap] SDK started", said);
		Assert.Contains("interstitial shown", said);
		Assert.Contains("[Social] sign-in asked", said);
	}

	[Fact]
	public void Layout_IsScaledToTheScreen_ATapLandsOnItsButton_AndDebugDrawsTheTapAreas()
	{
		Boot();
		// Each rect is scaled per axis, x and width by 0.9375 and y and height by 640/768. The
		// play inset is therefore (362.8125, 233.33, 234.375, 100), and the start tap rect is that
		// same rect.
		Assert.Equal(new Rect(387 * 0.9375f, 280 * 640 / 768f, 250 * 0.9375f, 120 * 640 / 768f), Gui.GUI_Play.pixelInset);
		Assert.Equal(Gui.GUI_MainMenu_Start, Gui.GUI_Play.pixelInset);
		Assert.Equal(new Vector2(110 * 0.9375f, 720 * 640 / 768f), Gui.GUI_GXCoin.pixelOffset);
		Assert.Equal(30, Gui.GUI_GXCoin.fontSize);
		// With DEBUG on, the tap rects are drawn as boxes with y flipped against the 640 height:
		// for START, y = 640 - 233.33 - 100 = 306.67.
		Gui.DEBUG = true;
		Frames(1);
		Rect start = Gui.GUI_MainMenu_Start;
		Assert.Contains(GUI.drawn, d => d.what == "Box START" && d.position.Equals(new Rect(start.x, 640 - start.y - start.height, start.width, start.height)));
		// A tap just inside the rect's corner is enough to start. In a run, DEBUG draws the Ammo
		// box and no HUD labels.
		Input.Tap(start.x + 5, start.y + 5);
		Frames(1);
		Assert.Equal(Main.MainStates.GAME, State);
		Assert.Contains(GUI.drawn, d => d.what == "Box Ammo");
		Assert.DoesNotContain(GUI.drawn, d => d.what.StartsWith("Label"));
	}

	[Fact]
	public void Effects_TheExplosionStaysWhereTheCarWasParked_AndGoes_TheProjetorFollowsTheLaser()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		// The projector glow sits on the laser one frame after the shot and is gone 93 frames
		// after it.
		Tap(Gui.GUI_Ammo.pixelInset);
		Frames(1);
		Projetor glow = Engine.Live<Projetor>().Single();
		LaserMovement laser = Engine.Live<LaserMovement>().Single();
		Assert.Equal(At(laser), At(glow));
		Frames(92);
		Assert.False(glow);

		// The explosion from ShootDown stays below x 40 while the downed car is parked at 50, and
		// it is destroyed 63 frames later.
		ShootDown();
		KillPS explosion = Engine.Live<KillPS>().Single();
		Frames(1);
		Assert.True(At(explosion).x < 40);
		Frames(62);
		Assert.False(explosion);
	}
}
