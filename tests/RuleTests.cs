/*
 * Covers the branches the job tests leave untouched: score insertion, the order of pickups that
 * CallAddOn spawns, the paid version and rating on an iPhone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, where a job's test does not take their branches.
public class RuleTests : Play
{
	[Fact]
	public void InsertScore_KeepsTheTopThreeInOrder_ATieDoesNotDisplace_TheLowestFallsOff()
	{
		Boot();
		Preferences prefs = Preferences.Instance;
		prefs.score = new[] { 50, 30, 10 };
		// Scores stay sorted descending and capped at three: 40 goes in second and pushes 10 out.
		// A tie with 30 leaves the list as it is, though lastScore still records it. Then 60
		// pushes 30 off, and 5 is below all three.
		prefs.InsertScore(40);
		Assert.Equal(new[] { 50, 40, 30 }, prefs.score);
		prefs.InsertScore(30);
		Assert.Equal(new[] { 50, 40, 30 }, prefs.score);
		Assert.Equal(30, prefs.lastScore);
		prefs.InsertScore(60);
		Assert.Equal(new[] { 60, 50, 40 }, prefs.score);
		prefs.InsertScore(5);
		Assert.Equal(new[] { 60, 50, 40 }, prefs.score);
	}

	[Fact]
	public void CallAddOn_EveryThirdSlot_EightCoinsThenAmmo_ASackAtTwelve()
	{
		Boot();
		Tap(Gui.GUI_MainMenu_Start);
		string kinds = "";
		for (int i = 0; i < 14; i++)
		{
			// Only every third call spawns a pickup, so counts stay the same after two calls. On
			// the third, the one kind whose active count rose by one is recorded as C, A or S.
			int[] before = Counts();
			LevelManager.Instance.CallAddOn(new Vector3(0, 0, 40));
			LevelManager.Instance.CallAddOn(new Vector3(0, 0, 40));
			Assert.Equal(before, Counts());
			LevelManager.Instance.CallAddOn(new Vector3(0, 0, 40));
			int[] after = Counts();
			kinds += "CAS"[Enumerable.Range(0, 3).Single(k => after[k] == before[k] + 1)];
		}
		// Over 14 slots the order is eight coins, ammo, three coins, a sack, then a coin.
		Assert.Equal("CCCCCCCCACCCSC", kinds);
	}

	static int[] Counts()
	{
		return new[] { "Coin", "Ammo", "Sack" }.Select(n => Named<PowerUp>(n + "(Clone)").Count(p => p.isActive)).ToArray();
	}

	[Fact]
	public void PaidVersion_ShowsNoAdsNorMoreGames_AndReportsToItsOwnLeaderboard()
	{
		// Boot(30) stops one frame short of the default 31, so the paid flag is set before the
		// last splash frame runs. The paid start asks for sign-in but schedules no reminder and
		// starts no ads, and the More buttons print nothing.
		Boot(30);
		Main.Instance.PaidVersion = true;
		Frames(1);
		string said = Said();
		Assert.DoesNotContain("[ELAN]", said);
		Assert.DoesNotContain("SDK started", said);
		Assert.DoesNotContain("interstitial", said);
		Assert.Contains("[Social] sign-in asked", said);
		Assert.False(Gui.GUI_MoreGames.enabled);
		Tap(Gui.GUI_MainMenu_More);
		Tap(Gui.GUI_MainMenu_Start);
		Crash();
		WaitFor(() => State == Main.MainStates.GAMEOVER);
		Frames(1);
		Assert.False(Gui.GUI_PlayMoreGames.enabled);
		Tap(Gui.GUI_GameOver_AdLink);
		Tap(Gui.GUI_GameOver_Back);
		said = Said();
		Assert.DoesNotContain("interstitial", said);
		// The paid score goes to a leaderboard id of its own.
		Assert.Contains("reported to com.miratec.BanditBuggyPaid.highscore", said);
	}

	[Fact]
	public void Rate_OnAnIPhone_OpensTheIosPage()
	{
		Boot();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Tap(Gui.GUI_MainMenu_Settings);
		Tap(Gui.GUI_Settings_Rate);
		// On an iPhone the rate button opens the iOS page instead of the Android one.
		Assert.Contains("OpenURL http://www.studio.example/wrongway/rateios/pro.php", Said());
	}
}
