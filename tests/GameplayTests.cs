/*
 * Plays each feature end to end through the host. Host.Open starts a scene, and the statically
 * imported Play helpers (Do, Level, Fire, Until, Find, All) drive and inspect it. The asserts read
 * game objects, static game state, PlayerPrefs, or the screen text that Host returns. Expected
 * screen fragments follow the line formats built by Host.Screen and Host.Line.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One short test for each thing a player or a level designer does, played from the host's scenes.
public class GameplayTests
{
	[Fact]
	public void MenuGoesFromMainToThemeToLevelPagesAndBack()
	{
		Host.Open("MainMenu");
		Assert.True(Find("MainPanel") && !Find("ThemePanel"));
		// Scenes builds this collider 4 units wide; the test expects 5.2 once the scene has run
		// its first frame.
		Assert.Equal(5.2f, Find("Play").GetComponent<BoxCollider>().size.x, 3);
		Do("tap Play", "tap Theme1");
		Assert.True(Find("Levels1Panel") && !Find("Previous") && Find("Next"));
		Assert.Equal("stupidzombies.stage1", PlayerPrefs.GetString("gcleaderboard"));
		// From page 1, two Next taps reach page 3, where Next is gone and Previous is shown. Half
		// a second is 30 frames at the host's rate.
		Do("tap Next", "tap Next", "wait 0.5");
		Assert.True(Find("Levels3Panel") && Find("Previous") && !Find("Next"));
		Assert.Equal(new Color(0.1f, 0.5f, 0.1f).ToString(), Find("ThemeBackground").renderer.material.color.ToString());
		Do("key escape");
		Assert.True(Find("ThemePanel") && !Find("LevelSelectPanel"));
		// Reopening the same theme returns to the last page shown rather than to page 1.
		Do("tap Theme1");
		Assert.True(Find("Levels3Panel"));
		Do("key escape", "key escape");
		Assert.True(Find("MainPanel"));
	}

	[Fact]
	public void SoundToggleStopsMusicAndIsRemembered()
	{
		Host.Open("MainMenu");
		Assert.True(Find("MainMenu").audio.isPlaying);
		Do("tap Sound");
		Assert.False(Find("MainMenu").audio.isPlaying);
		// Reloading the scene keeps the sound off and the toggle in state 1.
		Do("scene MainMenu");
		Assert.False(Find("MainMenu").audio.isPlaying);
		Assert.Equal(1, Find("Sound").GetComponent<UIStateToggleBtn>().StateNum);
		Do("tap Sound");
		Assert.True(Find("MainMenu").audio.isPlaying);
	}

	[Fact]
	public void ThemeButtonsShowTotalsAndUnlockWithStars()
	{
		Host.Open("MainMenu");
		// Theme2 is the third button and needs 20 stars, so with none it shows 20, stays disabled,
		// and the tap opens nothing.
		Assert.Contains("Theme2 \"20\" \"to unlock\" button disabled", Do("tap Play", "tap Theme2"));
		Assert.False(Find("LevelSelectPanel"));
		PlayerPrefs.SetInt("t1stars", 20);
		PlayerPrefs.SetInt("t1total", 1234);
		// With 20 stars, theme 1 shows its total and 20 of 180 possible stars: three pages of
		// twenty levels at three stars each.
		Assert.Contains("Theme1 \"1234\" \"20/180\" button, star at x -8.5", Do("scene MainMenu", "tap Play"));
		Do("tap Theme2");
		Assert.True(Find("LevelSelectPanel"));
		Assert.Equal("theme_2", PlayerPrefs.GetString("theme"));
	}

	[Fact]
	public void LevelButtonShowsItsStarsAndOpensItsLevel()
	{
		Host.Open("MainMenu");
		PlayerPrefs.SetInt("lvstars0", 2);
		// Two saved stars for level index 0 show as two lit stars and one unlit star on Level1,
		// whose number is one above its index.
		Assert.Contains("Level1 stars **- button", Do("tap Play", "tap Theme1"));
		Assert.Contains("scene level0", Do("tap Level1"));
		// Starting Level1 stores index 0 under ltli and loads the scene level0.
		Assert.Equal(0, PlayerPrefs.GetInt("ltli"));
		Assert.Equal(2, ZombieManager.GetZombieCount());
	}

	[Fact]
	public void ScreenSizePicksBackgroundsAndPrefabs()
	{
		Host.Open("MainMenu", 480, 320);
		// At 480 by 320 the small menu background is loaded, not the large one.
		Assert.True(Find("menu_small(Clone)") && !Find("menu_large(Clone)") && Find("platform_mac(Clone)"));
		Host.Open("MainMenu", 1920, 1080);
		Do("wait 0.1");
		Assert.Equal(1.15f, Find("MenuBackground").transform.localScale.x, 3);
		Level("Bullet", 1, Entry("ZombieWalk", 0, -6, Pos2(4, -6, 1)));
		Host.Open("leveltest", 1920, 1080);
		Assert.Equal(16.18f, Find("Right").transform.position.x, 3);
		Host.Open("leveltest", 480, 320);
		Do("wait 0.5");
		Fire(0, -6);
		// Killing the walker on a small screen spawns the small large zombie, the prefab Scenes
		// registers under "_small/ZombieLarge".
		Assert.True(Until(() => Find("ZombieLarge_small(Clone)"), 2));
	}

	[Fact]
	public void TouchFiresTowardsItUntilShotsRunOut()
	{
		Level("Bullet", 2, Entry("Zombie", 10, 5));
		Fire(0, -6);
		Projectile bullet = All<Projectile>().Single();
		Do("wait 0.1");
		Assert.Equal(-6, bullet.transform.position.y, 2);
		Assert.Equal(25, bullet.rigidbody.velocity.magnitude, 2);
		Fire(0, 0);
		Fire(0, 0);
		Assert.Equal(2, All<Projectile>().Length);
		// Only two shots are allowed, so the third Fire adds no projectile.
		Assert.Equal(0, ProjectileManager.shotsLeft);
	}

	[Fact]
	public void BodyHitScoresAThousandAndShowsThePoints()
	{
		Level("Bullet", 1, Entry("Zombie", 4, -6), Entry("Zombie", 10, 5));
		Fire(4, -6);
		Assert.True(Until(() => ScoreManager.score > 0, 2));
		Assert.Equal(1000, ScoreManager.score);
		Assert.Equal("1000", Find("Points(Clone)").GetComponent<SpriteText>().Text);
		Assert.Equal("1000", Find("Score").GetComponent<SpriteText>().Text);
		Assert.Contains("Zombie 4,-6 Bloody dead", Host.Screen());
	}

	[Fact]
	public void WalkingZombieWalksTurnsAndFallsAsRagdoll()
	{
		Level("Bullet", 1, Entry("ZombieWalk", 0, -6, Pos2(4, -6, 1)), Entry("Zombie", 10, 5));
		ZombieWalk walker = Find("ZombieWalk").GetComponent<ZombieWalk>();
		Do("wait 0.2");
		// The walker's sprite plays reversed while it heads for its second position, then turns
		// back to normal at x 4.
		Assert.True(walker.ps.reversed);
		Assert.True(Until(() => !walker.ps.reversed, 5));
		Assert.Equal(4, walker.transform.position.x, 1);
		Do("wait 2");
		Assert.True(walker.transform.position.x < 3);
		Fire(walker.transform.position.x + 1, -6);
		Assert.True(Until(() => !walker, 2));
		Assert.Equal(1000, ScoreManager.score);
		Assert.Contains("ZombieLarge(Clone)", Host.Screen());
	}

	[Fact]
	public void BarrelChainKillsShakesAndFlashes()
	{
		Level("Bullet", 1, Entry("Barrel", 4, -6), Entry("Barrel", 7, -6), Entry("Zombie", 10, -6), Entry("Zombie", 10, 5));
		Do("wait 0.5");
		Fire(4, -6);
		bool flash = false, shake = false;
		// The flash and the camera shake may be brief, so each is latched once seen while waiting.
		Until(() => (flash |= LevelBackground.instance.flash.active) & (shake |= Camera.main.transform.position != new Vector3(0, 0, -10)), 2);
		Assert.True(flash && shake);
		Assert.True(Until(() => ScoreManager.score == 1500, 2));
		Assert.Empty(All<Barrel>());
		Do("wait 1");
		Assert.True(Camera.main.transform.position == new Vector3(0, 0, -10));
	}

	[Fact]
	public void CratesStopBulletsBreakableBreaksAndTheLevelFails()
	{
		Level("Bullet", 2, Entry("CrateBreakable", 0, -6), Entry("Crate", -11, 0), Entry("Zombie", 10, -6));
		Fire(4, -6);
		Assert.True(Until(() => Find("CrateBits(Clone)"), 2));
		Assert.False(Find("CrateBreakable"));
		Fire(-11, 5);
		Assert.True(Until(() => Find("FailedPanel"), 2));
		Assert.True(Find("Crate"));
		Assert.Empty(All<Projectile>());
		// The crate stops the second bullet, both shots are spent and the zombie at 10,-6 still
		// stands, so the level fails.
		Assert.Equal(1, ZombieManager.GetZombieCount());
	}

	[Fact]
	public void MovingPlatformPingPongsAndSwitchMovesItsPlatformOnce()
	{
		Level("Bullet", 1, Entry("MovingPlatform", 0, 0, Pos2(4, 0, 1)), Entry("Zombie", 10, 5),
			Entry("TriggerMovingPlatform", 0, 6, Pos2(0, 8, 0.5f) + ",\"trigx\":-11,\"trigy\":0,\"trigz\":0"));
		Transform platform = Find("MovingPlatform").transform, trigger = Find("TriggerMovingPlatform").transform;
		Do("wait 1");
		// The platform reaches x 4 after one second and is back at 0 after two, so each leg takes
		// about a second.
		Assert.Equal(4, platform.position.x, 1);
		Do("wait 1");
		Assert.Equal(0, platform.position.x, 1);
		Assert.Equal(6, trigger.position.y);
		Fire(-11, 5);
		Do("wait 2");
		// Hitting the switch moves its platform from y 6 to its second position at y 8, while the
		// switch stays where the level put it.
		Assert.Equal(8, trigger.position.y, 2);
		Assert.Equal(new Vector3(-11, 0, 0), Find("Switch").transform.position);
	}

	[Fact]
	public void LastZombieCompletesTheLevelWithStarsAndSavedResults()
	{
		Level("Bullet", 3, Entry("Zombie", 4, -6));
		// With ltli set to 5, the results go to level index 5: lvstars5, score5, and the theme 1
		// totals.
		PlayerPrefs.SetInt("ltli", 5);
		Do("wait 0.5");
		Fire(4, -6);
		Assert.True(Until(() => Find("CompletePanel"), 3));
		Do("wait 0.1");
		Assert.Equal(7000, ScoreManager.score);
		Assert.Contains("CompleteStars stars **", Host.Screen());
		Assert.Equal(2, PlayerPrefs.GetInt("lvstars5"));
		Assert.Equal(7000, PlayerPrefs.GetInt("score5"));
		Assert.Equal(2, PlayerPrefs.GetInt("t1stars"));
		Assert.Equal(7000, PlayerPrefs.GetInt("t1total"));
		Assert.False(ProjectileManager.canShootBullet);
	}

	[Fact]
	public void BuilderAddsSelectsDragsEditsAndDeletes()
	{
		Host.Open("LevelBuilder");
		Do("click Zombie", "touch 512 672", "drag 600 600", "release");
		Transform zombie = Find("Zombie").transform;
		Assert.Equal(new Vector3(2.5f, 14.5f, -0.1f), zombie.position);
		// Typing into the X and Z fields moves and rotates the selected object; y and the -0.1 z
		// stay as they were.
		Do("type X -4", "type Z 45");
		Assert.Equal(new Vector3(-4, 14.5f, -0.1f), zombie.position);
		Assert.Equal(45, zombie.eulerAngles.z);
		Do("click Delete");
		Assert.False(zombie);
	}

	[Fact]
	public void LevelSceneStartsItsObjectsAndAllowsShooting()
	{
		Level("Bullet", 1, Entry("MovingPlatform", 0, 0, Pos2(4, 0, 1)));
		Assert.True(ProjectileManager.canShootBullet);
		Assert.True(Find("theme_1(Clone)"));
		Assert.NotNull(Find("MovingPlatform").GetComponent<iTween>());
	}

	[Fact]
	public void BuilderDrawsGridAndBarrelRadius()
	{
		Host.Open("LevelBuilder");
		// A barrel in the builder draws its radius as a sphere next to the grid's 200 lines.
		Assert.Contains("gizmos: 200 lines; sphere (0, 17, 0) 3.5", Do("click Barrel", "wait 0.02"));
	}

	[Fact]
	public void DisabledServicesStayDisabledAndDeluxeOpensItsUrl()
	{
		Host.Open("MainMenu");
		// After the first frame the GameCenter and OpenFeint objects are gone, while Ads remains.
		Assert.True(!Find("GameCenter") && !Find("OpenFeint") && Find("Ads"));
		Assert.Contains("url: http://itunes.apple.com/us/app/stupid-zombies/", Do("tap Leaderboard", "tap MoreGames", "tap Deluxe"));
		Assert.DoesNotContain("console: ", Do("scene MainMenu"));
	}
}
