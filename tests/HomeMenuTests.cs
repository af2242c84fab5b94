/*
 * The home screen and the level menu, played through the host's scenes with
 * typed commands; then the rules they rest on: FileReader's sections and comment lines, the level
 * grid's states from PlayerPrefs, and the lives gate on opening a level.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests here share static state: Application.platform, the FB login, PlayerPrefs and the
/// LivesController instance. The constructor and Dispose reset the parts that later tests would
/// otherwise inherit.
/// </summary>
public class HomeMenuTests : IDisposable
{
	/// <summary>
	/// Application.platform is assigned through the type, so it is static. The value is captured at
	/// construction so Dispose can put it back after the Android tests overwrite it.
	/// </summary>
	readonly RuntimePlatform platform = Application.platform;

	public HomeMenuTests()
	{
		// FB is used through its type, so a login from an earlier test would carry over. Each test
		// starts logged out.
		FB.Logout();
	}

	public void Dispose()
	{
		// Undoes what the tests change: logs out, removes the invite list that some tests put in
		// the environment (null deletes the variable), and restores the platform.
		FB.Logout();
		Environment.SetEnvironmentVariable("FACEBOOK_STUB_INVITES", null);
		Application.platform = platform;
	}

	// ---- Home (scene 0) ----

	[Fact]
	public void StartInstallsAnalyticsSendsOpenGameAndPagesAndPlaysMenuMusic()
	{
		// Once per run, as at a new start of the program.
		typeof(GlobalTransform).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);

		// The start of the home scene runs inside Capture, so everything it prints is in one
		// string. The open-game event and the menu music start are expected there.
		string start = TestSupport.Capture(() => TestSupport.StartHost(0));
		// Going to the level menu sends an open-page event carrying pageID=LevelMenu.
		string levels = TestSupport.Play("click PlayBtn");
		// Back home and out again: the home scene brings a new GlobalTransform each time.
		string again = TestSupport.Play("click HomeBtn", "click PlayBtn", "click HomeBtn");
		// Taken after two more round trips home. Because the home scene brings a new
		// GlobalTransform each time, the single-object check below shows the extra copies do not
		// stay in the scene.
		GameObject[] globals = Engine.SceneObjects().Where(go => go.GetComponent<GlobalTransform>() != null).ToArray();
		// The quit message to each (Engine.Quit would also release the sound engine's events).
		string quit = TestSupport.Capture(() =>
		{
			foreach (GameObject go in globals)
				go.SendMessage("OnApplicationQuit");
		});

		// The analytics collector sits on the object found by the name GlobalTransform.
		Assert.NotNull(GameObject.Find("GlobalTransform").GetComponent<MixpanelStatsCollector>());
		Assert.Contains("[Mixpanel] " + GameConstants.OPEN_GAME_EVENT_KEY + " ", start);
		Assert.Contains("[FMOD] start event:/mx/menu", start);
		Assert.Contains("[Mixpanel] " + GameConstants.OPEN_PAGE_EVENT_KEY + " ", levels);
		Assert.Contains("pageID=LevelMenu", levels);
		// The three pageID values come out in click order: Home after the first HomeBtn, LevelMenu
		// after PlayBtn, Home again.
		Assert.Equal(new[] { "Home", "LevelMenu", "Home" }, Regex.Matches(again, "pageID=(\\w+)").Select(m => m.Groups[1].Value));
		Assert.Single(globals);
		// Regex.Escape is needed because the bracketed prefix would otherwise be read as a
		// character class. With one GlobalTransform, exactly one exit event must appear.
		Assert.Single(Regex.Matches(quit, Regex.Escape("[Mixpanel] " + GameConstants.APPLICATION_EXIT_KEY)));
	}

	[Fact]
	public void LivesHudShowsCountAndTimerAndClaimsALifeAfter300Seconds()
	{
		TestSupport.StartHost(0);
		string full = TestSupport.Play("show");
		// Two losses take the count from the full 5 to 3.
		LivesController.Instance.LoseLife();
		LivesController.Instance.LoseLife();
		// A claim 200 seconds ago with a 300-second wait leaves 100 seconds, shown as 01:40. 01:39
		// is also accepted in case a second ticks over before the show.
		ClaimedSecondsAgo(200);
		string waiting = TestSupport.Play("frames 1", "show");
		// 301 seconds is past the 300-second wait, so one life is claimed (3 to 4). The timer
		// restarts at 05:00, or 04:59 after a tick.
		ClaimedSecondsAgo(301);
		string claimed = TestSupport.Play("frames 2", "show");

		Assert.Contains("NumberOfLifes: x5", full);
		Assert.Contains("TimeLeftLabel: Full", full);
		Assert.Contains("NumberOfLifes: x3", waiting);
		Assert.Matches("TimeLeftLabel: 01:(40|39)", waiting);
		Assert.Contains("NumberOfLifes: x4", claimed);
		// The sugar HUD shows the same count as the lives label, in its own "X 4" form.
		Assert.Contains("SugarHUD: X 4", claimed);
		Assert.Matches("TimeLeftLabel: (05:00|04:59)", claimed);
		// The claimed life is written to PlayerPrefs, not only shown.
		Assert.Equal(4, PlayerPrefs.GetInt(GameConstants.LIVES_NUMBER));
	}

	[Fact]
	public void MusicAndSoundTogglesAreStoredAndMusicStopsAndStarts()
	{
		TestSupport.StartHost(0);
		// One SoundBtn click turns music off. The stored flag becomes "No", the menu music event
		// stops and the button takes its pressed state.
		string off = TestSupport.Play("click OptionsBtn", "click SoundBtn", "show");
		// Read between the two clicks, because the second click flips the flag back to "Yes".
		string musicOff = PlayerPrefs.GetString(GameConstants.PLAY_MUSIC);
		string on = TestSupport.Play("click SoundBtn", "show");
		// SfxBtn turns sound effects off. The AboutBtn click after it must then play no one-shot
		// sound.
		TestSupport.Play("click SfxBtn");
		string soundOff = TestSupport.Play("click AboutBtn");

		Assert.Equal("No", musicOff);
		Assert.Contains("[FMOD] stop event:/mx/menu", off);
		// Line takes the last "buttons:" line, so this checks the state at the final show of that
		// batch.
		Assert.Contains("SoundBtn (SoundBtnPressed)", Line(off, "buttons:"));
		Assert.Equal("Yes", PlayerPrefs.GetString(GameConstants.PLAY_MUSIC));
		Assert.Contains("[FMOD] start event:/mx/menu", on);
		Assert.Contains("SoundBtn,", Line(on, "buttons:"));
		Assert.Equal("No", PlayerPrefs.GetString(GameConstants.PLAY_SOUND));
		Assert.DoesNotContain("[FMOD] one-shot", soundOff);
	}

	[Fact]
	public void OptionsPanelTogglesAndAboutDialogOpensAndCloses()
	{
		TestSupport.StartHost(0);
		// At start the options panel is hidden, so none of its buttons are listed.
		string closed = TestSupport.Play("show");
		string open = TestSupport.Play("click OptionsBtn", "show");
		// The about dialog replaces the options panel.
		string about = TestSupport.Play("click AboutBtn", "show");
		// Closing the about dialog leaves neither its text nor its close button.
		string back = TestSupport.Play("click CloseAboutBtn", "show");

		Assert.DoesNotContain("SoundBtn", closed);
		Assert.Contains("SoundBtn", Line(open, "buttons:"));
		Assert.Contains("AboutText: Spermania: The Race for Life", about);
		Assert.DoesNotContain("SoundBtn", about);
		Assert.DoesNotContain("AboutText", back);
		Assert.DoesNotContain("CloseAboutBtn", back);
	}

	/// <summary>
	/// The same flow is run with real text and with empty text. The second value is the exact
	/// number of feedback events expected.
	/// </summary>
	[Theory]
	[InlineData("More levels please", 1)]
	[InlineData("", 0)]
	public void FeedbackSubmitSendsTheTextOnceAndNothingWhenEmpty(string text, int events)
	{
		TestSupport.StartHost(0);
		string open = TestSupport.Play("click OptionsBtn", "click FeedbackBtn", "show");
		// With empty text the command ends in the label name and a space, and submitting must send
		// nothing.
		string sent = TestSupport.Play("type FeedbackLabel " + text, "click SubmitBtn", "show");
		// Reopens the feedback panel and closes it with its own button instead of submitting.
		string closed = TestSupport.Play("click OptionsBtn", "click FeedbackBtn", "click CloseFeedbackBtn", "show");

		Assert.Contains("FeedbackTitle: Send us feedback", open);
		// An exact count, so a double send of the text also fails the test.
		Assert.Equal(events, Regex.Matches(sent, Regex.Escape("[Mixpanel] " + GameConstants.SEND_US_FEEDBACK_KEY + " ")).Count);
		if (events > 0)
		{
			Assert.Contains("{feedback=" + text + "}", sent);
		}
		// The panel closes on submit whether or not anything was sent.
		Assert.DoesNotContain("FeedbackTitle", sent);
		Assert.DoesNotContain("FeedbackTitle", closed);
	}

	[Fact]
	public void FacebookConnectSwapsButtonsSendsProfileAndStoresTheLogin()
	{
		TestSupport.StartHost(0);
		// One frame passes before the show so the login's answer has arrived.
		string login = TestSupport.Play("click OptionsBtn", "click FacebookBtn", "frames 1", "show");
		// The login is stored as 1 and logout resets it to 0.
		int storedLogin = PlayerPrefs.GetInt(GameConstants.FBCONNECT_KEY);
		string logout = TestSupport.Play("click LogoutBtn", "show");

		Assert.Contains("InviteBtn", Line(login, "buttons:"));
		Assert.DoesNotContain("FacebookBtn", Line(login, "buttons:"));
		Assert.Contains("[Mixpanel] profile distinct_id=", login);
		Assert.Equal(1, storedLogin);
		Assert.Contains("FacebookBtn", Line(logout, "buttons:"));
		Assert.DoesNotContain("InviteBtn", Line(logout, "buttons:"));
		Assert.Contains("[Mixpanel] " + GameConstants.FBDisconnectEvent_KEY, logout);
		Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.FBCONNECT_KEY));
	}

	[Fact]
	public void EachInvitedFriendAddsALifePastTheCap()
	{
		// Three invitees, so the stubbed invite returns three friends.
		Environment.SetEnvironmentVariable("FACEBOOK_STUB_INVITES", "a,b,c");
		TestSupport.StartHost(0);
		string log = TestSupport.Play("click OptionsBtn", "click FacebookBtn", "click InviteBtn", "show");

		// One life per friend takes the full 5 to 8, above the count of 5 that the HUD test shows
		// as full.
		Assert.Contains("NumberOfLifes: x8", log);
		Assert.Equal(8, PlayerPrefs.GetInt(GameConstants.LIVES_NUMBER));
		Assert.Contains("[Mixpanel] " + GameConstants.FBInviteFriendsEventResult_KEY, log);
		Assert.Contains("Number Of Invites=3", log);
	}

	[Fact]
	public void ShareLogsInFirstThenPostsAndReportsTheResult()
	{
		TestSupport.StartHost(0);
		// Share while logged out must log in first. Two frames let both the login and the feed
		// post answer.
		string log = TestSupport.Play("click OptionsBtn", "click ShareBtn", "frames 2", "show");

		Assert.True(FB.IsLoggedIn);
		Assert.Contains("InviteBtn", Line(log, "buttons:"));
		// The login is logged before the feed post.
		Assert.True(log.IndexOf("[Facebook] Login") < log.IndexOf("[Facebook] Feed"));
		Assert.Contains("[Mixpanel] " + GameConstants.FBSHARE_KEY + " ", log);
		Assert.Contains("[Mixpanel] " + GameConstants.FBShareEventResult_KEY, log);
	}

	[Fact]
	public void ClearPreferencesWipesTuningSugarBankAndLevelProgress()
	{
		TestSupport.StartHost(0);
		// Seeds every kind of data the clear must remove: a tuning float, the sugar bank, level
		// 2's progress and its high score.
		PlayerPrefs.SetFloat("XForceValue", 3f);
		PlayerPrefs.SetInt("TotalSugars", 40);
		SetLevel(2, true, 3);
		PlayerPrefs.SetInt(GameConstants.LEVEL_HIGH_SCORE_PREFEIX + 2, 900);

		string log = TestSupport.Play("click OptionsBtn", "click ClearPrefsBtn", "show");

		// The shown UI reports an empty sugar bank.
		Assert.Contains("(bank 0)", log);
		foreach (string key in new[] { "XForceValue", "TotalSugars", GameConstants.LEVEL_META_DATA + 2, GameConstants.LEVEL_FINISHED_PREFEIX + 2,
			GameConstants.LEVEL_STARS_NUMBER_PREFEIX + 2, GameConstants.LEVEL_HIGH_SCORE_PREFEIX + 2 })
		{
			// The key is passed as the message, so a failure names the key that survived.
			Assert.False(PlayerPrefs.HasKey(key), key);
		}
	}

	[Fact]
	public void PlayOpensTheLevelMenu()
	{
		TestSupport.StartHost(0);

		string log = TestSupport.Play("click PlayBtn", "frames 1", "show");

		Assert.Contains("scene: 1 LevelMenu", log);
		// On a new player the first level is open with no stars.
		Assert.Contains("Level01 (NoStars)", log);
	}

	// ---- Level menu (scene 1) ----

	[Fact]
	public void GridShowsANumberedButtonPerLevelAndAFinishUnlocksTheNext()
	{
		TestSupport.StartHost(1);
		string fresh = TestSupport.Play("show");
		// Scene index 2 holds Level01. Marking it finished with two stars should show TwoStars on
		// it and unlock Level02.
		SetLevel(2, true, 2);
		// Restarting the menu scene makes the grid read PlayerPrefs again.
		HostGame.Start(1);
		string after = TestSupport.Play("show");

		Assert.Contains("Level01 (NoStars)", Line(fresh, "buttons:"));
		Assert.Contains("Number: 1", fresh);
		// Range(2, 9) gives 2 through 10, formatted as Level02 to Level10. Substring(10) drops the
		// ten characters of "disabled: " before the comma split.
		Assert.Equal(Enumerable.Range(2, 9).Select(i => "Level" + i.ToString("00") + " (Locked)"), Line(fresh, "disabled:").Substring(10).Split(", "));
		Assert.Contains("Level01 (TwoStars)", Line(after, "buttons:"));
		Assert.Contains("Level02 (NoStars)", Line(after, "buttons:"));
		Assert.Contains("Level02/Number: 2", after);
		Assert.Contains("Level03 (Locked)", Line(after, "disabled:"));
	}

	[Fact]
	public void OpeningALevelShowsTheLoadingBarAndLoadsItsScene()
	{
		TestSupport.StartHost(1);

		// Click returns true when it reached the button. The loading bar is active right away, and
		// the current level already has number 2, its scene index.
		Assert.True(UIButton.Click(HostGame.FindActive("Level01")));
		Assert.NotNull(HostGame.FindActive("Loading/InternalSlider"));
		Assert.Equal(2, LevelManager.Instance.CurrentLevel.LevelNumber);
		// The scene itself switches only after a frame passes.
		string log = TestSupport.Play("frames 1", "show");

		Assert.Contains("scene: 2 Level1", log);
		Assert.Contains("level: 2", log);
	}

	[Fact]
	public void NoLivesPanelLeadsToTheSpermBankAndClosesBackToTheMenu()
	{
		TestSupport.StartHost(1);
		// With no lives, clicking a level opens the no-lives panel instead of loading it.
		LoseAllLives();
		string panel = TestSupport.Play("click Level01", "show");
		// The bank button sends a purchase event and its panel replaces the no-lives panel.
		string bank = TestSupport.Play("click SpermBankBtn", "show");
		string bankClosed = TestSupport.Play("click CloseBankBtn", "show");
		// The level click reopens the no-lives panel, and its close button returns to the menu
		// still in scene 1.
		string closed = TestSupport.Play("click Level01", "click CloseNoLivesBtn", "show");

		Assert.Contains("NoLivesText:", panel);
		Assert.Contains("[Mixpanel] " + GameConstants.GOODS_PURCHASE_KEY, bank);
		Assert.Contains("SpermBankText:", bank);
		Assert.DoesNotContain("NoLivesText", bank);
		Assert.DoesNotContain("SpermBankText", bankClosed);
		Assert.DoesNotContain("NoLivesText", closed);
		Assert.Contains("scene: 1 LevelMenu", closed);
	}

	[Fact]
	public void AnInviteFromTheNoLivesPanelInARaceRestartsTheLevel()
	{
		// Two invitees, so the invite adds two lives.
		Environment.SetEnvironmentVariable("FACEBOOK_STUB_INVITES", "11,22");
		TestSupport.StartHost(2);
		// Closes the helper, waits out the countdown and swims a little, so the restart has a
		// moved player to reset.
		TestSupport.Play("click CloseHelperBtn", "wait 5", "press 900 400", "wait 2", "release");
		LoseAllLives();
		// With no lives, restarting shows the no-lives panel instead.
		string panel = TestSupport.Play("click PauseBtn", "click RestartBtn", "show");
		// The login, the profile and the invite each answer on a later frame; the restart spends one of the two new lives.
		string restarted = TestSupport.Play("click InviteFriendsBtn", "frames 4", "show");

		Assert.Contains("NoLivesText:", panel);
		// The player is back at the origin and one of the two new lives is spent, leaving 1.
		Assert.Contains("player: x=0.00 y=0.00", restarted);
		Assert.Contains("lives: 1", restarted);
	}

	[Fact]
	public void HomeButtonAndAndroidBackKeyLeaveTheMenuAndQuitFromHome()
	{
		TestSupport.StartHost(1);
		string home = TestSupport.Play("click HomeBtn", "show");
		// Set before the menu is started again, so the new menu starts under Android.
		Application.platform = RuntimePlatform.Android;
		HostGame.Start(1);
		// A back press held for a few frames acts once.
		string back = TestSupport.Play("key Escape down", "frames 5", "key Escape up", "show");
		// Read after the first back press. In the menu the back key leads home and must not
		// request a quit.
		bool quitInMenu = Engine.QuitRequested;
		// A second press, now at home, requests the quit.
		TestSupport.Play("key Escape down", "key Escape up");

		Assert.Contains("scene: 0 Home", home);
		Assert.Contains("scene: 0 Home", back);
		Assert.False(quitInMenu);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void AndroidBackKeyPausesARace()
	{
		Application.platform = RuntimePlatform.Android;
		// The platform is set before the race scene starts.
		TestSupport.StartHost(3);
		TestSupport.Play("click CloseHelperBtn", "wait 4", "key Escape down", "key Escape up");

		// The back key pauses the race instead of quitting.
		Assert.Equal(GameConstants.GameStates.PAUSED, LevelManager.Instance.CurrentGameState);
		Assert.False(Engine.QuitRequested);
	}

	// ---- A real restart of the program ----

	[Fact]
	public void ProgressSurvivesARestartOfTheProgram()
	{
		// A unique temp file per run, so repeated or parallel runs never share stored progress.
		string prefs = Path.Combine(Path.GetTempPath(), "home-menu-restart-" + Guid.NewGuid() + ".prefs");
		try
		{
			// First process: turns music off, enters Level01 and leaves it through pause and home,
			// which costs a life (5 to 4), then quits.
			RunHost(prefs, "click OptionsBtn", "click SoundBtn", "click PlayBtn", "frames 1", "click Level01", "frames 1",
				"click CloseHelperBtn", "wait 4", "click PauseBtn", "click HomeBtn", "frames 2", "quit");
			// Second process on the same file must still show the music off and 4 lives.
			string second = RunHost(prefs, "click OptionsBtn", "show", "quit");

			Assert.Contains("SoundBtn (SoundBtnPressed)", second);
			Assert.Contains("NumberOfLifes: x4", second);
		}
		finally
		{
			// In finally, so the file is removed even when an assertion fails.
			File.Delete(prefs);
		}
	}

	// ---- Rules ----

	[Fact]
	public void FileReaderGivesTheShippedTenLevelsWithoutTheCommentLine()
	{
		string[] lines = FileReader.GetLines("LevelsConfigs", "Package_1");

		// Package_1 holds ten level lines. Its comment line is not counted.
		Assert.Equal(10, lines.Length);
		Assert.Equal("Level 1|true|2|false", lines[0]);
		Assert.Equal("Level 10|true|11|true", lines[9]);
		Assert.DoesNotContain(lines, l => l.StartsWith("//"));
	}

	[Theory]
	[InlineData("A", "a1,a2")]
	[InlineData("B", "b1")]
	[InlineData("C", "")]
	public void FileReaderReadsOneSectionSkippingCommentsAndBlankLines(string section, string expected)
	{
		// "//[B]" starts with "//", so it is skipped and does not open section B. The empty and
		// whitespace-only lines are skipped too. A gives a1 and a2, B gives b1, and the absent C
		// gives no lines, which join to "".
		Engine.RegisterResource("Configs/HomeMenuTestsConfig", new TextAsset("//[B] not a section\n[A]\na1\n\n// skipped\n   \na2\n[B]\nb1\n"));

		string[] lines = FileReader.GetLines("HomeMenuTestsConfig", section);

		Assert.Equal(expected, string.Join(",", lines));
	}

	[Theory]
	[InlineData(true, 1, "OneStar", "NoStars")]
	[InlineData(true, 3, "ThreeStars", "NoStars")]
	[InlineData(false, 2, "TwoStars", "Locked")]
	public void GridStatesComeFromStoredStarsAndTheFinishedFlag(bool finished, int stars, string level1, string level2)
	{
		TestSupport.StartHost(1);
		// Scene index 2 is Level01. Finished with stars unlocks Level02. Unfinished keeps Level02
		// locked while Level01 still shows its stars.
		SetLevel(2, finished, stars);
		HostGame.Start(1);

		string show = TestSupport.Play("show");

		Assert.Contains("Level01 (" + level1 + ")", Line(show, "buttons:"));
		// A locked level is listed among the disabled buttons, an open one among the buttons.
		Assert.Contains("Level02 (" + level2 + ")", Line(show, level2 == "Locked" ? "disabled:" : "buttons:"));
		// Level 2 has never been played, so level 3, gated on it, stays locked.
		Assert.Contains("Level03 (Locked)", Line(show, "disabled:"));
	}

	[Theory]
	[InlineData(10, "scene: 1 LevelMenu", 0)]
	[InlineData(301, "scene: 2 Level1", 1)]
	public void WithoutLivesALevelOpensOnlyWhenALifeIsDue(int secondsSinceClaim, string scene, int lives)
	{
		TestSupport.StartHost(1);
		LoseAllLives();
		// 10 seconds leaves no life due. 301 seconds passes the 300-second wait, so one life can
		// be claimed.
		ClaimedSecondsAgo(secondsSinceClaim);

		string show = TestSupport.Play("click Level01", "show");

		// The level opens only when a life was due. That life is claimed and the level opens with
		// 1 life left.
		Assert.Contains(scene, show);
		Assert.Equal(lives, LivesController.Instance.LivesNumber);
		if (lives == 0)
		{
			// 300 minus 10 leaves 290 seconds, shown as 04:50, or 04:49 after a tick.
			Assert.Matches("NextSpermIn: 04:(50|49)", show);
		}
	}

	// ---- helpers ----

	static void SetLevel(int sceneIndex, bool finished, int stars)
	{
		// Each level's progress is keyed by scene index: availability, the finished flag stored as
		// the string "true" or "false", and the star count as an int.
		PlayerPrefs.SetString(GameConstants.LEVEL_META_DATA + sceneIndex, GameConstants.AVAILABLE);
		PlayerPrefs.SetString(GameConstants.LEVEL_FINISHED_PREFEIX + sceneIndex, finished ? "true" : "false");
		PlayerPrefs.SetInt(GameConstants.LEVEL_STARS_NUMBER_PREFEIX + sceneIndex, stars);
	}

	static void ClaimedSecondsAgo(int seconds)
	{
		// The claim time is stored as the decimal string of DateTime.ToBinary. SetDateInLong is
		// then called so LivesController takes up the new time.
		PlayerPrefs.SetString(GameConstants.LAST_DATE_LIFE_CLAIMED, DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
		LivesController.Instance.SetDateInLong();
	}

	static void LoseAllLives()
	{
		// The last claim is stamped as now, so no life comes due while the loop drains the count.
		ClaimedSecondsAgo(0);
		while (LivesController.Instance.LivesNumber > 0)
		{
			LivesController.Instance.LoseLife();
		}
	}

	static string Line(string show, string start)
	{
		// Splits on newlines and trims the carriage return left by Windows line endings. It
		// returns the last matching line, so the latest show wins, or "" when none match, so a
		// Contains check fails instead of throwing.
		return show.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith(start)) ?? "";
	}


	/// <summary>
	/// Runs the built host (the Host.dll copied next to the tests) as its own process on that
	/// PlayerPrefs file, with the commands on standard input; returns what it printed.
	/// </summary>
	static string RunHost(string prefs, params string[] commands)
	{
		// Without DOTNET_HOST_PATH in the environment, "dotnet" is looked up on the PATH.
		string dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
		// The path is quoted so a base directory with spaces stays one argument.
		ProcessStartInfo info = new ProcessStartInfo(dotnet, "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"");
		info.UseShellExecute = false;
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		info.WorkingDirectory = Path.GetTempPath();
		// The host reads its PlayerPrefs from the file named here, so both runs in a test share
		// one store.
		info.Environment["PLAYERPREFS_FILE"] = prefs;
		using (Process host = Process.Start(info))
		{
			// All commands are written at once and input is closed, so the host reaches end of
			// input after "quit".
			host.StandardInput.Write(string.Join("\n", commands) + "\n");
			host.StandardInput.Close();
			// Output is read to the end before WaitForExit, so a full output pipe cannot keep the
			// host blocked.
			string output = host.StandardOutput.ReadToEnd();
			// The host must exit within 30 seconds with code 0.
			Assert.True(host.WaitForExit(30000));
			Assert.Equal(0, host.ExitCode);
			return output;
		}
	}
}
