/*
 * Drives the game through a Host that takes text commands such as aim, press, wait, release, click
 * and show. Each test reads state back from the text that show prints, using Play.Value for single
 * values and Play.List for lists such as shown panels and played sounds, and also inspects scene
 * objects directly through Play.Find. Each test gets its host from Play.Game, or from Play.Start
 * after seeding PlayerPrefs. The helpers Shoot and TakeRocketLauncher chain commands in the order
 * the game needs. WaveController.TotalSoildersKilled is a static total that the damage test reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// An enemy counts as killed only when its tag has become Wave1Killed, so an enemy carrying any
	/// other tag reads as alive.
	/// </summary>
	static bool Killed(GameObject enemy)
	{
		return enemy.tag == "Wave1Killed";
	}

	/// <summary>
	/// Aiming comes before pressing so the shot goes at the named target. With the default of zero
	/// the command sent is "wait 0", so the button is still pressed and released once.
	/// </summary>
	static void Shoot(Host host, string aim, float seconds = 0)
	{
		host.Execute("aim " + aim);
		host.Execute("press ShootButton");
		host.Execute("wait " + seconds);
		host.Execute("release ShootButton");
	}

	/// <summary>
	/// Two switches, each followed by the half second a switch takes, because a click during a
	/// switch is refused. Starting from the Rifle this goes MachineGun, then the rocket launcher.
	/// </summary>
	static void TakeRocketLauncher(Host host)
	{
		host.Execute("click ChangeWeaponButton");
		host.Execute("wait 0.5");
		host.Execute("click ChangeWeaponButton");
		host.Execute("wait 0.5");
	}

	[Fact]
	public void SelectingADefenderMovesTheRigAndGivesBackItsWeapon()
	{
		Host host = Play.Game();
		host.Execute("click ChangeWeaponButton");
		host.Execute("wait 0.5");
		host.Execute("click ZoomButton");

		// Joining the click output to the show output lets Play.List and Play.Value search both
		// texts.
		string shown = host.Execute("click Player3Button") + host.Execute("show");

		Transform rig = Play.Find("PlayerControl").transform;
		Transform spot = Play.Find("Player3Position").transform;
		// Formatted strings are compared, so the rig and the spot only have to match at the
		// precision ToString prints.
		Assert.Equal(spot.position.ToString(), rig.position.ToString());
		Assert.Equal(spot.rotation.ToString(), rig.rotation.ToString());
		// Exactly one Selected marker may be shown, and it must belong to Player3.
		Assert.Equal(new[] { "Player3Selected" }, Play.List(shown, "shown").Where(name => name.EndsWith("Selected")));
		// MachineGun was chosen and zoom was on before, yet the new defender starts with Rifle and
		// no aim.
		Assert.Equal("Rifle", Play.Value(shown, "weapon"));
		Assert.Equal("False", Play.Value(shown, "aimed"));
		host.Execute("click PauseButton");
		host.Execute("click ResumeButton");
		// Pausing and resuming must not bring back the zoom joystick that selecting a defender
		// dropped.
		Assert.DoesNotContain("ZoomJoystick", Play.List(host.Execute("show"), "shown"));
		host.Execute("click Player1Button");
		// Player1 had switched to MachineGun at the start of the test, and selecting it again
		// gives that weapon back.
		Assert.Equal("MachineGun", Play.Value(host.Execute("show"), "weapon"));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeOpensTheGateWhichHidesEvenWhilePaused()
	{
		Host host = Play.Game();
		Transform enemy = Play.Find("Marine_Troop_gun").transform;

		string shown = host.Execute("click PauseButton") + host.Execute("show");
		string place = enemy.position.ToString();
		host.Execute("wait 1");
		Assert.Equal("0.5", Play.Value(shown, "timeScale"));
		Assert.Contains("PausePanel", Play.List(shown, "shown"));
		// The enemy's position string is unchanged after a one second wait, so it did not move
		// while paused.
		Assert.Equal(place, enemy.position.ToString());

		host.Execute("click ResumeButton");
		shown = host.Execute("show");
		Assert.Equal("1", Play.Value(shown, "timeScale"));
		Assert.DoesNotContain("PausePanel", Play.List(shown, "shown"));
		Assert.Contains("GateClosing", Play.List(shown, "sounds"));
		Assert.Contains("GateOpen", Play.List(shown, "sounds"));
		GameObject gate = Play.Find("OpenGate");
		// The gate must hide between 1.9 and 2.1 seconds after resume even though the game is
		// paused again.
		host.Execute("click PauseButton");
		host.Execute("wait 1.9");
		Assert.True(gate.activeSelf);
		host.Execute("wait 0.2");
		Assert.False(gate.activeSelf);
	}

	[Fact]
	public void ReplayAndMainMenuLoadTheirLevels()
	{
		Host host = Play.Game();
		GamePlayController first = Play.Find("GamePlayController").GetComponent<GamePlayController>();

		host.Execute("click PauseButton");
		// Play.Output captures the text printed during the click, which must mention the
		// interstitial.
		string output = Play.Output(() => host.Execute("click ReplayButton"));
		// The short wait lets the level reload, after which a different GamePlayController
		// instance is found.
		host.Execute("wait 0.04");

		Assert.Contains("interstitial", output);
		Assert.NotSame(first, Play.Find("GamePlayController").GetComponent<GamePlayController>());
		host.Execute("click PauseButton");
		host.Execute("click MainMenuButton");
		Assert.Equal("MainMenu", Play.Value(host.Execute("show"), "level"));
	}

	[Fact]
	public void ChangeWeaponWaitsSwitchTimeAndWrapsAround()
	{
		Host host = Play.Game();
		host.Execute("click ZoomButton");

		// Right after the click the Rifle is still held and zoom is already dropped. The new
		// weapon only arrives after the 0.5 second switch.
		string shown = host.Execute("click ChangeWeaponButton") + host.Execute("show");
		Assert.Equal("Rifle", Play.Value(shown, "weapon"));
		Assert.Equal("False", Play.Value(shown, "aimed"));
		host.Execute("wait 0.5");
		shown = host.Execute("show");
		Assert.Equal("MachineGun", Play.Value(shown, "weapon"));
		Assert.Contains("TakeIn", Play.List(shown, "sounds"));

		// Two more switches, MachineGun to rocket launcher to Rifle, show that the cycle wraps
		// after three weapons.
		TakeRocketLauncher(host);
		Assert.Equal("Rifle", Play.Value(host.Execute("show"), "weapon"));
	}

	[Fact]
	public void ChangeWeaponIsRefusedWhileASwitchIsUnderWay()
	{
		Host host = Play.Game();

		// The second click lands while the first switch is under way and is ignored, so one second
		// later only one step has been taken.
		host.Execute("click ChangeWeaponButton");
		host.Execute("click ChangeWeaponButton");
		host.Execute("wait 1");

		Assert.Equal("MachineGun", Play.Value(host.Execute("show"), "weapon"));
	}

	[Fact]
	public void ZoomSwapsTheJoysticksBothWays()
	{
		Host host = Play.Game();

		string shown = host.Execute("click ZoomButton") + host.Execute("show");
		Assert.Contains("ZoomJoystick", Play.List(shown, "shown"));
		Assert.DoesNotContain("Joystick", Play.List(shown, "shown"));
		Assert.Equal("True", Play.Value(shown, "aimed"));

		shown = host.Execute("click ZoomButton") + host.Execute("show");
		Assert.Contains("Joystick", Play.List(shown, "shown"));
		Assert.DoesNotContain("ZoomJoystick", Play.List(shown, "shown"));
		Assert.Equal("False", Play.Value(shown, "aimed"));
	}

	[Fact]
	public void AHeadShotKillsAndABodyTakesTwo()
	{
		Host host = Play.Game();
		GameObject soldier = Play.Find("Marine_Troop_gun");

		Shoot(host, "Marine_Troop_gun Body");
		Assert.False(Killed(soldier));
		// The pause between the two body shots lets the second shot fire.
		host.Execute("wait 0.3");
		Shoot(host, "Marine_Troop_gun Body");
		Assert.True(Killed(soldier));

		host = Play.Game();
		soldier = Play.Find("Marine_Troop_gun");
		// A head shot held for half a second kills on its own, and the kill label counts it.
		Shoot(host, "Marine_Troop_gun Head", 0.5f);
		Assert.True(Killed(soldier));
		Assert.Equal("1", Play.Value(host.Execute("show"), "KilledSoldiersLabel"));
	}

	[Fact]
	public void EnemyDamageTakesThreeLegHitsAndCountsEachKillOnce()
	{
		Play.Game();
		GameObject soldier = Play.Find("Marine_Troop_gun");

		// GetDamage is sent straight to the child parts, with no shooting involved.
		Part(soldier, "Legs").SendMessage("GetDamage");
		Part(soldier, "Legs").SendMessage("GetDamage");
		Assert.False(Killed(soldier));
		Part(soldier, "Legs").SendMessage("GetDamage");
		Assert.True(Killed(soldier));
		// These hits arrive after the soldier is already dead. The static total is then expected
		// to read 2.
		Part(soldier, "Head").SendMessage("GetDamage");
		Part(soldier, "Body").SendMessage("GetDamageByRocket");

		Assert.Equal(2, WaveController.TotalSoildersKilled);
	}

	static GameObject Part(GameObject enemy, string name)
	{
		// First throws InvalidOperationException if no direct child has that name. Grandchildren
		// are not searched.
		return Enumerable.Range(0, enemy.transform.childCount).Select(i => enemy.transform.GetChild(i).gameObject).First(part => part.name == name);
	}

	[Fact]
	public void OnlyTheRocketKillsTheTankAndItKillsASoldierToo()
	{
		Host host = Play.Game();
		GameObject tank = Play.Find("Tank");
		GameObject soldier = Play.Find("Marine_Troop_gun");

		// Half a second of fire with the starting weapon leaves the tank alive. Only the rocket
		// launcher kills it.
		Shoot(host, "Tank", 0.5f);
		Assert.False(Killed(tank));
		TakeRocketLauncher(host);
		Shoot(host, "Tank");
		Assert.True(Killed(tank));
		// The rocket launcher stays selected, and after the one second wait a second rocket kills
		// the soldier as well.
		host.Execute("wait 1");
		Shoot(host, "Marine_Troop_gun Body");
		Assert.True(Killed(soldier));
	}

	[Fact]
	public void EnemiesRunToTheirPointAndAttackTheirTargets()
	{
		Host host = Play.Game();
		GameObject soldier = Play.Find("Marine_Troop_gun");

		host.Execute("wait 2.7");
		string shown = host.Execute("show");
		// After 2.7 seconds the soldier must be within 5 units of its attack point and shooting
		// from a squat.
		Assert.True(Vector3.Distance(soldier.transform.position, Play.Find("Marine_Troop_gunAttackPoint").transform.position) <= 5);
		Assert.Equal("0.998", Play.Value(shown, "Player1DamageBar"));
		Assert.Equal("0.995", Play.Value(shown, "TargetDamageBar"));
		Assert.Contains("GunShot", Play.List(shown, "sounds"));
		Assert.Contains("TankShot", Play.List(shown, "sounds"));
		Assert.True(soldier.GetComponent<Animation>().IsPlaying("MG_TwoHands_shooting_squat"));

		// Killing the first wave brings in the second, whose enemies attack Player2, Player3 and
		// use rockets.
		Play.KillWave(host);
		host.Execute("wait 2.7");
		shown = host.Execute("show");
		Assert.Equal("0.996", Play.Value(shown, "Player2DamageBar"));
		Assert.Equal("0.997", Play.Value(shown, "Player3DamageBar"));
		Assert.Contains("RifleShot", Play.List(shown, "sounds"));
		GameObject rocket = Play.Find("Rocket(Clone)");
		// The rocket speed must match the magnitude of (0, 1200, 1400) to one decimal place. That
		// is sqrt(1440000 + 1960000) = sqrt(3400000), about 1843.9.
		Assert.Equal(new Vector3(0, 1200, 1400).magnitude, rocket.rigidbody.velocity.magnitude, 1);
	}

	[Fact]
	public void BlinkSpriteFlashesFourTimesAndIgnoresACallWhileBlinking()
	{
		Host host = Play.Game();
		GameObject blink = Play.Find("Player4Blink");
		GameObject sprite = blink.transform.GetChild(0).gameObject;

		blink.SendMessage("BlinkSpriteMethod");
		int flashes = 0;
		bool wasShown = false;
		// There are 500 steps of 0.02 seconds, so 10 seconds are simulated. A flash is counted on
		// each step where the sprite turns from hidden to shown.
		for (int frame = 0; frame < 500; frame++)
		{
			if (frame == 60)
			{
				// This second call comes 1.2 seconds in, while the first blink is still running.
				// It must be ignored so the count stays at 4.
				blink.SendMessage("BlinkSpriteMethod");
			}
			host.Execute("wait 0.02");
			if (sprite.activeSelf && !wasShown)
			{
				flashes++;
			}
			wasShown = sprite.activeSelf;
		}

		Assert.Equal(4, flashes);
	}

	[Fact]
	public void GameOverPanelOpensOnceWhenHealthRunsOut()
	{
		Host host = Play.Game();
		GameObject controller = GameObject.FindGameObjectWithTag("GamePlayController");

		// 100 damage to Player2 must open the game over panel within one frame.
		controller.SendMessage("Player2Damaged", 100f);
		string shown = host.Execute("wait 0.02") + host.Execute("show");
		Assert.Contains("GameOverPanel", Play.List(shown, "shown"));

		GameObject panel = Play.Find("GameOverPanel");
		// The panel is hidden by hand and further damage is sent. The panel must stay hidden,
		// which shows it opens only once.
		panel.SetActive(false);
		controller.SendMessage("TargetObject", 100f);
		host.Execute("wait 0.1");
		Assert.False(panel.activeSelf);

		panel.SetActive(true);
		host.Execute("click MainMenuButton");
		Assert.Equal("MainMenu", Play.Value(host.Execute("show"), "level"));
	}

	[Fact]
	public void AShotHealthKitHealsEveryBarUpToAHundredAndIsGone()
	{
		Host host = Play.Game();
		GameObject controller = GameObject.FindGameObjectWithTag("GamePlayController");
		controller.SendMessage("Player1Damaged", 30f);
		controller.SendMessage("TargetObject", 10f);

		Shoot(host, "HealthKit");
		string shown = host.Execute("show");

		// Reading a bar as health over 100, Player1 goes from 70 to 90 and the target goes from 90
		// but is capped at 100. The kit object is destroyed.
		Assert.Equal("0.9", Play.Value(shown, "Player1DamageBar"));
		Assert.Equal("1", Play.Value(shown, "TargetDamageBar"));
		Assert.DoesNotContain(Engine.Objects, go => go.name == "HealthKit");
	}

	[Fact]
	public void WavesFollowEachOtherUntilTheLevelEnds()
	{
		Host host = Play.Game();
		string shown = host.Execute("show");
		// The label shows 2 soldiers for the first wave and 4 once the second wave arrives.
		Assert.Equal("/2", Play.Value(shown, "TotalSoldiersLabel"));
		Assert.Contains("WaveGenerateMsg", Play.List(shown, "shown"));
		host.Execute("wait 3");
		Assert.DoesNotContain("WaveGenerateMsg", Play.List(host.Execute("show"), "shown"));

		Play.KillWave(host);
		shown = host.Execute("show");
		Assert.Equal("/4", Play.Value(shown, "TotalSoldiersLabel"));
		Assert.Equal("2", Play.Value(shown, "KilledSoldiersLabel"));
		Assert.Contains("WaveGenerateMsg", Play.List(shown, "shown"));
		Assert.NotNull(Play.Find("Marine_Troop_RocketGun"));

		Play.KillWave(host);
		shown = host.Execute("show");
		Assert.Contains("LevelUpPanel", Play.List(shown, "shown"));
		Assert.Equal("2", Play.Value(shown, "LevelNo"));
		// The level-up panel slows time to 0.5, and the next level brings it back to 1.
		Assert.Equal("0.5", Play.Value(shown, "timeScale"));

		host.Execute("click NextLevelButton");
		host.Execute("wait 0.04");
		shown = host.Execute("show");
		Assert.DoesNotContain("LevelUpPanel", Play.List(shown, "shown"));
		Assert.Equal("1", Play.Value(shown, "timeScale"));
	}

	[Theory]
	[InlineData(1, "Number1", 2)]
	[InlineData(3, "Number3", 1)]
	public void AfterLevelFiveTheStageAdvancesAndWrapsAfterTheThird(int stage, string number, int nextStage)
	{
		// Prefs are cleared first, so only the stage and level set here affect the run.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("StageNo", stage);
		PlayerPrefs.SetInt("LevelNo", 5);
		Host host = Play.Start();
		host.Execute("click PlayButton");
		host.Execute("wait 0.1");
		string[] targets = { "TargetTruck", "TargetBunker", "TargetTower" };
		// Exactly the target for this stage must be active, with the other two inactive.
		Assert.Equal(new[] { targets[stage - 1] }, targets.Where(name => Engine.Objects.Any(go => go.name == name && go.activeSelf)));

		int waves = 0;
		// The loop stops after 10 waves, so the test cannot spin forever if the mission panel
		// never appears.
		while (!Play.Find("WaveController").GetComponent<WaveController>().missionCompletedPanel.activeSelf && waves < 10)
		{
			Play.KillWave(host);
			waves++;
		}

		string shown = host.Execute("show");
		Assert.Equal(5, waves);
		Assert.Equal(new[] { "MissionCompletedPanel", number }, Play.List(shown, "shown").Where(name => name.StartsWith("Mission") || name.StartsWith("Number")));
		// With stage 1 the stage advances to 2. With stage 3 it wraps to 1, and the level always
		// returns to 1.
		Assert.Equal(nextStage.ToString(), Play.Value(shown, "StageNo"));
		Assert.Equal("1", Play.Value(shown, "LevelNo"));
	}

	[Fact]
	public void HelperFacesAnyLivingEnemyFiresAgainAndMovesOnWhenItDies()
	{
		GameObject[] faced = new GameObject[2];
		// Seeds 0 to 9 are tried until each of the two wave-1 enemies has been faced in at least
		// one run. This shows the helper's first target varies with the random seed.
		for (int seed = 0; seed < 10 && faced.Contains(null); seed++)
		{
			Random.seed = seed;
			Host host = Play.Game();
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Wave1");
			host.Execute("wait 0.1");
			GameObject target = Faced(enemies);
			faced[System.Array.IndexOf(enemies, target)] = target;
			host.Execute("wait 2");
			// Three HelperFire sounds must be heard within about 2.1 seconds.
			Assert.Equal(3, Play.List(host.Execute("show"), "sounds").Count(sound => sound == "HelperFire"));

			// Both kinds of damage are sent because the target may need either one.
			// DontRequireReceiver stops an error when nothing handles the message.
			target.SendMessage("GetDamage", SendMessageOptions.DontRequireReceiver);
			target.SendMessage("GetDamageByRocket", SendMessageOptions.DontRequireReceiver);
			host.Execute("wait 0.06");
			// Within 0.06 seconds of the kill the helper must face the remaining enemy.
			Assert.Same(enemies.Single(enemy => enemy != target), Faced(enemies));
		}

		Assert.DoesNotContain(null, faced);
	}

	static GameObject Faced(GameObject[] enemies)
	{
		Transform helper = Play.Find("HelpingSoldier").transform;
		// A dot product above 0.9999 means the enemy lies within about 0.8 degrees of the helper's
		// forward direction. Single throws if no enemy or more than one enemy matches.
		return enemies.Single(enemy => Vector3.Dot(helper.forward, (enemy.transform.position - helper.position).normalized) > 0.9999f);
	}

	[Fact]
	public void MusicAmbienceAndBackgroundFollowTheSettingsAndTheScreen()
	{
		Host host = Play.Game();

		Assert.Equal(0.5f, Play.Find("BgMusic").GetComponent<AudioSource>().volume);
		// The background's x scale must equal 800/480, about 1.6667, to four decimal places.
		Assert.Equal(800f / 480f, Play.Find("Background").transform.localScale.x, 4);
		Assert.Contains("zombieAttack1", Play.List(host.Execute("show"), "sounds"));
		// zombieAttack2 must appear between 19.8 and 20 seconds in.
		host.Execute("wait 19.8");
		Assert.DoesNotContain("zombieAttack2", Play.List(host.Execute("show"), "sounds"));
		host.Execute("wait 0.2");
		Assert.Contains("zombieAttack2", Play.List(host.Execute("show"), "sounds"));
	}
}
