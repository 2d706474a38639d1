/*
 * Checks gameplay rules in a level scene that each test's constructor enters from the menu. The
 * rules covered are enemy kills and level completion, unlocking of levels and missions, the
 * finish-point parking bar, and the rifle's ammunition. Play reloads the scene under a chosen
 * level number and then presses Done, so a test can switch levels without going back to the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : Session
{
	public RulesTests() { StartLevel(1); }

	static int Count(string name) { return World.Objects.Count(g => g.name == name); }

	void Play(int level)
	{
		Constants.selectedLevel = level;
		// The 0.1 second wait gives the reload time to finish before Done is sent.
		Run("send hud onRetryPressed", "wait 0.1", "send hud OnDonePressed");
	}

	[Fact]
	public void EnemyDeathsCountButOnlyTheLastKillOfAFightingLevelCompletesIt()
	{
		Play(2);
		Run("send Enemy(Clone) healthDeduct 15", "wait 3.1");
		// In level 2, after the 3.1 second wait one kill is counted and that enemy is gone, but
		// the level stays open until the second enemy falls.
		Assert.Equal((1, 1), (Constants.enemiesKilled, Count("Enemy(Clone)")));
		Assert.False(Shown("levelComplete"));
		Run("send Enemy(Clone) healthDeduct 15", "wait 3.1");
		Assert.True(Shown("levelComplete"));

		Play(5);
		// Level 5 is an escape level, where killing both enemies counts them but does not complete
		// the level.
		Assert.True(Constants.isEscapeLevel);
		foreach (GameObject enemy in World.Objects.Where(g => g.name == "Enemy(Clone)")) World.SendMessage(enemy, "healthDeduct", 15f);
		Run("wait 3.1");
		Assert.Equal((2, 0), (Constants.enemiesKilled, Count("Enemy(Clone)")));
		Assert.False(Shown("levelComplete"));
	}

	[Fact]
	public void TheNewestLevelUnlocksTheNextAndMissionsUnlockEveryFiveLevels()
	{
		// Each pair is a newest level and the mission that finishing it opens, so levels 5, 10 and
		// 15 open missions 2, 3 and 4.
		foreach (var (level, mission) in new[] { (5, 2), (10, 3), (15, 4) })
		{
			PlayerPrefs.SetInt("currentLevel", level);
			PlayerPrefs.SetInt("currentMission", mission - 1);
			Constants.selectedLevel = level;
			Constants.selectedMission = mission - 1;
			Run("send hud DisplayLevelComplete");
			Assert.Equal((level + 1, mission), (gameData.GetCurrentLevel(), gameData.GetCurrentMission()));
		}

		// Finishing an older level, here level 3, leaves the saved progress at level 16 and
		// mission 4.
		Constants.selectedLevel = 3;
		Constants.selectedMission = 1;
		Run("send hud DisplayLevelComplete");
		Assert.Equal((16, 4), (gameData.GetCurrentLevel(), gameData.GetCurrentMission()));
	}

	[Fact]
	public void TheParkingBarFillsOnEachFinishPointAndEmptiesWhenLeftEarly()
	{
		// One second on the finish point shows the bar, and leaving resets the fill and hides both
		// the bar and the throw button.
		Run("send hud OnDonePressed", "enter Player1 finish", "wait 1");
		Assert.True(Shown("ParkingBarBG"));
		Obj("ThrowBtn").SetActive(true);
		Run("exit Player1 finish");
		Assert.Equal(0f, Get<UnityEngine.UI.Image>("parkingBar").fillAmount);
		Assert.False(Shown("ParkingBarBG") || Shown("ThrowBtn"));

		Run("enter Player1 finish", "wait 2.02");
		// After the first full fill, the finish point moves to z 25 and the bar restarts empty.
		Assert.Equal("(0.00, 0.00, 25.00)", Obj("finish").transform.position.ToString());
		Assert.Equal(0f, Get<UnityEngine.UI.Image>("parkingBar").fillAmount);
		Run("wait 1");
		Assert.False(Shown("ParkingBarBG"));

		// The second full fill ends the level: the finish and game screen hide, the camera takes
		// over, and level complete appears two seconds later.
		Run("enter Player1 finish", "wait 2.02");
		Assert.False(Shown("finish") || Shown("gameScreen"));
		Assert.True(Get<Camera>("Camera").enabled);
		Run("wait 2");
		Assert.True(Shown("levelComplete"));
	}

	[Fact]
	public void TheRifleFiresItsTenShotsThenShowsItIsOutOfAmmo()
	{
		Run("enter Player1 rifle", "send Player1 GrabBtn", "wait 0.1");
		// The first ten shots each spawn a bullet, while the eleventh spawns none and shows the
		// out-of-ammo text for about two seconds.
		for (int shot = 0; shot < 10; shot++) Run("send Player1 bulletInstantiate");
		Assert.Equal(10, Count("bullet(Clone)"));
		Assert.False(Shown("outOfAmmoText"));
		Run("send Player1 bulletInstantiate");
		Assert.Equal(10, Count("bullet(Clone)"));
		Assert.True(Shown("outOfAmmoText"));
		Run("wait 2.02");
		Assert.False(Shown("outOfAmmoText"));
	}
}
