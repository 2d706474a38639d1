/*
 * Gameplay tests that drive level 1 through the host's command strings given to Run (wait, send,
 * enter, exit, key, axis). They then check what is shown, component and animator state, saved data
 * and the static counters in Constants. xUnit builds a new instance for each test, so the
 * constructor starts every test from the same freshly started level. Copies made by Instantiate
 * get "(Clone)" added to their name, which is why tests look up "Enemy(Clone)" and
 * "bullet(Clone)". Waits such as 2.9 against 3.1 fall on either side of a timed event to show when
 * it happens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using Xunit;

public class GameplayTests : Session
{
	public GameplayTests() { StartLevel(1); }

	/// <summary>
	/// World.Objects lists inactive objects too, so this finds hidden ones; a destroyed object has
	/// left that list, which lets Assert.Empty on it prove destruction.
	/// </summary>
	static GameObject[] Named(string name) { return World.Objects.Where(g => g.name == name).ToArray(); }
	static Animator Anim(string name) { return Get<Animator>(name); }

	[Fact]
	public void TheLevelIsBuiltFromItsDefinition()
	{
		Assert.True(Shown("Player1"));
		Assert.False(Shown("Player2"));
		EnemyAI enemy = Assert.Single(Named("Enemy(Clone)")).GetComponent<EnemyAI>();
		// The tuple compares both ranges at once. The attack range of 2 here is what the enemy
		// test relies on when it places the enemy 1.5 from the player.
		Assert.Equal((10.5f, 2f), (enemy.chaseRange, enemy.attackRange));
		Assert.InRange(Vector3.Distance(enemy.transform.position, new Vector3(30, 0, 40)), 0f, 0.5f);
		Assert.Equal("(0.00, 0.00, 15.00)", Obj("finish").transform.position.ToString());
		Assert.Equal("(4.00, 0.00, 5.00)", Obj("bat").transform.position.ToString());
		Assert.Equal("(-4.00, 0.00, 5.00)", Obj("rifle").transform.position.ToString());
		Assert.Equal(100f, Get<healthController>("Player1").power);
		Assert.Equal(60f, Get<hudscript>("hud").totalTime);
		// These counters are static, so this also shows that starting the level resets them: none
		// killed, one to kill, not complete.
		Assert.Equal((0, 1, false), (Constants.enemiesKilled, Constants.totalEnemies, Constants.levelComplete));
	}

	[Fact]
	public void TheIntroShowsTheMissionThenStartsTheLevel()
	{
		Run("wait 5");
		Assert.False(Get<Camera>("MissionDetailsCamera").enabled);
		// One ImageFader object carries both a fader component and a UI Image; this checks the
		// fader, and the later check at the end of the test looks at the Image.
		Assert.True(Get<Camera>("MainCamera").enabled && Get<Opsive.ThirdPersonController.UI.ImageFader>("ImageFader").enabled);
		Assert.False(Shown("gameScreen") || Shown("missionDetails"));
		Run("wait 3.1");
		// About eight seconds after the start (5 + 3.1) the intro ends and the game screen and
		// enemies come on.
		Assert.True(Shown("gameScreen") && Shown("miniMap"));
		Assert.True(Get<EnemyAI>("Enemy(Clone)").enabled);
		Assert.False(Get<Opsive.ThirdPersonController.UI.ImageFader>("ImageFader").enabled);

		// OnDonePressed skips the intro: the next assertion finds the game screen and both enemy
		// AIs on at once after the retry.
		Run("send hud onRetryPressed", "wait 0.1", "send hud OnDonePressed");
		Assert.True(Shown("gameScreen") && Get<EnemyAI>("Enemy(Clone)").enabled && Get<enemyCopterAI>("enemyCopter").enabled);
		Run("wait 2.1");
		Assert.Equal(1, gameData.GetFirstTimeStatus());
		Run("wait 3");
		Assert.False(Get<UnityEngine.UI.Image>("ImageFader").enabled);
		Run("wait 5");
		// After OnDonePressed, waits of 2.1 + 3 + 5 = 10.1 s use ten whole seconds of the 60,
		// leaving 50.
		Assert.Equal(50f, Get<hudscript>("hud").remTime);
	}

	[Fact]
	public void WhenTheTimeRunsOutTheTimeUpScreenShows()
	{
		// The intro ends a little before 8.05 s, so after one more second one of the 60 seconds is
		// spent: 59/60.
		Run("wait 8.05", "wait 1");
		Assert.Equal(59f / 60f, Get<UnityEngine.UI.Image>("timeBar").fillAmount, 4);
		Run("wait 60");
		Assert.False(Shown("timesUp"));
		// Sixty more seconds do not yet end the clock, but 1.1 more do; the enemy AI is turned off
		// along with the game screen.
		Run("wait 1.1");
		Assert.True(Shown("timesUp"));
		Assert.False(Shown("gameScreen") || Get<EnemyAI>("Enemy(Clone)").enabled);

		// With soundStatus set to 0 before the retry, skipping the intro and waiting 62.1 s still
		// ends on the time-up screen.
		PlayerPrefs.SetInt("soundStatus", 0);
		Run("send hud onRetryPressed", "wait 0.1", "send hud OnDonePressed", "wait 62.1");
		Assert.True(Shown("timesUp"));
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt()
	{
		// 2.02 s of play take two seconds (58/60); the five paused seconds take none, and one
		// second after resuming takes the third (57/60).
		Run("send hud OnDonePressed", "wait 2.02", "send hud PauseGame", "wait 5");
		Assert.Equal(58f / 60f, Get<UnityEngine.UI.Image>("timeBar").fillAmount, 4);
		Assert.True(Shown("pauseScreen"));
		Assert.False(Shown("gameScreen"));
		Run("send hud ResumeGame", "wait 1");
		Assert.Equal(57f / 60f, Get<UnityEngine.UI.Image>("timeBar").fillAmount, 4);
		Assert.True(Shown("gameScreen"));
		Assert.False(Shown("pauseScreen"));
	}

	[Fact]
	public void MenuNextAndRetryLoadTheirScenes()
	{
		// Next moves to level 2; Retry then reloads that same level, so the instructions still
		// read level 2.
		Run("send hud onNextPressed", "wait 0.1");
		Assert.StartsWith("Level 2:", Text("instructions"));
		Run("send hud onRetryPressed", "wait 0.1");
		Assert.StartsWith("Level 2:", Text("instructions"));
		// The menu button pressed while paused loads build index 0, and the time scale is back at
		// 1, not left at the paused value.
		Run("send hud PauseGame", "send hud onMenuPressed", "wait 0.04");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EveryGunFiresBulletsThatKnowTheirShooter()
	{
		// Holding S fires nothing within 0.3 s, but by 0.5 s two bullets exist, both crediting
		// Player1 as the shooter.
		Run("key S", "wait 0.3");
		Assert.Empty(Named("bullet(Clone)"));
		Run("wait 0.2");
		Assert.Equal(new[] { "Player1", "Player1" }, Named("bullet(Clone)").Select(b => b.GetComponent<BulletScript>().fireSource.name));

		// Each entry is the object and method to send; the object's name, the first word, must
		// come back as the bullet's fireSource, with a speed of 100 mostly along +z.
		foreach (string gun in new[] { "hud DoFire", "instantiateBullet bulletInstantiate", "ThirdPersonController bulletInstantiate" })
		{
			Run("send " + gun);
			GameObject bullet = Named("bullet(Clone)").Last();
			Assert.Equal(gun.Split(' ')[0], bullet.GetComponent<BulletScript>().fireSource.name);
			Assert.Equal(100f, bullet.GetComponent<Rigidbody>().velocity.magnitude, 2);
			Assert.True(bullet.GetComponent<Rigidbody>().velocity.z > 99f);
		}
	}

	[Fact]
	public void BulletsKillAnEnemyAndTheLastKillCompletesTheLevel()
	{
		Run("wait 8.5");
		// Each round fires, lets the bullet fly 0.5 s, makes it hit the enemy, then waits 0.6 s;
		// three rounds leave the enemy dead.
		for (int shot = 0; shot < 3; shot++) Run("send Player1 FireAction", "wait 0.5", "send bullet(Clone) OnCollisionEnter Enemy(Clone)", "wait 0.6");
		Assert.True(Get<healthController>("Enemy(Clone)").isDead);
		Assert.False(Get<EnemyAI>("Enemy(Clone)").enabled);
		// The kill is counted only between two and three seconds after death, when the enemy
		// object is gone and the level completes as its only enemy is killed.
		Run("wait 2");
		Assert.Equal(0, Constants.enemiesKilled);
		Run("wait 1");
		Assert.Empty(Named("Enemy(Clone)"));
		Assert.Equal(1, Constants.enemiesKilled);
		Assert.True(Shown("levelComplete"));
	}

	[Fact]
	public void EnemyAttacksKillThePlayerAndTheLevelFails()
	{
		Run("send hud OnDonePressed");
		// With power 10 and the enemy 1.5 from the player, inside its attack range of 2, one
		// attack is enough within 1.1 s.
		Get<healthController>("Player1").power = 10;
		Obj("Enemy(Clone)").transform.position = new Vector3(0, 0, 1.5f);
		Run("wait 1.1");
		Assert.True(Get<healthController>("Player1").isDead);
		Assert.False(Shown("gameScreen"));
		Run("wait 3");
		Assert.True(Shown("levelFailed"));
		Assert.False(Get<EnemyAI>("Enemy(Clone)").enabled);
		Assert.True(Shown("Player1"));
		Assert.Equal(0, Constants.enemiesKilled);
		float timeLeft = Get<UnityEngine.UI.Image>("timeBar").fillAmount;
		// After the failure the time bar stays frozen for 70 s and no time-up screen comes.
		Run("wait 70");
		Assert.Equal(timeLeft, Get<UnityEngine.UI.Image>("timeBar").fillAmount);
		Assert.False(Shown("timesUp"));
		// A deduction of 15 kills the enemy (it starts at 15 power, see the melee test): the kill
		// is counted, but with the player dead the level is not completed and no coins are paid.
		Run("send Enemy(Clone) healthDeduct 15", "wait 3.1");
		Assert.Equal(1, Constants.enemiesKilled);
		Assert.False(Shown("levelComplete"));
		Assert.Equal(0, gameData.GetCoins());
	}

	[Fact]
	public void EnemiesPatrolChaseAndAttack()
	{
		Run("send hud OnDonePressed", "wait 1");
		GameObject enemy = Obj("Enemy(Clone)");
		string[] waypoints = Named("waypoint").Select(w => w.transform.position.ToString()).ToArray();
		// Both enemies are heading for one of the waypoints while they patrol.
		Assert.Contains(enemy.GetComponent<NavMeshAgent>().destination.ToString(), waypoints);
		Assert.Contains(Get<NavMeshAgent>("enemyCopter").destination.ToString(), waypoints);
		Assert.True(Get<NavMeshAgent>("enemyCopter").enabled);

		// At z = 8 the enemy is inside the chase range of 10.5 but outside the attack range of 2,
		// so it turns alert and heads for the player at the origin; no attack has fired yet.
		enemy.transform.position = new Vector3(0, 0, 8);
		Run("wait 0.5");
		Assert.True(enemy.GetComponent<EnemyAI>().isAlert);
		Assert.Equal("(0.00, 0.00, 0.00)", enemy.GetComponent<NavMeshAgent>().destination.ToString());
		Assert.Equal(0, Anim("Enemy(Clone)").triggers.GetValueOrDefault("attack"));
		Run("wait 2");
		Assert.True(Anim("Enemy(Clone)").triggers["attack"] > 0);
		Assert.True(Get<healthController>("Player1").power < 100);
	}

	[Fact]
	public void MeleeButtonsAnimateAndTheAttackCollidersHurtEnemies()
	{
		Run("send hud PunchBtnPressed", "send hud KickBtnPressed", "send hud BatbtnPressed");
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "punch", "kick", "throw" }.Select(t => Anim("Player1").triggers[t]));
		Run("send Player1 punchColliderEnable", "send Player1 KickColliderEnable", "send Player1 batColliderEnabledAnimationEvent");
		Assert.True(Get<BoxCollider>("PlayerArm2").enabled && Get<BoxCollider>("PlayerLeg2").enabled && Get<BoxCollider>("batCol").enabled);
		Run("send Player1 DisableBothColliders");
		Assert.False(Get<BoxCollider>("PlayerArm2").enabled || Get<BoxCollider>("PlayerLeg2").enabled || Get<BoxCollider>("batCol").enabled);

		Run("wait 0.1");
		// A name that matches no active object fails in the world's argument conversion, and Run
		// returns that error text.
		Assert.Equal("no active object named Nosuch", Run("send Player1 OnCollisionEnter Nosuch").Trim());
		// The arm's collider was switched off by DisableBothColliders, so this hit is refused.
		Assert.Equal("PlayerArm2 has no enabled collider", Run("send PlayerArm2 OnCollisionEnter Enemy(Clone)").Trim());
		float power = 15f;
		foreach (var (part, enable) in new[] { ("PlayerArm2", "punchColliderEnable"), ("PlayerLeg2", "KickColliderEnable"), ("batCol", "batColliderEnabledAnimationEvent") })
		{
			Run("send Player1 " + enable, "send " + part + " OnCollisionEnter Enemy(Clone)");
			// The enemy starts at 15; the expected value is worked out before the comparison, so
			// the three hits expect 10, 5 and 0.
			Assert.Equal(power -= 5f, Get<healthController>("Enemy(Clone)").power);
			Assert.Single(Obj(part).GetComponents<AudioSource>(), s => s.isPlaying);
			Assert.Single(World.Objects, g => g.name.StartsWith("sparkle"));
			// Waiting 1.1 s lets the previous sound and sparkle end, so the next round's Single
			// checks see only their own.
			Run("wait 1.1");
		}
	}

	[Fact]
	public void WeaponsArePickedUpAndTheRifleDropped()
	{
		// Standing in the bat's trigger shows the switch button after one frame, and leaving hides
		// it again.
		Run("enter Player1 bat", "wait 0.02");
		Assert.True(Shown("weaponSwitchBtn"));
		Run("exit Player1 bat");
		Assert.False(Shown("weaponSwitchBtn"));
		Run("enter Player1 bat", "send Player1 GrabBtn", "wait 0.1");
		Assert.True(Shown("playerBat") && Shown("BatHitBtn") && Shown("pickUpEffect(Clone)"));
		Assert.False(Shown("PunchBtn") || Shown("ShootBtn") || Shown("CrossHair"));
		// The grabbed bat's scene object is removed once it is held.
		Assert.Empty(Named("bat"));

		Run("enter Player1 rifle", "send Player1 GrabBtn", "wait 0.1");
		Assert.True(Shown("playerRifle") && Shown("dropRifleButton") && Shown("zoomBtn") && Shown("ShootBtn") && Shown("CrossHair"));
		Assert.False(Shown("playerBat") || Shown("KickBtn"));
		// Dropping the rifle brings back punch and kick, unparents the rifle and gives it a mass
		// of 2, and the punch collider works again.
		Run("send hud GunDrop");
		Assert.True(Shown("PunchBtn") && Shown("KickBtn"));
		Assert.False(Shown("dropRifleButton") || Shown("zoomBtn"));
		Assert.Null(Obj("playerRifle").transform.parent);
		Assert.Equal(2f, Get<Rigidbody>("playerRifle").mass);
		Run("send Player1 punchColliderEnable");
		Assert.True(Get<BoxCollider>("PlayerArm2").enabled);
	}

	[Fact]
	public void TheHeroFliesUpToItsCeilingAndFallsWhenItStops()
	{
		// After 2 s of flight the hero is at height 2. One second of forward input moves it 10
		// along z. Four more seconds bring it near a ceiling of 5, which it does not pass by more
		// than 0.03.
		Run("send Player1 FlyBtn true", "wait 2");
		Assert.True(Shown("flyingControls"));
		Assert.False(Shown("thirdPersonControls") || Shown("ActionButtons"));
		Assert.Equal(2f, Obj("Player1").transform.position.y, 3);
		Run("axis Vertical 1", "wait 1", "axis Vertical 0");
		Assert.Equal(10f, Obj("Player1").transform.position.z, 2);
		Run("wait 4");
		Assert.InRange(Obj("Player1").transform.position.y, 5f, 5.03f);
		// Stopping flight drops it back to the ground within 1.5 s and restores the walking
		// controls.
		Run("send Player1 FlyBtn false", "wait 1.5");
		Assert.Equal(0f, Obj("Player1").transform.position.y);
		Assert.True(Shown("thirdPersonControls") && Shown("ActionButtons"));
		Assert.False(Shown("flyingControls"));

		Run("send Player1 FlyBtn true", "wait 0.1");
		Assert.True(Obj("Player1").transform.position.y > 0.05f);
		// An enemy car placed on the flying hero takes away its ability to fly within two frames.
		Obj("EnemyCar").transform.position = Obj("Player1").transform.position;
		Run("wait 0.04");
		Assert.False(Get<FlyingControl>("Player1").canFly);
	}

	[Fact]
	public void FireBurnsFiveHealthAtOnceAndEverySecond()
	{
		// Entering the fire costs 5 at once; no more is lost by 0.92 s, and the next 5 are gone by
		// 1.12 s.
		Run("enter Player1 fire", "wait 0.02");
		Assert.Equal(95f, Get<healthController>("Player1").power);
		Run("wait 0.9");
		Assert.Equal(95f, Get<healthController>("Player1").power);
		Run("wait 0.2");
		Assert.Equal(90f, Get<healthController>("Player1").power);
	}

	[Fact]
	public void OnTheFinishWithEveryEnemyKilledTheLevelCompletes()
	{
		Run("send hud OnDonePressed");
		// Marking every enemy killed lets the finish trigger complete the level.
		Constants.enemiesKilled = Constants.totalEnemies;
		Run("enter Player1 finish", "wait 0.02");
		Assert.False(Shown("ThirdPersonController") || Shown("finish"));
		Assert.True(Get<SmoothFollow>("Camera").enabled && Get<Camera>("Camera").enabled);
		// The complete screen appears between 1.92 s and 2.02 s after the finish is reached.
		Run("wait 1.9");
		Assert.False(Shown("levelComplete"));
		Run("wait 0.1");
		Assert.True(Shown("levelComplete"));
	}

	[Fact]
	public void ACompletedLevelPaysAndUnlocksTheNext()
	{
		// Level 1 pays 1000. Completing levels 2 to 10 as well unlocks level 11 and mission button
		// 3, but not level 12 or mission button 4.
		Run("send hud DisplayLevelComplete");
		Assert.Equal(1000, gameData.GetCoins());
		Assert.Equal("Total Cash: $1000", Text("CashWallet"));
		for (int level = 2; level <= 10; level++) Run("send hud onNextPressed", "wait 0.1", "send hud DisplayLevelComplete");
		Run("send hud onMenuPressed", "wait 0.04", "send menus OnplayBtn", "wait 0.02", "send character1 SelectPlayer", "wait 0.02");
		Assert.True(Interactable("level11") && Interactable("missionBtn3"));
		Assert.False(Interactable("level12") || Interactable("missionBtn4"));
	}

	[Fact]
	public void RammingDestroysTheEnemyCarOnce()
	{
		// A controller hit marks the car destroyed; a later collision does not destroy it again,
		// and within a second the car object is gone.
		Run("send Player1 OnControllerColliderHit EnemyCar");
		Assert.True(Get<CarDestruction>("EnemyCar").isDestroyed);
		Run("send Player1 OnCollisionEnter EnemyCar", "wait 1");
		Assert.Empty(Named("EnemyCar"));
	}

	[Fact]
	public void TheThirdPersonControllerTurnsToTheInputAndWalks()
	{
		// One frame of sideways input turns the controller to face +x and starts the walk trigger
		// once.
		Run("axis Horizontal 1", "wait 0.02");
		Assert.Equal("(1.00, 0.00, 0.00)", Obj("ThirdPersonController").transform.forward.ToString());
		Assert.Equal(1, Anim("ThirdPersonController").triggers["walk"]);
		Assert.Equal("(-19.98, 0.00, -20.00)", Obj("ThirdPersonController").transform.position.ToString());
		int idle = Anim("ThirdPersonController").triggers["idle"];
		Run("axis Horizontal 0", "axis Vertical -1", "wait 0.02");
		Assert.Equal("(0.00, 0.00, -1.00)", Obj("ThirdPersonController").transform.forward.ToString());
		Run("axis Horizontal 1", "wait 0.02");
		Vector3 both = Obj("ThirdPersonController").transform.forward;
		Assert.True(both.x > 0.1f && both.z < -0.1f);
		// Releasing both axes fires the idle trigger exactly once more.
		Run("axis Horizontal 0", "axis Vertical 0", "wait 0.02");
		Assert.Equal(idle + 1, Anim("ThirdPersonController").triggers["idle"]);
	}

	[Fact]
	public void HudControlsAndAnimationEvents()
	{
		Run("send hud HideUI");
		Assert.False(Shown("Joystick") || Shown("robotControls"));
		// These are static fields set directly, so ShowUI picks the car controls instead of the
		// robot ones.
		RobotTransformation.isTransformed = true;
		RobotTransformation.transformationMode = "car";
		Run("send hud ShowUI");
		Assert.True(Shown("Joystick") && Shown("carControls"));
		Assert.False(Shown("robotControls"));

		Run("send hud onZoomPressed", "send hud OnThrowPressed", "send hud ShootBtnPressed true");
		Assert.True(Get<Camera>("zoomCam").enabled && Get<hudscript>("hud").ThrowBtnPressed);
		Assert.False(Shown("lookAroundTouchPad"));
		Assert.True(Anim("Player1").bools["isShooting"] && Anim("Player1").triggers["throw"] == 1);

		Get<hudscript>("hud").reward = 300;
		Run("send hud UpdateScore", "send hud UpdateCompleteScore");
		Assert.Equal(("300", "300", 300), (Text("hudtext"), Text("completeReward"), gameData.GetRewardCoin()));

		Run("send Player1 HostageReleaseAnimationEvent", "send Player1 BoyPickupAnimationEvent");
		Assert.True(Anim("PizzaBoy").bools["isIdle"]);
		Assert.False(Shown("PizzaBoy"));
		Assert.True(Get<SkinnedMeshRenderer>("CH_Civilian_Male_03_LOD0").enabled && Get<SkinnedMeshRenderer>("CH_Civilian_Male_03_LOD1").enabled);
	}

	[Fact]
	public void EffectsRunAndRemoveThemselves()
	{
		// A bullet fired while paused is checked after 0.5 s of play. It is gone 0.6 s later; a
		// destroyed object compares equal to null.
		Run("send hud PauseGame", "send hud DoFire", "wait 1");
		GameObject bullet = Assert.Single(Named("bullet(Clone)"));
		Run("send hud ResumeGame", "wait 0.5");
		Assert.Equal(1.4f, bullet.transform.position.z, 2);
		Run("wait 0.6");
		Assert.True(bullet == null);

		Run("enter Player1 bat", "send Player1 GrabBtn", "wait 0.02");
		// Grabbing the bat makes four debris pieces at scale 2, all destroyed within 2 s, while
		// the pickup effect lasts until some time before the 3 s mark.
		GameObject[] debris = Named("debris(Clone)");
		Assert.Equal(4, debris.Length);
		Assert.All(debris, d => Assert.Equal(2f, d.transform.localScale.x));
		Run("wait 2");
		Assert.All(debris, d => Assert.True(d == null));
		Assert.True(Obj("pickUpEffect(Clone)") != null);
		Run("wait 1");
		Assert.Empty(Named("pickUpEffect(Clone)"));
	}

	[Fact]
	public void TheTeleportLoadsItsSceneThreeSecondsLater()
	{
		// For 2.9 s the level's own scene (build index 2) stays active; by 3.1 s the menu at index
		// 0 has been loaded.
		Run("enter Player1 Teleport", "wait 2.9");
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		Run("wait 0.2");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}
}
