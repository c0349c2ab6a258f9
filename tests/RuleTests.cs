/*
 * Each test builds or opens a level or menu through Play's host helpers, drives it with typed
 * input, then checks scores, saved preferences, live objects or console output. Helpers such as
 * Complete and Saved are shared by the tests below them.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// The rules and error paths that gameplay rests on.
public class RuleTests
{
	[Fact]
	public void ZombieKillRules()
	{
		Level("Bullet", 1, Entry("Zombie", 4, -6), Entry("ArmoredZombie", 0, 8), Entry("Zombie", -8, 8));
		Zombie zombie = Find("Zombie").GetComponent<Zombie>(), armored = Find("ArmoredZombie").GetComponent<Zombie>();
		Vector3 at = zombie.transform.position;
		// A kill attempted right after the level opens, before any wait, must report false.
		Assert.False(zombie.KillZombie(25, Vector3.forward, at, true, true));
		Do("wait 0.5");
		Fire(4, -4.5f);
		Assert.True(Until(() => ScoreManager.score > 0, 2));
		Assert.Equal(2000, ScoreManager.score);
		Assert.True(zombie.bloodParticle.GetComponent<ParticleEmitter>().emit);
		Assert.False(armored.KillZombie(25, Vector3.forward, at, true, true));
		Assert.False(armored.helmet.isKinematic);
		Assert.False(armored.KillZombie(25, Vector3.forward, at, false, true));
		Assert.False(armored.staticArmor.active);
		// Each kill attempt on the armored zombie that returns false takes off one layer, first
		// the helmet and then the static armor; only the third call kills.
		Assert.True(armored.KillZombie(25, Vector3.forward, at, false, false));
		// The armored kill adds 1500 to the 2000 scored by the bullet kill.
		Assert.Equal(3500, ScoreManager.score);
	}

	[Fact]
	public void GrenadeKillsWalkingAndArmoredZombiesByExplosion()
	{
		Level("Grenade", 1, Entry("ArmoredZombie", 4, -6), Entry("ZombieWalk", 6.5f, -6, Pos2(10, -6, 1)), Entry("Zombie", 0, 5));
		Do("wait 0.5");
		Fire(4, -6);
		Assert.True(Until(() => ScoreManager.score == 3000, 2));
		Assert.Empty(All<ZombieWalk>());
		Assert.Empty(All<Projectile>());
		// The zombie at (0, 5) is out of the grenade's reach, so it is the one left.
		Assert.Equal(1, ZombieManager.GetZombieCount());
	}

	[Fact]
	public void BuckshotSplitsInThree()
	{
		Level("Buckshot", 1, Entry("Zombie", 0, 5));
		Fire(0, -6);
		// The three pieces are counted both as scene objects and in the manager's live list.
		Do("wait 0.1");
		Assert.Equal(3, All<Projectile>().Length);
		Assert.Equal(3, ProjectileManager.liveProjectiles.Count);
	}

	[Fact]
	public void BulletDiesAfterTenHitsAndTheLevelFails()
	{
		Level("Bullet", 1, Entry("Zombie", 10, -6));
		Fire(-11, 5);
		Do("wait 7");
		// The one bullet is still alive after 7 seconds, and the level fails once it is gone
		// because the zombie at (10, -6) is untouched.
		Assert.Single(All<Projectile>());
		Assert.True(Until(() => All<Projectile>().Length == 0, 2));
		Assert.True(Find("FailedPanel"));
	}

	/// <summary>
	/// Loads the scene by name instead of calling Level, which opens the level as a new game, so
	/// the level picked in the menu stays current.
	/// </summary>
	static void Complete(int shots)
	{
		Write("Bullet", shots, Entry("Zombie", 4, -6));
		Do("scene leveltest", "wait 0.5");
		Fire(4, -6);
		Assert.True(Until(() => Find("CompletePanel"), 3));
	}

	[Fact]
	public void LevelCompleteKeepsTheBestAndAddsGainsToTheChapterTotals()
	{
		Host.Open("MainMenu");
		Do("tap Play", "tap Theme1Ch2", "tap Level6");
		Assert.Equal(245, PlayerPrefs.GetInt("ltli"));
		Complete(1);
		Assert.Equal(1, PlayerPrefs.GetInt("lvstars245"));
		Complete(3);
		Complete(1);
		// The 3-shot run reaches 7000, between the file's 4000 and 8000 thresholds, so 2 stars.
		// The later 1-shot run keeps that best.
		Assert.Equal(2, PlayerPrefs.GetInt("lvstars245"));
		Assert.Equal(7000, PlayerPrefs.GetInt("score245"));
		Assert.Equal(2, PlayerPrefs.GetInt("t1stars2"));
		// The chapter totals equal the best run, not the sum of all three runs, so each run adds
		// only its gain over the previous best.
		Assert.Equal(7000, PlayerPrefs.GetInt("t1total2"));
		Assert.Equal(0, PlayerPrefs.GetInt("t1stars"));
		Assert.Equal("stupidzombies.chapter2.stage1", PlayerPrefs.GetString("gcleaderboard"));
	}

	[Fact]
	public void MenuKeepsPagesPerThemeAndChapterAndOpensAtThePlayedLevel()
	{
		Host.Open("MainMenu");
		Do("key escape");
		Assert.True(Find("MainPanel"));
		Do("tap Play", "tap Theme1", "tap Next", "key escape", "tap Theme1Ch2");
		Assert.True(Find("Levels1Panel"));
		// Chapter 2 opened at page 1 while chapter 1 still remembers the page 2 it was left on.
		Do("key escape", "tap Theme1");
		Assert.True(Find("Levels2Panel"));
		Do("tap Next", "tap Level45");
		Assert.Equal(44, PlayerPrefs.GetInt("ltli"));
		Do("scene MainMenu");
		// Returning from a game opens the played level's page, here the last one with no Next, and
		// clears fromGame.
		Assert.True(Find("Levels3Panel") && !Find("Next"));
		Assert.Equal(0, PlayerPrefs.GetInt("fromGame"));
		Do("key escape");
		Assert.True(Find("ThemePanel"));
	}

	[Fact]
	public void BuilderSnapsOnlyWhenAskedAndReportsMissingFiles()
	{
		Host.Open("LevelBuilder");
		// An empty snap value and then "-" must not write to the console.
		GUI.typed["Snap Value"] = "";
		Assert.DoesNotContain("console:", Do("click Zombie"));
		Assert.DoesNotContain("console:", Do("type Snap Value -"));
		Do("click Snapping", "touch 512 672", "drag 600 600");
		Assert.Equal(2.75f, Find("Zombie").transform.position.x);
		Do("click Snapping", "drag 601 601");
		Assert.Equal(2.5f, Find("Zombie").transform.position.x);
		Assert.Contains("Files does not exist: ", Do("release", "type Level Name nofile", "click Load Level", "click Yes"));
		Do("click TriggerMovingPlatform", "touch 512 672", "release");
		Assert.DoesNotContain("console:", Do("type Time a"));
	}

	/// <summary>
	/// Sorting keys within each object and then the objects makes the comparison independent of
	/// scene and dictionary order.
	/// </summary>
	static string[] Saved()
	{
		return All<LevelSaveable>().Select(o => string.Join(",", o.GetSaveData().Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(s => s)))
			.OrderBy(s => s).ToArray();
	}

	[Fact]
	public void LevelFileRoundTripsThroughBuilderAndLevelScene()
	{
		Host.Open("LevelBuilder");
		Do("click MovingPlatform", "touch 512 672", "drag 320 448", "release");
		Assert.DoesNotContain("console:", Do("type Time a"));
		Do("type Time 2.5", "type Z 30", "type Level Name leveltest");
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		// One frame runs with a comma decimal separator; the saved moveTime must still read 2.5.
		CultureInfo.CurrentCulture = comma;
		Do("wait 0.1");
		CultureInfo.CurrentCulture = culture;
		foreach (string name in new[] { "Player", "ZombieWalk", "TriggerMovingPlatform", "Barrel" })
			Do("click " + name);
		LevelSettings settings = All<LevelSettings>().Single();
		settings.shots = 7;
		string[] saved = Saved();
		Assert.Contains(saved, s => s.Contains("moveTime=2.5") && s.Contains("posx=-6") && s.Contains("rotz=30"));
		Do("click Save Level", "click Yes", "click Clear Level", "click Yes");
		Assert.Empty(All<LevelSaveable>());
		// Changing shots before loading shows that the load restores the saved 7.
		settings.shots = 2;
		Do("click Load Level", "click Yes");
		Assert.Equal(saved, Saved());
		Assert.Equal(7, settings.shots);
		Do("scene leveltest");
		Assert.Equal(new Vector3(-6, 10, 0), Find("MovingPlatform").transform.position);
		Assert.Equal(7, ProjectileManager.shotsLeft);
	}
}
