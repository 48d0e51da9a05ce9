/*
 * Runs the scripts through Program's scene builders and typed actions, then checks what they
 * print, the PlayerPrefs they store and the state of the objects they touch. All console output
 * goes to a StringWriter, where Count finds occurrences of a string. Each test's constructor
 * clears the stored prefs and queues the menu music, which lives across loads, for destruction.
 * Open then loads a scene and runs it to its first Update. Engine state is static, so a former
 * test's objects linger until the next load removes them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The scripts as the example starts them: its scene builders, frames and typed actions.
public class GameTests
{
	readonly StringWriter log = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (log);
		Application.scenes = Program.Scenes;
		// When no menu music is active, Find gives null and Destroy does nothing; otherwise the
		// music goes at the end of the next frame.
		GameObject.Destroy (GameObject.Find ("MenuMusic"));
		PlayerPrefs.DeleteAll ();
	}

	static void Open (int scene)
	{
		Application.LoadLevel (scene);
		Application.Frame ();
		Application.Frame ();
	}

	static GameObject Child (string parent, string child) => GameObject.Find (parent).transform.FindChild (child).gameObject;
	static GameObject Level (int n) => GameObject.Find ("Level" + n);
	/// <summary>
	/// Split leaves one more piece than there are matches: "x\na\nx\n" split on "x" gives three
	/// pieces, so the count is 2.
	/// </summary>
	int Count (string line) => log.ToString ().Split (line).Length - 1;

	[Fact]
	public void MainMenuOpensWithBannerAndButtons ()
	{
		Time.timeScale = 0.5f;
		Application.targetFrameRate = 0;
		Open (0);
		foreach (string button in new[] { "ConsoliAds", "Play", "MoreApps", "RateUs" })
			Assert.True (Child ("MainMenu", button).activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (60, Application.targetFrameRate);
		Assert.Equal (3, Count ("ConsoliAds: banner"));
	}

	[Fact]
	public void ReturnAdShowsOnceAVisitAndMMAdCallFlips ()
	{
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		// With the flag set, the return ad shows once and the flag is cleared, so the second Open
		// shows none. MM_Ad_Call, 1 after the first ad, flips back to 0 on the next.
		Open (0);
		Open (0);
		Assert.Equal (1, Count ("interstitial at place 1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ChartBoastPart"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MM_Ad_Call"));
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		Open (0);
		Assert.Equal (2, Count ("interstitial at place 1"));
		Assert.Equal (0, PlayerPrefs.GetInt ("MM_Ad_Call"));
	}

	[Fact]
	public void WithAdsRemovedNeitherReturnAdNorBackKeyShowsAnything ()
	{
		ConsoliGSSUtills.adsRemoved = true;
		try
		{
			PlayerPrefs.SetInt ("ChartBoastPart", 1);
			Open (0);
			Program.Act ("escape");
		}
		finally { ConsoliGSSUtills.adsRemoved = false; }
		Assert.Equal (0, Count ("interstitial") + Count ("exit dialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("ChartBoastPart"));
		Assert.Equal (1, PlayerPrefs.GetInt ("MM_Ad_Call"));
	}

	[Theory]
	[InlineData (0, "click MainMenu playButton", 1)]
	[InlineData (1, "click LevelSelection BackButtonClick", 0)]
	public void PlayAndBackShowTheLoadingScreenAndLoadTheirScene (int scene, string click, int loaded)
	{
		Open (scene);
		// This is taken before the click, because the load at the end of the click's frame kills
		// the old image and Find would no longer see it. Its activeSelf still tells whether show
		// ran.
		GameObject loading = Child ("LoadingScreen", "LoadingImage");
		Program.Act (click);
		Assert.True (loading.activeSelf);
		Assert.Equal (loaded, Application.loadedLevel);
	}

	[Fact]
	public void MoreAppsAndRateUsOpenTheSdksAddresses ()
	{
		Open (0);
		Program.Act ("click MainMenu moreAppsButton");
		Program.Act ("click MainMenu rateUsButton");
		Assert.Equal (1, Count ("OpenURL: " + ConsoliAds.Instance.MoreFunURL ()));
		Assert.Equal (1, Count ("OpenURL: " + ConsoliAds.Instance.RateUsURL ()));
	}

	[Fact]
	public void BackKeyShowsAdAndExitDialog ()
	{
		Open (0);
		Program.Act ("escape");
		Assert.Equal (1, Count ("interstitial at place 0"));
		Assert.Equal (1, Count ("exit dialog"));
	}

	[Fact]
	public void ShowAdsCyclesNetworksByRemainder ()
	{
		Open (0);
		for (int i = 0; i < 4; i++)
			Program.Act ("click MainMenu ShowAds");
		// Replace drops carriage returns so the newlines match on any platform. Four clicks give
		// counter values 0 to 3, and the network order repeats after three.
		Assert.Contains ("CB Interstitial\nHZ Interstitial\nAdmob Interstitial\nCB Interstitial\n", log.ToString ().Replace ("\r", ""));
		Assert.Equal (4, PlayerPrefs.GetInt ("Ads"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ChartBoastPart"));
	}

	[Fact]
	public void MenuMusicSurvivesLoadsAndGivesWayToGameplaySound ()
	{
		Open (0);
		GameObject music = GameObject.Find ("MenuMusic"), menuSound = Child ("MenuMusic", "BackgroundSound"), gameSound = Child ("MenuMusic", "GPSound");
		Assert.False (gameSound.activeSelf);
		Open (2);
		Assert.False (menuSound.activeSelf);
		Program.Act ("wait 3.3");
		Assert.False (gameSound.activeSelf);
		Program.Act ("wait 0.3");
		Assert.True (gameSound.activeSelf);
		Open (0);
		music.SetActive (false);
		Assert.Null (GameObject.Find ("MenuMusic"));
		music.SetActive (true);
		Program.Act ("click MenuMusic Sshow");
		Assert.True (menuSound.activeSelf);
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsAndSlidesButtonsIn ()
	{
		PlayerPrefs.SetInt ("Levels Unlocked", 3);
		Open (1);
		Assert.False (Child ("Level2", "Lock").activeSelf);
		Assert.False (Child ("Level3", "Lock").activeSelf);
		Assert.True (Child ("Level4", "Lock").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("ChartBoastPart"));
		Program.Act ("wait 0.2");
		// Halfway through, level 1 is between its start at -600 and its row. By 0.4 s, levels 1
		// and 4 share the top row at 144, level 5 is at -23, and levels 9 and 20 are at -185.
		Assert.InRange (Level (1).transform.localPosition.y, -599, 143);
		Program.Act ("wait 0.2");
		Assert.Equal (new[] { 144f, 144f, -23f, -185f, -185f }, new[] { 1, 4, 5, 9, 20 }.Select (n => Level (n).transform.localPosition.y));
	}

	[Fact]
	public void UnlockedLevelStoresItsDataAndLoadsItsScene ()
	{
		PlayerPrefs.SetInt ("Levels Unlocked", 3);
		Open (1);
		GameObject loading = Child ("LoadingScreen", "LoadingImage");
		// The music object goes by the click, not by the scene load.
		GameObject.DontDestroyOnLoad (GameObject.FindGameObjectWithTag ("Music"));
		Program.Act ("click LevelSelection LevelButtonClick 3");
		Assert.Equal (new[] { 900, 2, 3, 2, 4, 320 }, new[] { "Time", "Selected Level", "Select Level", "Bus Stops Count", "Passengers Count", "Level Time" }.Select (k => PlayerPrefs.GetInt (k)));
		Assert.Equal ("Pick up the tourist and drop them to the hill top", PlayerPrefs.GetString ("Objective"));
		Assert.True (loading.activeSelf);
		Assert.Equal (2, Application.loadedLevel);
		Assert.Null (GameObject.FindGameObjectWithTag ("Music"));
	}

	[Fact]
	public void EvenLevelLoadsLevel02 ()
	{
		PlayerPrefs.SetInt ("Levels Unlocked", 11);
		PlayerPrefs.SetInt ("Time", 45);
		Open (1);
		// Level 8 is even, so it opens Level02 (scene 3), and the preset Time of 45 is overwritten
		// with 900.
		Program.Act ("click LevelSelection LevelButtonClick 8");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (900, PlayerPrefs.GetInt ("Time"));
		// Level 11 has no entry in the level data arrays.
		Open (1);
		Program.Act ("click LevelSelection LevelButtonClick 11");
		// Safe logs each script exception by its type name, such as IndexOutOfRangeException, so a
		// zero count means level 11's click threw nothing.
		Assert.Equal (0, Count ("Exception"));
	}

	[Fact]
	public void WithNoProgressOnlyLevelOneIsOpenAndALockedLevelDoesNothing ()
	{
		Open (1);
		Assert.True (Child ("Level2", "Lock").activeSelf);
		Program.Act ("click LevelSelection LevelButtonClick 2");
		Assert.Equal ("", PlayerPrefs.GetString ("Select Level"));
		Assert.False (Child ("LoadingScreen", "LoadingImage").activeSelf);
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.FindGameObjectWithTag ("Music"));
	}

	[Fact]
	public void QuitIsLogged ()
	{
		// Main reads these lines as typed input: the click loads the level selection, and quit
		// ends the loop, after which Quit reaches the active scripts.
		Console.SetIn (new StringReader ("click MainMenu playButton\nquit\n"));
		Program.Main ();
		Assert.Equal (1, Count ("OnApplicationQuit()"));
	}

	[Fact]
	public void TouristTurnsAboutTheVerticalAxisTowardTheCameraFasterWithMoreDamping ()
	{
		Open (2);
		Transform tourist = GameObject.Find ("Tourist").transform;
		float[] turned = new float[2];
		for (int i = 0; i < 2; i++)
		{
			// Each round starts from the identity rotation, so one frame's turn can be compared
			// for damping 1 and 5. Since x and z stay 0, the turn is a yaw only.
			tourist.rotation = new Quaternion { w = 1 };
			tourist.gameObject.GetComponent<LookAt> ().damping = 1 + 4 * i;
			Application.Frame ();
			Assert.Equal (0, tourist.rotation.x);
			Assert.Equal (0, tourist.rotation.z);
			turned[i] = tourist.rotation.y;
		}
		Assert.InRange (turned[0], 0.001f, turned[1] - 0.001f);
	}

	[Fact]
	public void OnlyTheBusPicksUpATourist ()
	{
		Open (2);
		int picked = WaterLevel.touristsPicked;
		// Neither the particle hit nor the Mover's entry picks the tourist up; the Mover's name
		// appears once in the log.
		Program.Act ("particle Tourist Mover");
		Program.Act ("enter Tourist Mover");
		Program.Act ("wait 0.2");
		Assert.Equal (1, Count ("Mover\n"));
		Assert.Equal (picked, WaterLevel.touristsPicked);
		Assert.NotNull (GameObject.Find ("Tourist"));
		Program.Act ("enter Tourist Bus");
		Assert.Equal (1, Count ("Tourist plays its sound"));
		Assert.Equal (picked + 1, WaterLevel.touristsPicked);
		Assert.NotNull (GameObject.Find ("Tourist"));
		Program.Act ("wait 0.1");
		Assert.Null (GameObject.Find ("Tourist"));
	}

	[Fact]
	public void MoverHeadsForTheTargetAndFacesIt ()
	{
		Open (2);
		Transform mover = GameObject.Find ("Mover").transform;
		float x = mover.position.x;
		Application.Frame ();
		// The target lies straight along +x, so one frame moves 2 × deltaTime on x. A yaw of
		// atan2(10, 0) = 90° gives a quaternion y of sin 45° ≈ 0.7071.
		Assert.Equal (x + 2 * Time.deltaTime, mover.position.x, 4);
		Assert.Equal (0.7071f, mover.rotation.y, 3);
	}

	[Fact]
	public void FailZoneEndsTheGameAfter600Steps ()
	{
		GameConstants.isGameOver = false;
		GameConstants.GameSuccesful = true;
		Open (2);
		// Failure comes once the count passes 600: GameOver shows at once, while isGameOver and
		// the ad follow about 1.5 s later.
		Program.Act ("stay FailZone Bus 601");
		Assert.Equal (1, Count ("Mission Failed"));
		Assert.True (Child ("FailZone", "GameOver").activeSelf);
		Assert.False (GameConstants.isGameOver);
		Program.Act ("wait 1.5");
		Assert.True (GameConstants.isGameOver && !GameConstants.GameSuccesful);
		Assert.Equal (1, Count ("Applovin Interstitial"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Ads"));
	}

	[Fact]
	public void FailZoneCountsAgainFromZeroOnEachEntryAndPicksOneAdAnObject ()
	{
		PlayerPrefs.SetInt ("Ads", 1);
		Open (2);
		// Each entry restarts the count, so two runs of 600 never fail. Ads starting at 1 picks
		// Admob and is then stored as 2.
		Program.Act ("stay FailZone Bus 600");
		Program.Act ("stay FailZone Bus 600");
		Assert.Equal (0, Count ("Mission Failed"));
		Program.Act ("stay FailZone Bus 603");
		Program.Act ("wait 1.6");
		Assert.Equal (3, Count ("Game is over!!!"));
		Assert.Equal (1, Count ("Admob Interstitial"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Ads"));
	}
}
