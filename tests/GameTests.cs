/*
 * Drives the game through Host.Run just as typed commands would, then checks the scene objects,
 * PlayerPrefs and the scripts' static fields. Each call to Run swaps console output for a fresh
 * StringWriter, so a test sees only what its own commands printed. PlayerPrefs and those statics
 * outlive every scene load, so the constructor resets them before each test. Helpers look objects
 * up by name in whatever scene is loaded now. Tests that cross scenes rely on the host following
 * each requested load within the same command.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share statics (PlayerPrefs, carSelected, countCrash, loadingVariable), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's screens and levels, played through the example host's commands and scene table as a user would.</summary>
public class GameTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every one.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Car_SelectionHandler.carSelected = 0;
		FallDetect.countCrash = 0;
		LoadingScreen.loadingVariable = 0;
		// A test that paused leaves timeScale 0, which would make every wait in the next test
		// advance nothing.
		Time.timeScale = 1f;
	}

	/// <summary>Runs host commands and returns what they printed.</summary>
	static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines)
			Host.Run(line);
		return output.ToString();
	}

	/// <summary>
	/// The first object with that name, on or off; an unknown name gives null, and the helpers
	/// below then throw.
	/// </summary>
	static GameObject Find(string name) => GameObject.scene.Find(go => go.name == name);

	static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

	static bool On(string name) => Find(name).activeSelf;

	static RCCCarControllerV2 Car(int index) => Get<RCCCarControllerV2>("Car" + index);

	[Fact]
	public void LoadingScreen_LoadsTheChosenLevelOrTheMainMenu()
	{
		PlayerPrefs.SetInt("LevelNumber", 2);
		// LevelNumber 2 makes the loading screen ask for Level2, build index 5, within the same
		// command.
		Assert.Contains("scene: Level2 (5)", Run("load LoadingScene"));

		LoadingScreen.loadingVariable = 1;
		// With loadingVariable 1 it asks for index 0, so MainMenu is the last scene printed.
		Assert.EndsWith("scene: MainMenu (0)" + Environment.NewLine, Run("load LoadingScene"));
	}

	[Fact]
	public void LevelSelect_ShowsALockUntilTheLevelIsUnlocked()
	{
		PlayerPrefs.SetInt("Level3", 1);
		Run("load level_Loading");
		Assert.True(Get<Image>("Lock2").enabled);
		Assert.False(Get<Image>("Lock3").enabled);

		PlayerPrefs.SetInt("Level2", 1);
		// One Update frame clears Lock2 after the unlock, with no reload.
		Run("wait 0.1");
		Assert.False(Get<Image>("Lock2").enabled);
	}

	[Fact]
	public void LevelSelect_LockedLevelOpensOnlyTheNotice()
	{
		Run("load level_Loading");
		string before = string.Join(" ", PlayerPrefs.saved);
		// A locked level prints nothing: no scene load and no missing-button notice.
		Assert.Equal("", Run("tap Level4"));
		Assert.True(On("NotificationPanel"));
		// The saved pairs are compared as text to show the locked tap stored nothing.
		Assert.Equal(before, string.Join(" ", PlayerPrefs.saved));

		Run("tap OnOk");
		Assert.False(On("NotificationPanel"));
	}

	[Fact]
	public void LevelSelect_UnlockedLevelSavesItAndOpensCarSelection()
	{
		PlayerPrefs.SetInt("Level4", 1);
		string output = Run("load level_Loading", "tap Level4");
		Assert.Contains("analytics GameStart Level=4", output);
		Assert.Contains("banner defaultBanner removed", output);
		Assert.EndsWith("scene: Car_Selection (2)" + Environment.NewLine, output);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelNumber"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelCount"));
	}

	[Fact]
	public void LevelSelect_BackShowsTheBannerAndOpensTheMainMenu()
	{
		string output = Run("load level_Loading", "tap BackButton");
		Assert.Contains("banner defaultBanner shown: MediumRectangle at TOP_LEFT", output);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CarSelection_PagesWrapBothWaysWithTheLockOnUnboughtCars()
	{
		PlayerPrefs.SetInt("Earnings", 700);
		PlayerPrefs.SetInt("car2", 1);
		Run("load Car_Selection");
		Assert.Equal("700", Get<Text>("Earnings").text);

		// Paging forward from Car0: Car1 is unbought and locked, Car2 is owned through car2, Car3
		// is locked, then paging wraps to Car0, which is free.
		foreach ((int car, bool locked) in new[] { (1, true), (2, false), (3, true), (0, false) })
		{
			Run("tap carSelection_Overrated");
			Assert.True(On("Car" + car) && On("Features" + car));
			Assert.Equal(locked, On("CarLock"));
		}
		Assert.False(On("Car3") || On("Features3"));

		// Back from Car0 wraps the other way, to Car3.
		Run("tap carSelection_BackButton");
		Assert.True(On("Car3") && On("CarLock"));
		Assert.False(On("Car0"));
	}

	[Fact]
	public void CarSelection_PlayStartsTheLevelWithAnOwnedOrBoughtCar()
	{
		PlayerPrefs.SetInt("LevelNumber", 1);
		// LevelNumber 1 sends the loading screen on to Level1 at index 4.
		Assert.Contains("scene: LoadingScene (3)", Run("load Car_Selection", "tap carSelection_PlayButton"));
		Assert.Equal(4, Application.loadedLevel);

		PlayerPrefs.SetInt("Earnings", 700);
		Run("load Car_Selection", "tap carSelection_Overrated", "tap carSelection_PlayButton");
		// Car1 costs 500, so 700 leaves 200, and the car is saved as owned.
		Assert.Equal(200, PlayerPrefs.GetInt("Earnings"));
		Assert.Equal(1, PlayerPrefs.GetInt("car1"));
		Assert.Equal(1, Car_SelectionHandler.carSelected);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void CarSelection_PlayWithoutCoinsEnoughShowsTheShortfall()
	{
		PlayerPrefs.SetInt("Earnings", 700);
		// Back from Car0 lands on Car3 at 3000; with 700 coins play stays in Car_Selection (2) and
		// shows 3000 - 700 = 2300.
		Run("load Car_Selection", "tap carSelection_BackButton", "tap carSelection_PlayButton");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(On("InsufficientCoins"));
		Assert.False(On("CarLock"));
		Assert.Equal("2300", Get<Text>("RequiredFunds").text);
		Assert.Equal("700", Get<Text>("YourEarnings").text);
		Assert.Equal(0, PlayerPrefs.GetInt("car3"));

		Run("tap crossButton");
		Assert.False(On("InsufficientCoins"));
		Assert.True(On("CarLock"));
	}

	[Fact]
	public void CarSelection_BackSwapsTheBannerAndOpensLevelSelect()
	{
		string output = Run("load Car_Selection", "tap OnBack");
		Assert.Contains("banner defaultBanner removed", output);
		Assert.Contains("banner defaultBanner shown: Banner at TOP_CENTER", output);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Theory]
	[InlineData("Level1")]
	[InlineData("Level2")]
	public void LevelStart_TurnsOnOnlyTheChosenCarAndTheCameraFollowsIt(string level)
	{
		Car_SelectionHandler.carSelected = 2;
		Run("load " + level);
		Assert.Equal(new[] { false, false, true, false }, new[] { On("Car0"), On("Car1"), On("Car2"), On("Car3") });
		// Assert.Same checks that the camera holds Car2's own Transform.
		Assert.Same(Find("Car2").transform, Get<RCCCarCamera>("RccCamera").playerCar);
	}

	[Fact]
	public void LevelHandlerStart_RunsTimeClearsCrashesAndShowsTheBanner()
	{
		// Time paused before the load shows that the level's Start sets timeScale back to 1.
		Time.timeScale = 0f;
		PlayerPrefs.SetInt("Car_crash", 3);
		string output = Run("load Level2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("Car_crash"));
		Assert.Contains("banner defaultBanner shown: SmartBanner at TOP_CENTER", output);
	}

	[Fact]
	public void Pause_FreezesTimeAndSwapsWheelSteeringToTiltUntilResume()
	{
		string output = Run("load Level2", "tap Steering_Switching", "tap RCCPanel_PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(On("PauseCanvas") && On("webParent"));
		Assert.True(Car(0).useAccelerometerForSteer);
		Assert.False(Car(0).steeringWheelControl);
		Assert.Contains("ad: game paused", output);

		Run("tap PausePanel_ResumeButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(On("PauseCanvas") || On("webParent"));
		Assert.True(Car(0).steeringWheelControl);
		Assert.False(Car(0).useAccelerometerForSteer);

		// Tilt chosen before pausing stays after resume, whereas the wheel switches to tilt only
		// while paused.
		Run("tap Accelerometer_Switching", "tap RCCPanel_PauseButton", "tap PausePanel_ResumeButton");
		Assert.True(Car(0).useAccelerometerForSteer);
		Assert.False(Car(0).steeringWheelControl);
	}

	[Fact]
	public void Level1Pause_OpensAndClosesThePanel()
	{
		Run("load Level1", "tap RCCPanel_PauseButton");
		Assert.True(On("PauseCanvas"));
		Run("tap PausePanel_ResumeButton");
		Assert.False(On("PauseCanvas"));
	}

	[Fact]
	public void Restart_ReloadsTheLevelsOwnScene()
	{
		string output = Run("load Level1", "tap PausePanel_RestartButton");
		// Pieces minus one counts the Level1 loads: the first load and the restart.
		Assert.Equal(2, output.Split("scene: Level1 (4)").Length - 1);
		Assert.False(On("PauseCanvas"));
	}

	[Fact]
	public void LevelHandlerRestart_CountsAndTheThirdInARowDoesNotReload()
	{
		Run("load Level3");
		Assert.Contains("scene: Level3 (6)", Run("tap Restart_level"));
		Assert.Contains("scene: Level3 (6)", Run("tap Restart_level"));
		// The third restart in a row loads nothing, and countCrash has reached 3.
		Assert.DoesNotContain("scene:", Run("tap Restart_level"));
		Assert.Equal(3, FallDetect.countCrash);

		// The pause panel's restart still reloads, after which countCrash reads 1.
		Assert.Contains("scene: Level3 (6)", Run("tap PausePanel_RestartButton"));
		Assert.Equal(1, FallDetect.countCrash);
	}

	[Fact]
	public void WinNext_Level1GoesToLevelSelectLaterLevelsToTheNextLevel()
	{
		Run("load Level1", "tap WinningCanvas_NextButton");
		Assert.Equal(1, Application.loadedLevel);

		PlayerPrefs.SetInt("LevelNumber", 4);
		string output = Run("load Level4", "tap WinningCanvas_NextButton");
		Assert.Contains("scene: LoadingScene (3)", output);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelNumber"));
		// LevelNumber goes from 4 to 5, and the loading screen opens Level5 at build index 4 + 5 -
		// 1 = 8.
		Assert.Equal(8, Application.loadedLevel);
	}

	[Theory]
	[InlineData("Level1", "PausePanel_MainMenuButton")]
	[InlineData("Level1", "WinningCanvas_MainMenuButton")]
	[InlineData("Level2", "PausePanel_MainMenuButton")]
	[InlineData("Level2", "WinningCanvas_MainMenuButton")]
	[InlineData("Level2", "PausePanel1_MainMenuButton")]
	public void MainMenuButtons_ReachTheMainMenu(string level, string button)
	{
		Run("load " + level, "tap " + button);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData("Level1")]
	[InlineData("Level2")]
	public void CameraButton_CyclesTheThreeViews(string level)
	{
		Run("load " + level);
		RCCCarCamera view = Get<RCCCarCamera>("RccCamera");
		// Three views repeat, so the fourth tap returns to the first; the floats are compared
		// exactly.
		float[][] expected = { new[] { 2f, 1f, 0f }, new[] { 0.2f, 0.75f, 0.75f }, new[] { 3f, 1f, 0f }, new[] { 2f, 1f, 0f } };
		foreach (float[] step in expected)
		{
			Run("tap Camera_Switching");
			Assert.Equal(step, new[] { view.distance, view.height, view.heightOffset });
		}
	}

	[Theory]
	[InlineData("Level1")]
	[InlineData("Level2")]
	public void SteeringButtons_SwitchWheelTiltAndButtons(string level)
	{
		Car_SelectionHandler.carSelected = 1;
		Run("load " + level, "tap Steering_Switching");
		Assert.True(Car(1).steeringWheelControl);
		Assert.False(On("LeftButton") || On("RightButton"));

		Run("tap Accelerometer_Switching");
		Assert.True(Car(1).useAccelerometerForSteer);
		Assert.False(Car(1).steeringWheelControl);
		// In tilt mode the brake button moves to this exact position.
		Assert.Equal(new Vector3(-745f, -15f, 0f), Find("BrakeButton").transform.position);

		Run("tap Buttons_Switching");
		Assert.False(Car(1).useAccelerometerForSteer || Car(1).steeringWheelControl);
		Assert.True(On("LeftButton") && On("RightButton"));
	}

	[Fact]
	public void SettingsPanel_OpensAndCloses()
	{
		Run("load Level1", "tap SettingPanel");
		Assert.True(On("SettingCanvas"));
		Run("tap CancelButton_SettingPanel");
		Assert.False(On("SettingCanvas"));
	}

	[Fact]
	public void OpenCar_OpensTheStoreAddress()
	{
		// Only the start of the store address is checked.
		Assert.Contains("open https://play.google.com/store/apps/details?id=", Run("load Level2", "tap OpenCar"));
	}

	[Fact]
	public void Falls_TheFirstTwoReloadTheThirdShowsTheLosePanel()
	{
		Run("load Level2");
		for (int fall = 1; fall <= 2; fall++)
		{
			// Each of the first two falls reloads Level2; one frame later FallsLeft reads 2, then
			// 1.
			Assert.Contains("scene: Level2 (5)", Run("enter FallZone"));
			Run("wait 0.1");
			Assert.Equal((3 - fall).ToString(), Get<Text>("FallsLeft").text);
		}
		// The third fall loads nothing, and the lose panel waits for the next Update frame.
		Assert.DoesNotContain("scene:", Run("enter FallZone"));
		Assert.False(On("LosingCanvas"));

		string output = Run("wait 0.1");
		Assert.True(On("LosingCanvas"));
		Assert.Contains("analytics GameLose", output);
		Assert.Contains("ad: level failed", output);
		Assert.Equal(0, FallDetect.countCrash);
	}

	[Fact]
	public void FinishLine_PaysUnlocksShowsTheResultsAndPauses()
	{
		PlayerPrefs.SetInt("LevelNumber", 1);
		PlayerPrefs.SetInt("Seconds", 40);
		Run("load Level1");
		// The opponent gets a Collider here because Level builds none for it; its OpponentCar tag
		// must not count as a finish.
		Find("FinishLine").SendMessage("OnTriggerEnter", Find("Opponent").AddComponent<Collider>());
		Assert.False(On("WinningCanvas"));
		Assert.Equal(1f, Time.timeScale);

		// Entering twice still pays once and sends analytics and the ad once each, as the counts
		// below check.
		string output = Run("enter FinishLine", "enter FinishLine");
		Assert.True(On("WinningCanvas"));
		Assert.Equal(500, PlayerPrefs.GetInt("Earnings"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
		// At 40 s the reward text reads 591 and the time bar fills to 0.4.
		Assert.Equal(new[] { "40", "0", "591" }, new[] { Get<Text>("Time").text, Get<Text>("Crashes").text, Get<Text>("Reward").text });
		Assert.Equal(0.4f, Get<Image>("TimeBar").fillAmount);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, output.Split("analytics GameWin").Length - 1);
		Assert.Equal(1, output.Split("ad: level completed").Length - 1);
	}

	[Fact]
	public void FinishLine_PaysFiveHundredTimesTheLevelAndUnlocksTheNext()
	{
		for (int level = 1; level <= 10; level++)
		{
			// Cleared each round so earnings don't add up: level 3 must pay exactly 1500.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("LevelNumber", level);
			Run("load Level" + level, "enter FinishLine");
			Assert.Equal(500 * level, PlayerPrefs.GetInt("Earnings"));
			Assert.Equal(1, PlayerPrefs.GetInt("Level" + (level + 1)));
		}
	}

	[Theory]
	[InlineData(0, 10, "10", "1120")]
	[InlineData(0, 20, "20", "742")]
	[InlineData(0, 40, "40", "591")]
	[InlineData(0, 50, "50", "378")]
	[InlineData(0, 59, "59", "235")]
	[InlineData(1, 15, "75", "176")]
	[InlineData(1, 40, "100", "139")]
	public void FinishLine_TimeBonusFallsAsTimeRises(int minutes, int seconds, string time, string bonus)
	{
		PlayerPrefs.SetInt("Minutes", minutes);
		PlayerPrefs.SetInt("Seconds", seconds);
		Run("load Level2", "enter FinishLine");
		// Time shows total seconds, so 1 minute 15 becomes 75; the bonus falls from 1120 at 10 s
		// to 139 at 100 s.
		Assert.Equal(time, Get<Text>("Time").text);
		Assert.Equal(bonus, Get<Text>("Reward").text);
	}

	[Fact]
	public void Trigger_SetsItsDriveObjectsMoving()
	{
		Run("load Level3", "wait 1");
		// Before the trigger the opponent stays at the origin, even after ten frames.
		Assert.Equal(default, Find("Opponent").transform.position);

		Run("enter Trigger", "wait 2");
		// Twenty frames of 0.1 s at speed 10 move it 20 along z.
		Assert.Equal(new Vector3(0f, 0f, 20f), Find("Opponent").transform.position);

		Run("load Level3");
		Find("Opponent").tag = "MovingUpHelicopter";
		Run("enter Trigger", "wait 1");
		// With this tag the same speed moves it upward: 10 frames give 10 on y.
		Assert.Equal(new Vector3(0f, 10f, 0f), Find("Opponent").transform.position);
	}

	[Fact]
	public void Obstacles_CountCrashesForTheWinScreen()
	{
		Run("load Level2", "enter Obstacle", "enter Obstacle", "enter FinishLine");
		Assert.Equal("2", Get<Text>("Crashes").text);
		// Two obstacle hits show as 2 crashes and a crash bar of 0.02, and Car_crash is cleared
		// afterwards.
		Assert.Equal(0.02f, Get<Image>("CrashBar").fillAmount);
		Assert.Equal(0, PlayerPrefs.GetInt("Car_crash"));
	}

	[Fact]
	public void LevelTimer_CountsGameTimeFromCarSelection()
	{
		PlayerPrefs.SetInt("Seconds", 30);
		PlayerPrefs.SetInt("LevelNumber", 1);
		// Play goes through LoadingScene to Level1, then 650 frames of 0.1 s pass.
		Run("load Car_Selection", "tap carSelection_PlayButton", "wait 65");
		Assert.Equal(1, PlayerPrefs.GetInt("Minutes"));
		// Sixty-five seconds read as 1 minute and about 5, so the preset 30 is not added; the
		// range allows for the float sum of 650 steps.
		Assert.InRange(PlayerPrefs.GetInt("Seconds"), 4, 5);

		int seconds = PlayerPrefs.GetInt("Seconds");
		Run("load Level2", "tap RCCPanel_PauseButton", "wait 5");
		// While paused deltaTime is zero, so five seconds of waiting leave Seconds unchanged.
		Assert.Equal(seconds, PlayerPrefs.GetInt("Seconds"));
	}
}
