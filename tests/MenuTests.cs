/*
 * Drives the main menu through a Host, mostly started with Play.Menu. The tests check how
 * PlayerPrefs decide the sound setting and the saved stage and level on first and later runs. They
 * check that the sound toggle mutes the menu and the game it loads, and that Play fills a progress
 * bar before GamePlay loads. They also cover the menu's store, ad and escape actions, and the
 * inventory items equipped on the Hero object at startup and through the equip button.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
	[Fact]
	public void FirstRunSwitchesSoundOnAndStartsAtStageAndLevelOne()
	{
		string shown = Play.Menu().Execute("show");

		Assert.Equal("1", Play.Value(shown, "Sound"));
		Assert.Equal("1", Play.Value(shown, "StageNo"));
		Assert.Equal("1", Play.Value(shown, "LevelNo"));
		Assert.Contains("SoundOnButton", Play.List(shown, "shown"));
		Assert.DoesNotContain("SoundOffButton", Play.List(shown, "shown"));
		// After the first run the SoundSattle key is stored as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundSattle"));
	}

	[Fact]
	public void LaterRunKeepsSoundOffAndTheSavedStageAndLevel()
	{
		// Prefs are cleared and seeded so that Play.Start sees a later run. Sound reads 0, and the
		// saved stage and level are copied into Constants.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("SoundSattle", 1);
		PlayerPrefs.SetInt("StageNo", 3);
		PlayerPrefs.SetInt("LevelNo", 4);

		string shown = Play.Start().Execute("show");

		Assert.Equal("0", Play.Value(shown, "Sound"));
		Assert.Contains("SoundOffButton", Play.List(shown, "shown"));
		Assert.Equal(3, Constants.StageNo);
		Assert.Equal(4, Constants.LevelNo);
	}

	[Fact]
	public void SoundToggleMutesEverySourceHereAndInTheGame()
	{
		Host host = Play.Menu();

		string shown = host.Execute("click SoundOnButton") + host.Execute("show");
		Assert.Equal("0", Play.Value(shown, "Sound"));
		Assert.Contains("SoundOffButton", Play.List(shown, "shown"));
		// Every AudioSource in the scene must be at volume 0 while muted.
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));

		host.Execute("click SoundOffButton");
		Assert.Equal("1", Play.Value(host.Execute("show"), "Sound"));
		Assert.Equal(0.5f, Play.Find("BgMusic").GetComponent<AudioSource>().volume);

		// Sound is muted again before playing, so no game sound may be recorded and every source
		// stays silent.
		host.Execute("click SoundOnButton");
		host.Execute("click PlayButton");
		host.Execute("wait 3");
		host.Execute("click ChangeWeaponButton");
		host.Execute("click PauseButton");
		host.Execute("click ResumeButton");
		host.Execute("wait 1");
		string[] sounds = Play.List(host.Execute("show"), "sounds");
		Assert.Empty(sounds.Intersect(new[] { "TakeIn", "GateOpen", "GateClosing", "GunShot", "TankShot", "HelperFire", "zombieAttack1" }));
		Assert.All(Object.FindObjectsOfType<AudioSource>(), source => Assert.Equal(0, source.volume));
	}

	[Fact]
	public void PlayFillsTheProgressBarThenLoadsTheGame()
	{
		Host host = Play.Menu();

		host.Execute("click PlayButton");
		string shown = host.Execute("show");
		// Successive show calls read 0, then a third, then two thirds, and after that the loaded
		// level is GamePlay.
		Assert.Equal("0", Play.Value(shown, "ProgressBar"));
		Assert.Equal("0.3333", Play.Value(host.Execute("show"), "ProgressBar"));
		Assert.Equal("0.6667", Play.Value(host.Execute("show"), "ProgressBar"));

		Assert.Equal("GamePlay", Play.Value(host.Execute("show"), "level"));
	}

	[Fact]
	public void MoreGamesOpensTheStore()
	{
		Host host = Play.Menu();

		Assert.Contains("Opening https://play.google.com/store/apps/developer?id=Example+Studio", Play.Output(() => host.Execute("click MoreGamesButton")));
	}

	[Fact]
	public void EscapeQuits()
	{
		Host host = Play.Menu();

		host.Execute("key escape");

		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void ShowAdButtonAsksForTheZone()
	{
		Host host = Play.Menu();

		Assert.Contains("zone rewardedVideo", Play.Output(() => host.Execute("gui Show ad")));
	}

	[Fact]
	public void HeroGetsTheKnownItemsAndTheUnknownIdIsWarnedAbout()
	{
		PlayerPrefs.DeleteAll();
		// The Host is built directly so that its startup log can be captured. Item id 9 has no
		// match and is only warned about.
		string output = Play.Output(() => { new Host(); return ""; });

		Assert.Contains("Can't resolve the item ID of 9", output);
		GameObject hero = Play.Find("Hero");
		InvGameItem[] items = hero.GetComponent<InvEquipment>().equippedItems.ToArray();
		// Only ids 0 and 2 are equipped. The quality is checked as an integer from 0 to 11, and
		// each item level must lie within its base item's range.
		Assert.Equal(new[] { 0, 2 }, items.Select(item => item.id));
		Assert.All(items, item =>
		{
			Assert.InRange((int)item.quality, 0, 11);
			Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel);
		});
		// The EquipItems component is gone from the hero after setup.
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipButtonEquipsARandomItemOfTheDatabase()
	{
		Host host = Play.Menu();
		InvEquipment equipment = Play.Find("Hero").GetComponent<InvEquipment>();
		InvGameItem[] before = equipment.equippedItems.ToArray();

		host.Execute("click EquipButton");

		// Assert.Single returns the one item that is new since the click, and its base item must
		// come from the first database.
		InvGameItem added = Assert.Single(equipment.equippedItems.Except(before));
		Assert.Contains(added.baseItem, InvDatabase.list[0].items);
	}
}
