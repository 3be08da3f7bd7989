using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the two scenes that Unity's scene files held: the objects with the names the scripts compare,
/// their components, and every field the scripts read. Clips and sounds are blank, named after their roles.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// The order of these calls is the level index: MainMenu is 0, which Host loads first, and
		// GamePlay is 1.
		Engine.AddScene("MainMenu", BuildMenu);
		Engine.AddScene("GamePlay", BuildGame);
	}

	/// <summary>
	/// The parent is set after SetActive, and an object under an inactive parent is not active in
	/// hierarchy, so children of a hidden panel stay out of Host.Find until the panel shows.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.SetActive(active);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// For objects whose position a script or Enemy reads; Make leaves the position untouched.
	/// </summary>
	static GameObject Place(string name, Vector3 position)
	{
		GameObject go = Make(name);
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Each clip is filed under its own name, so a script that plays a clip by name finds it; the
	/// clips hold nothing.
	/// </summary>
	static void AddClips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names)
		{
			animation.AddClip(new AnimationClip(name), name);
		}
	}

	/// <summary>
	/// Both builders call this, so each scene gets its own BgMusic object with a looping source.
	/// </summary>
	static void BgMusic()
	{
		GameObject music = Make("BgMusic");
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip("BgMusic");
		source.loop = true;
		music.AddComponent<BgMusicSetting>().audioSource = source;
	}

	static void BuildMenu()
	{
		MainMenuController menu = Make("MainMenu").AddComponent<MainMenuController>();
		menu.playButton = Make("PlayButton");
		menu.moreGamesButton = Make("MoreGamesButton");
		menu.soundOnButton = Make("SoundOnButton");
		menu.soundOffButton = Make("SoundOffButton");
		menu.progressBar = Make("ProgressBar").AddComponent<UISlider>();
		BgMusic();
		Make("SoundSettings").AddComponent<SoundOnOffScript>();
		Make("AdButton").AddComponent<newadd>().zoneId = "rewardedVideo";
		InvDatabase database = Make("ItemDatabase").AddComponent<InvDatabase>();
		database.items.Add(new InvBaseItem { id = 0, name = "Rifle", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 });
		database.items.Add(new InvBaseItem { id = 1, name = "Vest", slot = InvBaseItem.Slot.Body, minItemLevel = 5, maxItemLevel = 15 });
		database.items.Add(new InvBaseItem { id = 2, name = "Boots", slot = InvBaseItem.Slot.Boots, minItemLevel = 3, maxItemLevel = 8 });
		GameObject hero = Make("Hero");
		InvEquipment equipment = hero.AddComponent<InvEquipment>();
		// Id 9 matches none of the three base items above, so InvDatabase.FindByID gives null for
		// it.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 9 };
		// The button gets the hero's equipment, so its random items land in the same slots that
		// Show reports.
		Make("EquipButton").AddComponent<EquipRandomItem>().equipment = equipment;
	}

	static void BuildGame()
	{
		GameObject controller = Make("GamePlayController", tag: "GamePlayController");
		controller.AddComponent<AudioSource>();
		GamePlayController game = controller.AddComponent<GamePlayController>();
		game.gateClosingSound = new AudioClip("GateClosing");
		game.pauseButton = Make("PauseButton");
		game.changeWeaponButton = Make("ChangeWeaponButton");
		game.shootButton = Make("ShootButton");
		game.zoomButton = Make("ZoomButton");
		game.player1Button = Make("Player1Button");
		game.player2Button = Make("Player2Button");
		game.player3Button = Make("Player3Button");
		game.player4Button = Make("Player4Button");
		// Three objects are named MainMenuButton and two ReplayButton, one under each panel; only
		// the one in the panel being shown is active, so Host picks that one.
		game.pausePanel = Make("PausePanel", active: false);
		game.resumeButton = Make("ResumeButton", game.pausePanel);
		game.replayButton = Make("ReplayButton", game.pausePanel);
		game.mainMenuButton = Make("MainMenuButton", game.pausePanel);
		game.gameOverPanel = Make("GameOverPanel", active: false);
		game.mainMenuFromLosePanel = Make("MainMenuButton", game.gameOverPanel);
		game.retryLevelButton = Make("ReplayButton", game.gameOverPanel);
		GameObject levelUpPanel = Make("LevelUpPanel", active: false);
		game.nextLevelButton = Make("NextLevelButton", levelUpPanel);
		game.mainMenuFromLevelUp = Make("MainMenuButton", levelUpPanel);
		// The controller does not get this panel; only the wave controller holds it, and the
		// number objects are made under it.
		GameObject missionCompletedPanel = Make("MissionCompletedPanel", active: false);
		game.player1DamageBar = Make("Player1DamageBar").AddComponent<UISlider>();
		game.player2DamageBar = Make("Player2DamageBar").AddComponent<UISlider>();
		game.player3DamageBar = Make("Player3DamageBar").AddComponent<UISlider>();
		game.player4DamageBar = Make("Player4DamageBar").AddComponent<UISlider>();
		game.TargetObjectDamageBar = Make("TargetDamageBar").AddComponent<UISlider>();
		// Index 4 is the target's blink; 0 to 3 follow the players.
		string[] blinks = { "Player1Blink", "Player2Blink", "Player3Blink", "Player4Blink", "TargetBlink" };
		game.blinkObject = new GameObject[blinks.Length];
		for (int i = 0; i < blinks.Length; i++)
		{
			game.blinkObject[i] = Make(blinks[i]);
			game.blinkObject[i].AddComponent<BlinkSprite>().thisSprite = Make(blinks[i] + "Sprite", game.blinkObject[i]);
		}
		// Starts hidden; its DisableGameObjectAfterTime gets a delay of 2 and the gate sound.
		game.openGateObject = Make("OpenGate", active: false);
		game.openGateObject.AddComponent<AudioSource>();
		DisableGameObjectAfterTime gate = game.openGateObject.AddComponent<DisableGameObjectAfterTime>();
		gate.timeToDisable = 2;
		gate.gateOpenSound = new AudioClip("GateOpen");
		game.ourAds = Make("OurAds");

		// Four defenders in a row facing the enemies (+z), the truck behind them.
		game.selectedPlayerSprites = new GameObject[4];
		game.playerPositions = new GameObject[4];
		GameObject[] players = new GameObject[4];
		GameObject[] looksAt = new GameObject[4];
		// Spots run along x at 10-unit steps: Player1 at x -15, Player4 at x 15. Each player
		// stands on its Position object, and its LooksAt object lies 30 units further along +z.
		for (int i = 0; i < 4; i++)
		{
			string player = "Player" + (i + 1);
			Vector3 spot = new Vector3(-15 + 10 * i, 1.6f, 0);
			game.selectedPlayerSprites[i] = Make(player + "Selected");
			game.playerPositions[i] = Place(player + "Position", spot);
			players[i] = Place(player, spot);
			looksAt[i] = Place(player + "LooksAt", spot + new Vector3(0, 0, 30));
		}
		// All three targets share the point (0, 1, -5); only the names of the objects and their
		// sprites differ.
		string[] targetNames = { "TargetTruck", "TargetBunker", "TargetTower" };
		GameObject[] targets = new GameObject[3];
		GameObject[] targetSprites = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			targets[i] = Place(targetNames[i], new Vector3(0, 1, -5));
			targetSprites[i] = Make(targetNames[i] + "Sprite");
		}

		// Host.Aim turns this object; the weapon manager and the weapons hang below it.
		GameObject playerControl = Make("PlayerControl");
		GameObject weaponHolder = Make("WeaponManager", playerControl, tag: "WeaponManager");
		weaponHolder.AddComponent<AudioSource>();
		WeaponManager weapons = weaponHolder.AddComponent<WeaponManager>();
		weapons.takeInAudio = new AudioClip("TakeIn");
		weapons.joystickWithOutZoom = Make("Joystick");
		// The zoom joystick starts hidden while the plain one shows.
		weapons.joystickWithZoom = Make("ZoomJoystick", active: false);
		weapons.allWeapons = new List<WeaponScript>();
		// The WeaponScript constructor gives each weapon a range of 200 and a fire rate of 0.25 s.
		// The lines below set the machine gun to 0.1 s and the launcher to 1 s, and make the
		// launcher send GetDamageByRocket instead of GetDamage.
		foreach (string name in new[] { "Rifle", "MachineGun", "RocketLauncher" })
		{
			weapons.allWeapons.Add(Make(name, weaponHolder).AddComponent<WeaponScript>());
		}
		weapons.allWeapons[1].fireRate = 0.1f;
		weapons.allWeapons[2].fireRate = 1;
		weapons.allWeapons[2].rocketLauncher = true;
		game.playerControlObject = playerControl;

		GameObject rocket = Make("Rocket");
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<LaunherStart>();
		// MakePrefab takes the rocket out of the scene before the waves are built, so it runs
		// nothing itself and serves only as the object each LaunchRocket is given.
		Engine.MakePrefab(rocket);

		WaveController waves = Make("WaveController").AddComponent<WaveController>();
		waves.totalSoildersLabel = Make("TotalSoldiersLabel").AddComponent<UILabel>();
		waves.killedSoilderLabel = Make("KilledSoldiersLabel").AddComponent<UILabel>();
		waves.waveMsgLabel = Make("WaveMsgLabel").AddComponent<UILabel>();
		waves.generatedWaveMsg = Make("GeneratedWaveMsgLabel").AddComponent<UILabel>();
		waves.waveClearMsg = Make("WaveClearMsg");
		waves.waveGenerateMsg = Make("WaveGenerateMsg");
		waves.levelUpPanel = levelUpPanel;
		waves.missionCompletedPanel = missionCompletedPanel;
		// Hidden, and under a hidden panel.
		waves.number1 = Make("Number1", missionCompletedPanel, false);
		waves.number2 = Make("Number2", missionCompletedPanel, false);
		waves.number3 = Make("Number3", missionCompletedPanel, false);
		waves.closeGateObject = Make("CloseGate");
		waves.OurAds = game.ourAds;
		waves.Players = players;
		waves.PlayerLooksAt = looksAt;
		waves.playerTargets = targets;
		waves.playerTargetsSprites = targetSprites;

		// Each enemy's target: 0 to 3 the defenders' spots, 4 the truck.
		GameObject[] aims = { game.playerPositions[0], game.playerPositions[1], game.playerPositions[2], game.playerPositions[3], targets[0] };
		// Only the first wave starts active; the other four are made inactive.
		waves.wave1 = Wave(rocket, true, "Marine_Troop_gun", aims[0], "Tank", aims[4]);
		waves.wave2 = Wave(rocket, false, "Marine_Troop_RocketGun", aims[1], "Marine_Troop_rifle", aims[2]);
		waves.wave3 = Wave(rocket, false, "Marine_Troop_rifle", aims[3], "Marine_Troop_gun", aims[4]);
		waves.wave4 = Wave(rocket, false, "Marine_Troop_RocketGun", aims[4], "Tank", aims[4]);
		waves.wave5 = Wave(rocket, false, "Marine_Troop_gun", aims[3], "Marine_Troop_rifle", aims[0]);

		// Stands 2 units behind the defenders' row; its two clips and the hidden gun light go with
		// the controller.
		GameObject helper = Place("HelpingSoldier", new Vector3(0, 1.6f, -2));
		helper.AddComponent<AudioSource>();
		AddClips(helper, "MR_Fire_squat", "MR_IDLE");
		HelpingSoilderController helperControl = helper.AddComponent<HelpingSoilderController>();
		helperControl.fireClip = new AudioClip("HelperFire");
		helperControl.lightOfGun = Make("LightOfGun", helper, false);

		// The sphere collider gives the health kit something to be hit by.
		GameObject healthKit = Place("HealthKit", new Vector3(25, 1, 10));
		healthKit.AddComponent<SphereCollider>();
		healthKit.AddComponent<RecieveHealth>();

		GameObject ambience = Make("Ambience");
		ambience.AddComponent<AudioSource>();
		soundss sounds = ambience.AddComponent<soundss>();
		for (int i = 1; i <= 23; i++)
		{
			// Fills zombieAttack1 to zombieAttack23 by reflection. GetField(string) finds only
			// public fields, and a name it cannot find gives null, so SetValue would throw.
			typeof(soundss).GetField("zombieAttack" + i).SetValue(sounds, new AudioClip("zombieAttack" + i));
		}
		BgMusic();
		Make("Background").AddComponent<scaleGUI>();
	}

	/// <summary>Two enemies, each starting 30 units beyond its attack point, 10 units in front of its target.</summary>
	static GameObject[] Wave(GameObject rocket, bool active, string first, GameObject firstTarget, string second, GameObject secondTarget)
	{
		// Lanes 0 and 3 keep two enemies with the same target apart. In wave 4 both aim at the
		// truck at (0, 1, -5), so their attack points are (0, 0, 5) and (3, 0, 5).
		return new[] { Enemy(rocket, active, first, firstTarget, 0), Enemy(rocket, active, second, secondTarget, 3) };
	}

	static GameObject Enemy(GameObject rocket, bool active, string kind, GameObject target, float lane)
	{
		// The attack point is at ground height, shifted along x by the lane and 10 units past the
		// target along z. For Player1Position (-15, 1.6, 0) and lane 0 it is (-15, 0, 10), and the
		// start point is (-15, 0, 40).
		Vector3 attack = new Vector3(target.transform.position.x + lane, 0, target.transform.position.z + 10);
		// Every enemy is tagged Wave1, whichever wave it belongs to; Host.Aim relies on that tag.
		GameObject enemy = Make(kind, active: active, tag: "Wave1");
		enemy.AddComponent<AudioSource>();
		GameObject light = Make("LightOfGun", enemy, false);
		// Start and attack points are named after the kind, so repeated kinds repeat names:
		// Marine_Troop_gun appears in waves 1, 3 and 5, giving three Marine_Troop_gunStart
		// objects.
		GameObject start = Place(kind + "Start", attack + new Vector3(0, 0, 30));
		GameObject attackPoint = Place(kind + "AttackPoint", attack);
		// The tank takes its collider on itself, radius 1.5, and gets no EnemyDamage and no hit
		// parts, so a ray hits the tank object directly.
		if (kind == "Tank")
		{
			AddClips(enemy, "Tank_Shoot", "Tank_Idle", "Tank_Running");
			enemy.AddComponent<SphereCollider>().radius = 1.5f;
			EnemyControllerTank tank = enemy.AddComponent<EnemyControllerTank>();
			tank.lightOfGun = light;
			tank.targetToLookAt = target;
			tank.positionToAttack = attackPoint;
			tank.startPosition = start;
			tank.timeToAttackAgain = 2;
			tank.fireOnDestroy = Make("FireOnDestroy", enemy, false);
			tank.audioClip = new AudioClip("TankShot");
			return enemy;
		}
		// Clips for all three soldier kinds go on every soldier.
		AddClips(enemy, "MG_TwoHands_shooting_squat", "MG_Combat_mode_squat", "MG_Combat_run", "MG_Die_on_belt",
			"Fire_standing", "Pointing_standing", "Run", "Daying_on_belt",
			"MRG_Fire_standing", "MRG_Pointing_standing", "MRG_Run", "MRG_Daying_on_belt");
		EnemyController control = enemy.AddComponent<EnemyController>();
		control.lightOfGun = light;
		control.targetToLookAt = target;
		control.positionToAttack = attackPoint;
		control.startPosition = start;
		control.timeToAttackAgain = 2;
		enemy.AddComponent<EnemyDamage>();
		enemy.AddComponent<EnemyAnimationController>().audioClips = new[] { new AudioClip("GunShot"), new AudioClip("RifleShot") };
		// Only the rocket gunner gets a launcher, with a RocketPosition child as the spot to fire
		// from.
		if (kind == "Marine_Troop_RocketGun")
		{
			LaunchRocket launcher = enemy.AddComponent<LaunchRocket>();
			launcher.Rocket = rocket;
			launcher.Position = Make("RocketPosition", enemy);
		}
		string[] parts = { "Head", "Body", "Legs" };
		string[] tags = { "EnemyHead", "EnemyBody", "EnemyLegsAndSolders" };
		// Parts sit above the enemy at 1.6, 1.0 and 0.4 for head, body and legs. Each forwards its
		// hit to the enemy root through ApplyDamageToRoot, and the tag tells which part was hit.
		for (int i = 0; i < 3; i++)
		{
			GameObject part = Make(parts[i], enemy, tag: tags[i]);
			part.transform.position = enemy.transform.position + new Vector3(0, 1.6f - 0.6f * i, 0);
			part.AddComponent<SphereCollider>().radius = 0.3f;
			part.AddComponent<ApplyDamageToRoot>().targetToSendMessage = enemy;
		}
		return enemy;
	}
}
