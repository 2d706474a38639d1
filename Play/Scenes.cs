// The scenes and level definitions in their plainest form, built by the host in place of the engine's scene
// files: the objects that the game's code finds, is handed or instantiates, named after the field that holds
// them or the name or tag that the code looks for, and wired as the game's inspector would wire them.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using Opsive.ThirdPersonController.UI;

public static class Scenes
{
	/// <summary>
	/// Count of level definitions and level buttons. Menu puts five level buttons on each of four
	/// mission panels, so panels[(n - 1) / 5] has room for 20 and no more.
	/// </summary>
	public const int Levels = 20;

	public static void Register()
	{
		// Each scene is registered by name with a builder that creates its objects; menuScene is
		// the one Host.Start loads first.
		World.AddScene("menuScene", Menu);
		World.AddScene("LoadingScene", () => Obj("loadingScene").AddComponent<loadingScene>());
		World.AddScene("ArmyRobotGamePlay", Gameplay);
		for (int n = 1; n <= Levels; n++)
		{
			// Takes a copy on each pass because the for variable n is a single variable for the
			// whole loop, so a builder that captured it would see 21 by the time it runs.
			int level = n;
			// Stored under the path that Resources.Load reads from World.resources, so level 7's
			// definition is looked up as "LevelDetails/lvl7".
			World.resources["LevelDetails/lvl" + n] = World.Prefab(() => Level(level));
		}
	}

	/// <summary>
	/// Parents the object before activating it and sets the tag at creation; active false leaves
	/// the object inactive, as the hidden screens and panels below are.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Text Label(string name, GameObject parent = null, string text = "")
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Bar(string name, GameObject parent, float fill)
	{
		Image bar = Obj(name, parent).AddComponent<Image>();
		bar.fillAmount = fill;
		return bar;
	}

	/// <summary>
	/// Disables the behaviour and hands back the same one, so it can wrap an AddComponent call
	/// inside one expression.
	/// </summary>
	static T Off<T>(T behaviour) where T : Behaviour
	{
		behaviour.enabled = false;
		return behaviour;
	}

	/// <summary>
	/// Starts non-interactable, so Host.Send refuses a click on a mission or level button until the
	/// game's code makes it interactable. playBtn is a plain Button and takes clicks at once.
	/// </summary>
	static Button Btn(string name, GameObject parent)
	{
		Button button = Obj(name, parent).AddComponent<Button>();
		button.interactable = false;
		return button;
	}

	static void Menu()
	{
		var m = Obj("menus").AddComponent<menus>();
		m.PackageName = "com.example.robotgame";
		m.btnClicked = Obj("btnClicked").AddComponent<AudioSource>();
		m.playBtn = Obj("playBtn").AddComponent<Button>();
		m.privacyPolicyButton = Obj("privacyPolicyButton");
		m.Wallet = Label("Wallet");
		m.playerSelection = Obj("playerSelection", active: false);
		m.playerSelectionWallet = Label("playerSelectionWallet", m.playerSelection);
		for (int i = 0; i < 2; i++)
		{
			var character = Obj("character" + (i + 1), m.playerSelection).AddComponent<PlayerIndex>();
			character.playerIndex = i;
			// Prices are 0 and 800, which PriceText shows as "$0" and "$800".
			character.price = 800 * i;
			character.BuyBtn = Obj("BuyBtn", character.gameObject);
			character.Locked = Obj("Locked", character.gameObject);
			character.Select = Obj("Select", character.gameObject);
			character.PriceText = Label("PriceText", character.gameObject, "$" + character.price).gameObject;
		}
		m.missionSelection = Obj("missionSelection", active: false);
		// Four mission buttons, numbered 1 to 4, all children of the hidden missionSelection.
		m.missionSelection.AddComponent<missionInitializer>().missions = Enumerable.Range(1, 4).Select(n =>
		{
			var mission = Btn("missionBtn" + n, m.missionSelection).gameObject.AddComponent<missionInfo>();
			mission.missionNum = n;
			return mission;
		}).ToArray();
		GameObject[] panels = Enumerable.Range(1, 4).Select(n => Obj("mission" + n, active: false)).ToArray();
		m.mission1 = panels[0];
		m.mission2 = panels[1];
		m.mission3 = panels[2];
		m.mission4 = panels[3];
		Obj("levelInitializer").AddComponent<levelInitializer>().levels = Enumerable.Range(1, Levels).Select(n =>
		{
			// Five levels go on each panel: levels 1 to 5 on mission1, 6 to 10 on mission2, and
			// level 20, as (20 - 1) / 5 = 3, on mission4.
			var level = Btn("level" + n, panels[(n - 1) / 5]).gameObject.AddComponent<levelInfo>();
			level.levelNumb = n;
			return level;
		}).ToArray();
		m.ExitDialogue = Obj("ExitDialogue", active: false);
		// Both menuScene and ArmyRobotGamePlay build a bgMusic object with its own AudioSource.
		Music();
	}

	static void Music()
	{
		var music = Obj("bgMusic");
		music.AddComponent<AudioSource>();
		music.AddComponent<bgMusic>();
	}

	// Level n's definition: one to three enemies, one or two finish points, every fifth an escape level.
	static levelDetails Level(int n)
	{
		// Worked example for n = 7: timer 120, enemies 1 + 6 % 3 = 1, two finish points since 7 %
		// 2 = 1, player health 130, and not an escape level. For n = 5: timer 100, two enemies,
		// two finish points, health 120, and an escape level.
		var def = Obj("lvl" + n).AddComponent<levelDetails>();
		// Every marker becomes a child of the lvl object, placed at the given position.
		Transform Point(string name, float x, float y, float z) => At(Obj(name, def.gameObject), x, y, z).transform;
		def.player = Point("player", 0, 0, 0);
		def.timer = 50 + 10 * n;
		def.enemies = Enumerable.Range(0, 1 + (n - 1) % 3).Select(i =>
		{
			// Enemies stand at x 30, 35 and 40 on the line z 40.
			var enemy = Point("enemy" + i, 30 + 5 * i, 0, 40).gameObject.AddComponent<enemyData>();
			// Float division: n = 7 gives 13.5, not the 13 that n / 2 would give.
			enemy.followDistance = 10 + n / 2f;
			enemy.attackThreshold = 2;
			return enemy;
		}).ToArray();
		// Finish points stand at z 15 and, on odd levels only, also at z 25.
		def.FinishPoint = Enumerable.Range(0, 1 + n % 2).Select(i => Point("finish" + i, 0, 0, 15 + 10 * i).gameObject).ToArray();
		def.playerHealth = 100 + 5 * (n - 1);
		def.isEscapelevel = n % 5 == 0;
		def.mainString = "Level " + n + (def.isEscapelevel ? ": escape to the finish" : ": destroy the enemy robots and reach the finish");
		// The camera rises one unit per level, to y 11 at level 1 and y 30 at level 20. The bat
		// and rifle sit 4 units either side of x 0 and move further out in z each level.
		def.InitialCameraPos = Point("camera", 0, 10 + n, -15);
		def.BatPos = Point("bat", 4, 0, 4 + n);
		def.RiflePos = Point("rifle", -4, 0, 4 + n);
		return def;
	}

	/// <summary>
	/// Built with its AI and navigation agent disabled; chaseRange 10 and attackRange 3 are EnemyAI
	/// fields that enemyCopterAI inherits.
	/// </summary>
	static GameObject Copter(string name)
	{
		var copter = Obj(name);
		var ai = Off(copter.AddComponent<enemyCopterAI>());
		ai.chaseRange = 10;
		ai.attackRange = 3;
		Off(copter.AddComponent<NavMeshAgent>());
		copter.AddComponent<Animator>();
		copter.AddComponent<heliRandomPatrol>();
		return copter;
	}

	static void Gameplay()
	{
		// Prefabs come from builders handed to World.Prefab. The lambdas capture locals such as
		// debris, so a prefab built here can refer to one built earlier.
		GameObject bullet = World.Prefab(() =>
		{
			var b = Obj("bullet");
			b.AddComponent<BulletScript>();
			b.AddComponent<Rigidbody>();
			b.AddComponent<Bullet>();
			return b;
		});
		GameObject debris = World.Prefab(() => Obj("debris").AddComponent<Rigidbody>().gameObject);
		GameObject pickUpEffect = World.Prefab(() =>
		{
			var effect = Obj("pickUpEffect").AddComponent<ExplosionObject>();
			effect.Prefab = debris;
			effect.Num = 4;
			effect.Scale = 2;
			effect.Force = new Vector3(100, 200, 100);
			effect.gameObject.AddComponent<DeadTime>();
			return effect.gameObject;
		});
		// Three sparkle prefabs, each with one clip named spark1, spark2 or spark3 and a
		// one-second DeadTime. The three attack parts below share this array.
		GameObject[] sparkles = Enumerable.Range(1, 3).Select(n => World.Prefab(() =>
		{
			var sparkle = Obj("sparkle" + n);
			sparkle.AddComponent<Explosion>().Sounds = new[] { new AudioClip { name = "spark" + n } };
			sparkle.AddComponent<DeadTime>().LifeTime = 1;
			return sparkle;
		})).ToArray();
		GameObject enemy = World.Prefab(() =>
		{
			// The enemy carries the EnemyRobot tag and an EnemyAI that starts disabled, and its
			// Animator begins in Movement.
			var e = Obj("Enemy", tag: "EnemyRobot");
			Off(e.AddComponent<EnemyAI>());
			e.AddComponent<NavMeshAgent>();
			e.AddComponent<healthController>();
			e.AddComponent<Animator>().state = "Movement";
			e.AddComponent<RandomWaypoints>();
			e.AddComponent<CapsuleCollider>();
			return e;
		});
		GameObject copterPrefab = World.Prefab(() => Copter("EnemyCopter"));

		// Cameras, the main one and its zoom behind and above the hero looking 15 degrees down, and what the
		// crosshair ray meets straight ahead.
		var missionCamera = Obj("MissionDetailsCamera");
		missionCamera.AddComponent<Camera>();
		Off(missionCamera.AddComponent<SmoothFollow>());
		Camera mainCamera = Off(At(Obj("MainCamera", tag: "MainCamera"), 0, 6, -6).AddComponent<Camera>());
		Camera flyingCam = Off(Obj("FlyingCam").AddComponent<Camera>());
		Camera zoomCam = Off(At(Obj("zoomCam"), 0, 6, -6).AddComponent<Camera>());
		// One chained assignment gives both cameras, which stand at the same point, the same
		// 15-degree pitch about x. Their forward is (0, -sin 15, cos 15), about (0, -0.26, 0.97).
		mainCamera.transform.rotation = zoomCam.transform.rotation = Quaternion.Euler(15, 0, 0);
		// Going 20 units along that forward from (0, 6, -6) lands near (0, 0.82, 13.32).
		Vector3 target = mainCamera.transform.position + mainCamera.transform.forward * 20;
		// The building sits exactly on the ray for two reasons. Physics.Raycast counts only a 0.5
		// sphere about each enabled collider's object, and Camera.ScreenPointToRay casts along
		// forward from the camera whatever the screen point.
		At(Obj("building", tag: "building"), target.x, target.y, target.z).AddComponent<BoxCollider>();
		var fader = Obj("ImageFader");
		Off(fader.AddComponent<ImageFader>());
		Off(fader.AddComponent<Image>());

		// The HUD.
		var hud = Obj("hud").AddComponent<hudscript>();
		// Screens other than missionDetails start inactive. The three result labels live under
		// levelComplete and are shown only with it.
		hud.missionDetails = Obj("missionDetails");
		hud.gameScreen = Obj("gameScreen", active: false);
		hud.pauseScreen = Obj("pauseScreen", active: false);
		hud.rateScreen = Obj("rateScreen", active: false);
		hud.levelFailed = Obj("levelFailed", active: false);
		hud.timesUp = Obj("timesUp", active: false);
		hud.levelComplete = Obj("levelComplete", active: false);
		hud.ScoreText = Label("ScoreText", hud.levelComplete);
		hud.CashWallet = Label("CashWallet", hud.levelComplete);
		hud.completeReward = Label("completeReward", hud.levelComplete);
		hud.hudtext = Label("hudtext", hud.gameScreen);
		hud.timeBar = Bar("timeBar", hud.gameScreen, 1);
		hud.healthBar = Bar("healthBar", hud.gameScreen, 1);
		hud.ParkingBarBG = Obj("ParkingBarBG", active: false);
		// The parking bar starts empty under an inactive background, while the time and health
		// bars start full.
		hud.parkingBar = Bar("parkingBar", hud.ParkingBarBG, 0);
		hud.miniMap = Obj("miniMap", active: false);
		hud.lookText = Obj("lookText");
		hud.moveText = Obj("moveText");
		hud.pizzaPickText = Obj("pizzaPickText", active: false);
		hud.moveToNextPointText = Obj("moveToNextPointText", active: false);
		hud.ThrowBtn = Obj("ThrowBtn", active: false);
		hud.robotControls = Obj("robotControls");
		hud.bikeControls = Obj("bikeControls", active: false);
		hud.carControls = Obj("carControls", active: false);
		hud.heliControls = Obj("heliControls", active: false);
		hud.btnClicked = Obj("btnClicked").AddComponent<AudioSource>();
		hud.completeSound = Obj("completeSound").AddComponent<AudioSource>();
		hud.failedSound = Obj("failedSound").AddComponent<AudioSource>();
		hud.levelReward = 100;
		hud.zoomCam = zoomCam.gameObject;
		hud.mainCamera = mainCamera;
		// crossHair and crosshair are two fields that hold the same object.
		hud.crossHair = hud.crosshair = Obj("CrossHair");
		// One bullet point at (0, 1.5, 1) is shared by the HUD, the third-person controller and
		// the turret.
		Transform bulletPoint = At(Obj("bulletPoint"), 0, 1.5f, 1).transform;
		hud.bulletSpawnPoints = new[] { bulletPoint };
		hud.bulletPrefab = bullet;
		var joystick = Obj("Joystick").AddComponent<EasyJoystick>().gameObject;
		hud.GamePlayObjects = new[] { joystick };
		var lookAround = Obj("lookAroundTouchPad");
		Obj("CameraZoomIn").AddComponent<CameraZoomIn>().touchToLookAround = lookAround;
		// These objects are built once and shared by both heroes through the Hero closure; the
		// optional buttons start inactive.
		var thirdPersonControls = Obj("thirdPersonControls");
		var flyingControls = Obj("flyingControls", active: false);
		var actionButtons = Obj("ActionButtons");
		var punchBtn = Obj("PunchBtn");
		var kickBtn = Obj("KickBtn");
		var batHitBtn = Obj("BatHitBtn", active: false);
		var shootBtn = Obj("ShootBtn");
		var zoomBtn = Obj("zoomBtn", active: false);
		var weaponSwitchBtn = Obj("weaponSwitchBtn", active: false);
		var dropRifleButton = Obj("dropRifleButton", active: false);
		var outOfAmmoText = Obj("outOfAmmoText", active: false);

		// The hero's attack colliders that animation events switch, each a weapon, the people of the level, and its
		// waypoints.
		var arm = Obj("PlayerArm2", tag: "PlayerArm2");
		// Each attack part gets a disabled BoxCollider and three AudioSources for its collision
		// sounds; the arm is also each hero's armCollider.
		foreach (var part in new[] { arm, Obj("PlayerLeg2", tag: "PlayerLeg2"), Obj("batCol", tag: "batCol") })
		{
			Off(part.AddComponent<BoxCollider>());
			var weapon = part.AddComponent<playerWeapon>();
			weapon.collisionSounds = new[] { part.AddComponent<AudioSource>(), part.AddComponent<AudioSource>(), part.AddComponent<AudioSource>() };
			weapon.sparkle1 = sparkles;
		}
		var pizzaBoy = At(Obj("PizzaBoy", tag: "PizzaBoy"), 0, 0, 30);
		pizzaBoy.AddComponent<Animator>();
		var boyInArms = Obj("boyInArms", tag: "boyInArms");
		foreach (string lod in new[] { "CH_Civilian_Male_03_LOD0", "CH_Civilian_Male_03_LOD1" }) Off(Obj(lod, boyInArms).AddComponent<SkinnedMeshRenderer>());
		var waypoints = Obj("Waypoints");
		// Four waypoints mark the corners of a 20-by-20 square from (30, 0, 30) to (50, 0, 50), as
		// children of Waypoints.
		foreach (var (x, z) in new[] { (30, 30), (50, 30), (30, 50), (50, 50) }) At(Obj("waypoint", waypoints), x, 0, z);

		// The third-person controller and the turret gun each on an object of their own, so that a message
		// such as bulletInstantiate reaches one component.
		var controller = At(Obj("ThirdPersonController"), -20, 0, -20);
		controller.AddComponent<CharacterController>();
		controller.AddComponent<Animator>().state = "Movement";
		var thirdPerson = controller.AddComponent<ThidPersonExampleController>();
		thirdPerson.speed = 5;
		thirdPerson.robotBullet = bullet;
		thirdPerson.bulletPoint = bulletPoint;
		thirdPerson.crossHair = hud.crossHair;
		thirdPerson.mainCamera = mainCamera;
		var turret = Obj("instantiateBullet").AddComponent<instantiateBullet>();
		turret.robotBullet = bullet;
		turret.bulletPoint = bulletPoint;
		turret.crossHair = hud.crossHair;
		turret.mainCamera = mainCamera;

		// Builds one inactive, Player-tagged hero. Each call makes its own bat, rifle, spawn
		// points and camera, while cameras, controls, buttons and prefabs are shared by both
		// heroes.
		GameObject Hero(string name)
		{
			var p = Obj(name, active: false, tag: "Player");
			p.AddComponent<Animator>().state = "Movement";
			p.AddComponent<Rigidbody>();
			p.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
			p.AddComponent<CharacterController>();
			p.AddComponent<healthController>().isPlayer = true;
			var fly = p.AddComponent<FlyingControl>();
			p.AddComponent<ThirdPersonCharacter>();
			fly.maxHieght = 5;
			fly.flyingCam = flyingCam;
			fly.thirdPersonCam = mainCamera;
			fly.flyinControls = flyingControls;
			fly.thirdPersonControls = thirdPersonControls;
			fly.ActionButtons = actionButtons;
			fly.baseballBat = Obj("playerBat", p, false);
			fly.rifle = Obj("playerRifle", p, false);
			Off(fly.rifle.AddComponent<BoxCollider>());
			fly.batPickUpEffect = pickUpEffect;
			fly.armCollider = arm;
			fly.robotBullet = bullet;
			fly.PunchBtn = punchBtn;
			fly.KickBtn = kickBtn;
			fly.BatHitBtn = batHitBtn;
			fly.ShootBtn = shootBtn;
			fly.zoomBtn = zoomBtn;
			fly.crossHair = hud.crossHair;
			fly.weaponSwitchBtn = weaponSwitchBtn;
			fly.dropRifleButton = dropRifleButton;
			fly.bulletPoint = At(Obj("rifleBulletPoint", p), 0, 1.5f, 0.5f).transform;
			fly.ZoomedCam = zoomCam;
			fly.outOfAmmoText = outOfAmmoText;
			fly.rifleAmmo = 10;
			var robot = p.AddComponent<RobotPlay>();
			robot.joyStick = joystick;
			// Two spawn points, 0.5 either side of centre, 1.5 up and 1 ahead.
			robot.bulletSpawnPoints = new[] { At(Obj("bulletSpawn1", p), -0.5f, 1.5f, 1).transform, At(Obj("bulletSpawn2", p), 0.5f, 1.5f, 1).transform };
			robot.bulletPrefab = bullet;
			robot.FireSpeed = 1000;
			robot.mainCamera = mainCamera;
			var check = p.AddComponent<CheckpointReachedCheck>();
			check.thirdPersonControls = controller;
			check.pizzaBoy = pizzaBoy;
			var camera = Obj("Camera", p);
			Off(camera.AddComponent<Camera>());
			// Off returns the SmoothFollow itself, so its target can be set in the same line; it
			// follows this hero.
			Off(camera.AddComponent<SmoothFollow>()).target = p.transform;
			return p;
		}

		var spawner = Obj("levelSpawner").AddComponent<levelSpawner>();
		// Player1 first, then Player2, both built inactive.
		spawner.Player = new[] { Hero("Player1"), Hero("Player2") };
		spawner.Enemy = enemy;
		spawner.EnemyCopter = copterPrefab;
		spawner.instructions = Label("instructions", hud.missionDetails);
		spawner.missionDetailCam = missionCamera;
		// The finish, the bat and the rifle each carry their tag and a BoxCollider.
		spawner.finish = Obj("finish", tag: "Finish").transform;
		spawner.finish.gameObject.AddComponent<BoxCollider>();
		var bat = Obj("bat", tag: "bat");
		bat.AddComponent<BoxCollider>();
		spawner.BatObj = bat;
		spawner.RifleObj = Obj("rifle", tag: "rifle");
		spawner.RifleObj.AddComponent<BoxCollider>();

		// The fire, the enemy car, the teleport, an enemy copter and the menu music.
		At(Obj("fire", tag: "fire"), 8, 0, -4).AddComponent<BoxCollider>();
		var car = At(Obj("EnemyCar", tag: "EnemyCar"), 12, 0, 0);
		car.AddComponent<BoxCollider>();
		car.AddComponent<CarDestruction>();
		var teleport = At(Obj("Teleport"), -12, 0, 0);
		teleport.AddComponent<BoxCollider>();
		teleport.AddComponent<Teleport>().LevelName = "menuScene";
		// This copter is built into the scene directly, apart from the copterPrefab given to the
		// spawner, and it also starts with its AI disabled.
		At(Copter("enemyCopter"), -30, 10, 40);
		Music();
	}
}
