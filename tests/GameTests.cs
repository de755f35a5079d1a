/*
 * xUnit tests that play the game's scenes through a host and check what the scenes leave in
 * objects, static fields and PlayerPrefs. Each test first calls Load, which seeds the static score
 * and the "Die" preference, starts the host, loads a scene and returns the hero's controller. It
 * then feeds commands such as "click", "touch", "lift", "hit", "move", "part" and "frames" to
 * Host.Command in order. The Get, Velocity, Count and State helpers read objects back by their
 * scene names. State reaches a private enemy field through reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene as the host does and drives it with the host's commands.
public class GameTests {

	/// <summary>
	/// The score and "Die" are set before the scene loads, so the scene's start-up code reads them;
	/// the die: 0 case shows the scene rewriting "Die" to 4.
	/// </summary>
	static PlayerController Load (int scene, int score = 0, int die = 1)
	{
		PlayerController.score = score;
		PlayerPrefs.SetInt("Die", die);
		Host.Start();
		Application.LoadLevelNow(scene);
		// One frames command lets the new scene run its start-up before objects are looked up by
		// name.
		Run("frames");
		GameObject hero = GameObject.Find("teemo");
		// Menu scenes 0 and 1 have no "teemo", so Load returns null there and those tests ignore
		// the result.
		return hero == null ? null : hero.GetComponent<PlayerController>();
	}

	/// <summary>
	/// Commands run strictly in order, so a touch must come before the frames that should see it,
	/// and a later lift must follow.
	/// </summary>
	static void Run (params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
	}

	static T Get<T> (string name)
	{
		// GameObject.Find only sees active objects and returns null otherwise, so asking for a
		// hidden or destroyed name throws here rather than returning a default.
		return GameObject.Find(name).GetComponent<T>();
	}

	static Vector2 Velocity (string name)
	{
		return Get<Rigidbody2D>(name).velocity;
	}

	static int Count (string name)
	{
		// Instantiated copies carry the "(Clone)" suffix, so callers count spawned bullets, shells
		// and particles under that name.
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}

	static string State (string enemy)
	{
		// Reads the private currentState field and returns its text, such as "move" or "die";
		// renaming that field makes GetField return null and the call throw.
		return typeof(Enemy).GetField("currentState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<Enemy>(enemy)).ToString();
	}

	[Fact]
	public void MenuPlayLoadsTheLevelSelectBackTheMenuAndQuitEnds ()
	{
		Load(0);
		Run("click Play", "frames");
		// Scene 0 is the menu and scene 1 the level select.
		Assert.Equal(1, Application.loadedLevel);
		Run("click Back", "frames");
		Assert.Equal(0, Application.loadedLevel);
		Run("click Quit");
		Assert.True(Application.quitRequested);
		// quitRequested is static and outlives the test, so it is cleared for the tests that
		// follow.
		Application.quitRequested = false;
	}

	[Fact]
	public void LevelSelectHidesTheLockOfALevelWhoseFormerIsWonAndLoadsIt ()
	{
		// A key of 1 marks that level as open, so LockIcon2 is hidden while LockIcon3 stays
		// visible.
		PlayerPrefs.SetInt("2", 1);
		PlayerPrefs.SetInt("3", 0);
		Load(1);
		Assert.Null(GameObject.Find("LockIcon2"));
		Assert.NotNull(GameObject.Find("LockIcon3"));
		Run("click Level2", "frames");
		// Level2 loads scene 3, so a level's button leads to the scene one above its number.
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void LevelButtonShowsItsIdAndLoadsItsLevelOnlyOnceUnlocked ()
	{
		PlayerPrefs.SetInt("2", 1);
		PlayerPrefs.SetInt("3", 0);
		Load(1);
		Assert.Equal("2", Get<UnityEngine.UI.Text>("SettingText2").text);
		Assert.True(Get<UnityEngine.UI.Button>("Setting2").interactable);
		Run("click Setting3", "frames");
		// Setting3 is locked, so the click leaves the level select in place.
		Assert.Equal(1, Application.loadedLevel);
		Run("click Setting2", "frames");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void InGameReplayReloadsNextLoadsTheNextSceneAndMenuTheLevelSelect ()
	{
		GameObject hero = Load(3).gameObject;
		Run("click Replay", "frames");
		Assert.Equal(3, Application.loadedLevel);
		// Unity's overloaded == reports a destroyed object as null while the C# reference
		// survives, which is why this is not Assert.Null.
		Assert.True(hero == null);
		// Reaching Home brings up the Next button that the following click needs.
		Run("hit teemo Home", "frames", "click Next", "frames");
		Assert.Equal(4, Application.loadedLevel);
		Run("click Menu", "frames");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTheClockAndTheInputAndASecondClickResumes ()
	{
		Load(2);
		Run("click Pause");
		float time = PlayerController.time;
		Run("frames 60", "touch ButtonRight", "frames");
		// While paused, sixty frames leave the clock untouched and the held right button gives no
		// speed.
		Assert.Equal(time, PlayerController.time);
		Assert.Equal(0f, Velocity("teemo").x);
		Run("lift ButtonRight", "click Pause", "touch ButtonRight", "frames");
		// After resuming, the clock drops, so it counts down.
		Assert.True(PlayerController.time < time);
		Assert.Equal(3f, Velocity("teemo").x);
	}

	[Fact]
	public void HeroRunsBothWaysAndJumpsFromTheGround ()
	{
		PlayerController hero = Load(2);
		Run("touch ButtonRight", "frames");
		Assert.Equal(3f, Velocity("teemo").x);
		Run("lift ButtonRight", "touch ButtonLeft", "frames");
		Assert.Equal(-3f, Velocity("teemo").x);
		// Running left flips the x scale to -1.
		Assert.Equal(-1f, hero.transform.localScale.x);
		Run("lift ButtonLeft", "touch ButtonJump", "lift ButtonJump");
		Assert.Equal(10f, Velocity("teemo").y);
	}

	[Fact]
	public void AJumpNeedsGroundAShotTheLargeFormAndADeadHeroTakesNoInput ()
	{
		Load(2);
		// At height 3 the hero is off the ground, so the jump gives no lift, and the small form
		// cannot shoot.
		Run("move teemo 0 3", "frames", "touch ButtonJump", "lift ButtonJump", "touch ButtonShot", "lift ButtonShot");
		Assert.Equal(0f, Velocity("teemo").y);
		Assert.Equal(0, Count("Bullet(Clone)"));
		// Back on the ground a Creep kills the small hero, and the dead hero then ignores the
		// right button.
		Run("move teemo 0 0", "hit teemo Creep", "touch ButtonRight", "frames", "lift ButtonRight");
		Assert.Equal(0f, Velocity("teemo").x);
	}

	[Fact]
	public void ALargeHeroShootsABulletFromPosShot ()
	{
		Load(2);
		Run("hit teemo MushRoom", "frames", "touch ButtonShot", "lift ButtonShot");
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		Assert.Equal(0.4f, bullet.transform.position.x, 3);
		// The bullet starts at x 0.4 and flies right at 6.
		Assert.Equal(6f, bullet.GetComponent<Rigidbody2D>().velocity.x, 3);
	}

	[Fact]
	public void AKilledHeroSeedsTheDieCounterAndTheLevelReloadsAfterAbout201Frames ()
	{
		PlayerController hero = Load(2, die: 0);
		Assert.Equal(4, PlayerPrefs.GetInt("Die"));
		// The hero dies at once, yet the object survives 199 more frames; "Die", seeded to 4 on
		// load, is 1 after this death.
		Run("hit teemo Creep", "frames 199");
		Assert.Equal(1, PlayerPrefs.GetInt("Die"));
		Assert.True(hero.isDead && hero != null);
		Run("frames 3");
		// Three more frames reload the scene, so the old hero is destroyed and a fresh, living
		// "teemo" exists.
		Assert.True(hero == null);
		Assert.False(Get<PlayerController>("teemo").isDead);
	}

	[Fact]
	public void FallingBelowMinus4Kills ()
	{
		PlayerController hero = Load(2);
		Run("move teemo 0 -4.1", "frames");
		Assert.True(hero.isDead);
	}

	[Theory]
	[InlineData("Creep", 1, 2, 0)]
	[InlineData("Creep", 2, 1, 1)]
	[InlineData("Bomp", 3, 4, 0)]
	[InlineData("Bomp", 4, 1, 1)]
	[InlineData("Laser", 3, 4, 0)]
	[InlineData("BossBullet(Clone)", 3, 4, 0)]
	public void TheDieCounterResetsAt3AfterEnemiesAndAt5AfterTrapsWithOneAd (string killer, int before, int after, int ads)
	{
		PlayerController hero = Load(2, die: before);
		int shown = 0;
		Singletone<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", () => shown++);
		// The 125 frames give the boss time to fire, so a BossBullet(Clone) exists for that row.
		Run("frames 125", "hit teemo " + killer);
		Assert.True(hero.isDead);
		Assert.Equal(after, PlayerPrefs.GetInt("Die"));
		Assert.Equal(ads, shown);
	}

	[Fact]
	public void EnemyContactHurtsOnlyBelow02AndALargeHeroShrinksAndTurnsInvincible ()
	{
		PlayerController hero = Load(2);
		// At height 0.2 the contact does no harm; the hurt zone starts only below it.
		Run("move teemo 11 0.2", "hit teemo Creep");
		Assert.False(hero.isDead);
		Run("move teemo 11 0.1", "hit teemo MushRoom", "frames", "hit teemo Creep");
		// A large hero hit at 0.1 drops to small and loses its effect object instead of dying.
		Assert.Equal(PlayerController.StatePlayer.SmallPlayer, hero.statePlayer);
		Assert.False(hero.effect.activeSelf);
		Run("hit teemo Creep");
		// The shrink grants a spell of invincibility, so an immediate second hit does nothing;
		// after 102 frames it has run out.
		Assert.False(hero.isDead);
		Run("frames 102", "hit teemo Creep");
		Assert.True(hero.isDead);
	}

	[Fact]
	public void TouchingHomeShowsTheCompletePanelAndStoresTheLevelAsWon ()
	{
		PlayerPrefs.SetInt("3", 0);
		Load(3);
		Run("hit teemo Home", "frames");
		Assert.NotNull(GameObject.Find("LevelComplete"));
		Assert.NotNull(GameObject.Find("Next"));
		// Finishing scene 3 stores key "3" as 1, the key the level select reads for LockIcon3.
		Assert.Equal(1, PlayerPrefs.GetInt("3"));
	}

	[Fact]
	public void AMushroomMakesTheHeroLarge ()
	{
		PlayerController hero = Load(2);
		Run("hit teemo MushRoom", "frames");
		Assert.Equal(PlayerController.StatePlayer.LargePlayer, hero.statePlayer);
		Assert.True(hero.effect.activeSelf);
		Assert.Null(GameObject.Find("MushRoom"));
	}

	[Fact]
	public void ACoinAnimatesNearTheHeroAndScoresWithItsParticleWhenPicked ()
	{
		Load(2);
		Assert.True(Get<Animator>("Coin2").enabled);
		// Coin2, close to the hero, animates; Coin12 further off does not.
		Assert.False(Get<Animator>("Coin12").enabled);
		Run("hit Coin2 teemo", "frames");
		Assert.Equal(1, PlayerController.score);
		Assert.Null(GameObject.Find("Coin2"));
		Assert.Equal(1, Count("coinParticle(Clone)"));
	}

	[Fact]
	public void The50thCoinNotThe49thEnablesTheUlti ()
	{
		Load(2, score: 48);
		Run("hit Coin2 teemo");
		// The first pickup lifts the score from 48 to 49, still one short of 50.
		Assert.False(Get<UnityEngine.UI.Button>("BtUlti").interactable);
		Run("hit Coin3 teemo");
		Assert.True(Get<UnityEngine.UI.Button>("BtUlti").interactable);
	}

	[Fact]
	public void ABrickCoinScoresOnceAfterAFifthOfASecond ()
	{
		Load(2);
		Run("frames 10");
		Assert.Equal(0, PlayerController.score);
		// A longer frame ends the wait once, however many frames came before it.
		Application.RunFrame(0.1f);
		// The brick coin adds exactly one point, spawns one particle and removes itself.
		Assert.Equal(1, PlayerController.score);
		Assert.Equal(1, Count("coinParticle(Clone)"));
		Assert.Null(GameObject.Find("BrickCoin"));
	}

	[Fact]
	public void HudLabelsShowTheScoreAndTheWholeSecondsLeft ()
	{
		Load(2, score: 7);
		Run("frames 89");
		Assert.Equal(PlayerController.score.ToString(), Get<UILabel>("CoinLabel").text);
		// After about 1.5 seconds the clock label shows whole seconds only.
		Assert.Equal("298", Get<UILabel>("ClockLabel").text);
	}

	[Fact]
	public void EnemiesTurnAtAWallOrALedgeTheFlyerHopsAndTheBossFiresEvery2s ()
	{
		Load(2);
		Assert.Equal(4f, Velocity("FlyTurtle").y);
		Assert.True(Velocity("Creep").x < 0 && Velocity("Turtle").x < 0);
		// Creep at x 8.9 meets a wall and Turtle at x 14.1, height 3, meets a ledge; both then
		// walk right.
		Run("move Creep 8.9 0", "move Turtle 14.1 3", "frames");
		Assert.True(Velocity("Creep").x > 0 && Velocity("Turtle").x > 0);
		Run("frames 119");
		Assert.Equal(1, Count("BossBullet(Clone)"));
		Run("frames 122");
		// One boss bullet by about 120 frames, a second by about 241, matching a two-second
		// period.
		Assert.Equal(2, Count("BossBullet(Clone)"));
	}

	[Fact]
	public void AStompBouncesTheHeroKillsACreepOrAChuonChuonAndLeavesATurtlesShell ()
	{
		Load(2);
		Run("hit Foot Creep");
		Assert.Equal(8f, Velocity("teemo").y);
		Run("hit Foot Turtle", "hit Foot ChuonChuon", "frames");
		// A stomped Creep shows CreepDie and lingers 31 frames, while a ChuonChuon stays at height
		// 1 for about 62.
		Assert.Equal("CreepDie", Get<SpriteRenderer>("Creep").sprite.name);
		Assert.Equal(1f, GameObject.Find("ChuonChuon").transform.position.y);
		Assert.Null(GameObject.Find("Turtle"));
		// A stomped Turtle is replaced by a single Shell.
		Assert.Equal(1, Count("Shell(Clone)"));
		Run("frames 31");
		Assert.Null(GameObject.Find("Creep"));
		Run("frames 31");
		Assert.Null(GameObject.Find("ChuonChuon"));
	}

	[Fact]
	public void AStompedFlyerLosesItsWingsAndStompingNhimKillsTheHero ()
	{
		PlayerController hero = Load(2);
		Run("hit Foot FlyTurtle", "frames");
		// A stomped flyer switches to walking with the Turtle sprite.
		Assert.Equal(Enemy.ActivityState.Walk, Get<Enemy>("FlyTurtle").activityState);
		Assert.Equal("Turtle", Get<SpriteRenderer>("FlyTurtle").sprite.name);
		// Landed: the walker no longer hops.
		Get<Rigidbody2D>("FlyTurtle").velocity = new Vector2(0, 0);
		Run("frames");
		Assert.Equal(0f, Velocity("FlyTurtle").y);
		Run("hit Foot Nhim");
		// Nhim cannot be stomped; the foot contact kills the hero.
		Assert.True(hero.isDead);
	}

	[Fact]
	public void ABulletKillsACreepTheBossTakesTenAndNhimIgnoresThem ()
	{
		Load(2);
		Run("hit teemo MushRoom", "frames", "touch ButtonShot", "lift ButtonShot", "hit Bullet(Clone) Creep");
		Assert.Equal("die", State("Creep"));
		for (int i = 0; i < 9; i++)
			Run("hit Bullet(Clone) BigBoss", "hit Bullet(Clone) Nhim");
		// After nine hits the boss is still moving and Nhim is unaffected.
		Assert.Equal("move", State("BigBoss"));
		Assert.Equal("move", State("Nhim"));
		Run("hit Bullet(Clone) BigBoss", "hit Bullet(Clone) BigBoss");
		// Two more hits leave the boss's heal at 0 and its state at "die".
		Assert.Equal(0, Get<Enemy>("BigBoss").heal);
		Assert.Equal("die", State("BigBoss"));
	}

	[Fact]
	public void ABrickLeavesOnePushedShellOfATurtleAndRemovesACreep ()
	{
		Load(2);
		Run("hit Turtle Brick", "hit Creep Brick", "frames 3");
		Assert.Null(GameObject.Find("Turtle"));
		Assert.Equal(1, Count("Shell(Clone)"));
		// The brick knocks the new shell upward at 40, while the Creep lingers before being
		// removed.
		Assert.Equal(40f, Velocity("Shell(Clone)").y, 3);
		Run("frames 180");
		Assert.Null(GameObject.Find("Creep"));
	}

	[Fact]
	public void LeavingColliderLeftPutsAnEnemyToSleepAndColliderRightWakesIt ()
	{
		Load(2);
		Run("part Creep ColliderLeft");
		// Leaving ColliderLeft disables the Enemy script rather than destroying it.
		Assert.False(Get<Enemy>("Creep").enabled);
		Run("hit Creep ColliderRight");
		Assert.True(Get<Enemy>("Creep").enabled);
	}

	[Fact]
	public void TheUltiPutsASkillBesideEachEnemyThatIsGone03sLater ()
	{
		Load(2, score: 50);
		Run("click BtUlti");
		// With 50 points the ulti places six Skill particles, one beside each enemy.
		Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<ParticleScript>().Count(p => p.name.StartsWith("Skill")));
		Run("frames 19");
		Assert.Null(GameObject.Find("Creep"));
		Assert.Null(GameObject.Find("BigBoss"));
	}

	[Fact]
	public void AShellIsKickedAwayFromItsHitterSpinsAndIsGoneAfter3s ()
	{
		Load(2);
		Run("hit Foot Turtle", "frames", "hit Shell(Clone) Body", "frames");
		GameObject shell = GameObject.Find("Shell(Clone)");
		// Hit from its left, the shell is kicked right at 3 and spins.
		Assert.Equal(3f, Velocity("Shell(Clone)").x, 3);
		Assert.NotEqual(0f, shell.transform.rotation.eulerAngles.z);
		Run("frames 180");
		Assert.True(shell == null);
	}

	[Fact]
	public void TheFlowerLaserAlternatesAbout100Frames ()
	{
		Load(2);
		Run("frames 97");
		Assert.Null(GameObject.Find("Laser"));
		Run("frames 5");
		Assert.NotNull(GameObject.Find("Laser"));
		Run("frames 102");
		// The laser is hidden for about 100 frames, shown for about 100, then hidden again.
		Assert.Null(GameObject.Find("Laser"));
	}

	[Fact]
	public void EveryTwoSecondsARandomFishIsLaunchedUpwardFromMinus4 ()
	{
		Load(2);
		Run("frames 124");
		// Single throws unless exactly one of the two fish is moving up.
		Rigidbody2D launched = new[] { "Fish1", "Fish2" }.Select(Get<Rigidbody2D>).Single(fish => fish.velocity.y > 0);
		Assert.Equal(-4f, launched.transform.position.y);
	}

	[Fact]
	public void TheBackgroundScrollsWithTheHeroUnlessAWallIsAhead ()
	{
		Load(2);
		Run("touch ButtonRight", "frames 10");
		float offset = Get<Renderer>("Background").material.mainTextureOffset.x;
		// Ten frames of running right scroll the background texture by 0.6.
		Assert.Equal(0.6f, offset, 3);
		Run("move teemo 7 0", "frames 10", "lift ButtonRight");
		// With a wall ahead at x 7, further running leaves the offset as it was.
		Assert.Equal(offset, Get<Renderer>("Background").material.mainTextureOffset.x);
	}

	[Fact]
	public void TheBouncePadBouncesAStompingHero ()
	{
		Load(2);
		Run("hit BouncePad Foot");
		// The pad bounces the hero up at 8, the same speed as a stomp.
		Assert.Equal(8f, Velocity("teemo").y);
	}

	[Fact]
	public void AParticleIsGoneHalfASecondAfterItAppears ()
	{
		Load(2);
		Run("frames 45", "hit Coin2 teemo", "frames 30");
		Assert.Equal(1, Count("coinParticle(Clone)"));
		Run("frames 2");
		// A particle is still there after 30 frames and gone after 32, about half a second.
		Assert.Equal(0, Count("coinParticle(Clone)"));
	}
}
