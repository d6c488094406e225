using UnityEngine;
using Xunit;

// The scripts share statics (PlayerPrefs, carSelected, countCrash, loadingVariable), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		LoadingScreen.loadingVariable = 0;
		Application.requestedScene = null;
	}

	[Fact]
	public void LoadingScreen_LoadsTheChosenLevelOrTheMainMenu()
	{
		PlayerPrefs.SetInt("LevelNumber", 2);
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>().gameObject.SendMessage("Start");
		Assert.Equal("Level2", Application.requestedScene);

		LoadingScreen.loadingVariable = 1;
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>().gameObject.SendMessage("Start");
		Assert.Equal("0", Application.requestedScene);
	}
}
