/*
 * Drives the main menu through the console host from a fresh Session. It covers the saved cash
 * display and its wipe, the ad requests printed as screens change, buying and selecting
 * characters, mission and level unlocking, loading through the intermediate scene, exit
 * confirmation, store links, and the background music surviving scene loads. Each test reads state
 * through the Session helpers and sends menu handlers by name. Short waits let per-frame updates
 * refresh the UI before it is read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Session
{
	/// <summary>
	/// Reports whether the named child of the owner is active itself, regardless of its parents,
	/// unlike Shown, which needs the whole hierarchy active.
	/// </summary>
	static bool Part(string owner, string name) { return Obj(owner).transform.Find(name).gameObject.activeSelf; }

	[Fact]
	public void MenuAsksForAdsShowsTheSavedCashAndCanWipeIt()
	{
		Assert.Equal("Cash: $0", Text("Wallet"));
		PlayerPrefs.SetInt("cash", 250);
		// The short wait lets both wallet texts pick up the new saved cash before they are read.
		Run("wait 0.02");
		Assert.Equal("Cash: $250", Text("Wallet"));
		Assert.Equal("Cash: $250", Text("playerSelectionWallet"));

		// With clearPrefs set, running Start again wipes the saved cash, so the wallet drops back
		// to $0.
		Get<menus>("menus").clearPrefs = true;
		string printed = Run("send menus Start", "wait 0.02");
		Assert.Contains("ad: banner shown", printed);
		Assert.Contains("ad: interstitial 1", printed);
		Assert.Equal("Cash: $0", Text("Wallet"));
	}

	[Fact]
	public void PlayOpensCharacterSelectionAndBackUndoesIt()
	{
		Assert.Contains("ad: interstitial 2", Run("send menus OnplayBtn"));
		Assert.True(Shown("playerSelection"));
		Assert.False(Shown("playBtn") || Shown("privacyPolicyButton"));
		Run("send menus playerSelectionBack");
		Assert.False(Shown("playerSelection"));
		Assert.True(Shown("playBtn") && Shown("privacyPolicyButton"));
	}

	[Fact]
	public void CharactersAreBoughtWithCashAndSelected()
	{
		Run("send menus OnplayBtn", "wait 0.02");
		Assert.True(Part("character1", "BuyBtn") && Part("character2", "Locked"));
		Assert.False(Part("character2", "BuyBtn"));
		PlayerPrefs.SetInt("cash", 1000);
		Run("wait 0.02", "send character2 BuyBtnPressed", "wait 0.02");
		// Buying character2 with 1000 leaves 200 coins, so it costs 800.
		Assert.Equal(200, gameData.GetCoins());
		Assert.True(Part("character2", "Select"));
		Assert.False(Part("character2", "BuyBtn"));

		Run("send character2 SelectPlayer");
		Assert.Equal(1, Constants.selectedCharacter);
		Assert.True(Shown("missionSelection"));
		Assert.False(Shown("playerSelection"));
	}

	[Fact]
	public void MissionsUpToTheSavedOneOpenTheirLevelPanels()
	{
		PlayerPrefs.SetInt("currentMission", 2);
		Run("send menus OnplayBtn", "wait 0.02", "send character1 BuyBtnPressed", "send character1 SelectPlayer", "wait 0.02");
		// With mission 2 saved, missionBtn2 is interactable but missionBtn3 is not, and sending to
		// a disabled button prints a refusal instead of running its handler.
		Assert.True(Interactable("missionBtn2"));
		Assert.False(Interactable("missionBtn3"));
		Assert.Contains("missionBtn3 is not interactable", Run("send missionBtn3 missionStart"));

		Run("send missionBtn2 missionStart", "send menus onMission2");
		Assert.Equal(2, Constants.selectedMission);
		Assert.True(Shown("mission2"));
		Run("send menus levelSelectionBack");
		Assert.False(Shown("mission2"));
		Run("send menus missionSelectionBack");
		Assert.True(Shown("playerSelection"));
		Assert.False(Shown("missionSelection"));
	}

	[Fact]
	public void OnlyUnlockedLevelsStartAndGoThroughTheLoadingScene()
	{
		Assert.True(Interactable("level1"));
		Assert.False(Interactable("level2"));
		Run("send menus OnplayBtn", "wait 0.02", "send character1 SelectPlayer", "send menus onMission1", "send level1 StartGame", "wait 0.02");
		// StartGame first loads scene 1, the loading scene, which moves on to gameplay scene 2
		// after a further wait.
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Run("wait 0.04");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("Level 1: destroy the enemy robots and reach the finish", Text("instructions"));
	}

	[Fact]
	public void ExitAsksAndYesQuits()
	{
		Assert.Contains("ad: interstitial 0", Run("send menus OnExitPressed"));
		Assert.True(Shown("ExitDialogue"));
		Run("send menus OnExitNo");
		Assert.False(Shown("ExitDialogue"));
		Assert.Contains("application quit", Run("send menus OnExitPressed", "send menus OnExitYes"));
		Assert.True(World.quit);
	}

	[Fact]
	public void StoreLinksOpenThePackageAndDeveloperPages()
	{
		// The rate link opens the game's own store page, and more_apps opens the developer page.
		Assert.Contains("open URL https://play.google.com/store/apps/details?id=com.example.robotgame", Run("send menus OnRateUsPressed"));
		Assert.Contains("open URL https://play.google.com/store/apps/developer?id=", Run("send menus more_apps"));
	}

	[Fact]
	public void TheMenuMusicOutlivesSceneLoadsAndNoSecondOneStays()
	{
		GameObject music = Obj("bgMusic");
		StartLevel(1);
		Assert.True(music != null);
		// Loading the level keeps the same music object, and returning to the menu still leaves
		// only that original bgMusic.
		Assert.Single(World.Objects, g => g.name == "bgMusic");
		Run("send hud onMenuPressed", "wait 0.04");
		Assert.Same(music, Assert.Single(World.Objects, g => g.name == "bgMusic"));
	}
}
