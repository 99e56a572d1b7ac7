/*
 * Plays the game scene through the engine loop and checks what a run does. Each test opens the
 * menu, starts a run with spawning off unless asked, then places hazards, coins or pickups
 * relative to the player, advances time and asserts on objects found by name, on the singleton
 * instances and on PlayerPrefs. Engine.Run advances a number of seconds and Engine.Step a single
 * frame, so the durations in each test pick which moment of a delay, fade or move is checked.
 * Hazard and Spawned are the shared helpers: one stages a single collision frame, the other
 * collects which kinds a generator makes at a given coin total.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : GameTest
{
	static Vector3 PlayerAt => Find("Player").transform.position;

	// Places a hazard on the player and runs the frame in which they meet.
	static GameObject Hazard(string prefab, string tag)
	{
		GameObject hazard = Place(prefab);
		hazard.tag = tag;
		// A Bullet would fly off the placed spot before the next frame; zero speed keeps it on the
		// player, so the following step produces the hit.
		if (hazard.GetComponent<Bullet>() is Bullet bullet) bullet.speed = 0;
		Engine.Step();
		return hazard;
	}

	/// <summary>
	/// Sets the run's coin total, calls the generator forty times and returns the distinct names of
	/// the new root objects; forty calls under the seed set in GameTest give each kind allowed at
	/// that total a chance to appear.
	/// </summary>
	static HashSet<string> Spawned(string generator, int coins)
	{
		mainUIScript.instance.Coins = coins;
		// The roots are copied first, because Except needs the set as it was before the calls.
		List<GameObject> before = Engine.Roots.ToList();
		for (int i = 0; i < 40; i++) Send("GameManager", generator);
		// Stripping "(Clone)" lets a spawned "bird(Clone)" compare equal to the prefab name
		// "bird".
		return Engine.Roots.Except(before).Select(o => o.name.Replace("(Clone)", "")).ToHashSet();
	}

	[Fact]
	public void G1_ThePlaneFliesTheJumperFallsThenTheRunStarts()
	{
		OpenMenu();
		Send("Menu", "newGameBtnClicked");
		// Two seconds after the click the plane is still crossing and the faller is hidden; one
		// more second shows the faller, and four more end the fall at y 6 with the run started and
		// the slider sized to suit 1's 79 HP.
		Engine.Run(2);
		Assert.InRange(Find("Plane").transform.position.x, 0, 6.9f);
		Assert.False(Shown("FallingAnim"));
		Engine.Run(1);
		Assert.True(Shown("FallingAnim"));
		Assert.False(Shown("ParachuteButton"));
		Assert.False(gameManager.instance.startSpawn);
		Engine.Run(4);
		Assert.Equal(6, Find("FallingAnim").transform.position.y, 3);
		Assert.True(Shown("ParachuteButton"));
		Assert.True(Shown("Timer"));
		Assert.True(gameManager.instance.startSpawn);
		Assert.True(swipeDetection.instance.startSwipe);
		Assert.True(Shown("Suit1"));
		Assert.True(Shown("Pack1"));
		Assert.Equal(79, mainUIScript.instance.playerHealthSlider.maxValue);
	}

	[Fact]
	public void G2_SpawnedThingsRiseByTheirKindAndGoAtTheEndOfTheirPath()
	{
		OpenMenu();
		StartRun(spawning: true);
		Engine.Run(4);
		Assert.Contains(Engine.Roots, o => o.name == "bird(Clone)");
		Assert.Contains(Engine.Roots, o => o.name == "cloud(Clone)");
		// Spawning is stopped so that only the three placed objects are measured.
		gameManager.instance.startSpawn = false;
		GameObject plain = Place("bat", 3, -7), bird = Place("bird", -3, -7), coin = Place("Coin", 0, -7);
		Engine.Run(1);
		// The bat keeps its x while the bird has moved sideways, and after one second the coin has
		// risen less far than the bat.
		Assert.Equal(3, plain.transform.position.x, 3);
		Assert.InRange(plain.transform.position.y, -1.4f, -1.1f);
		Assert.NotEqual(-3, bird.transform.position.x, 3);
		Assert.InRange(coin.transform.position.y, -0.9f, -0.5f);
		// 3.1 more seconds take the bat past the end of its path, where it is removed, while the
		// coin is still there.
		Engine.Run(3.1f);
		Assert.DoesNotContain(plain, Engine.Roots);
		Assert.Contains(coin, Engine.Roots);
	}

	[Fact]
	public void MoreKindsSpawnAsTheCoinsPassTheThresholds()
	{
		OpenMenu();
		StartRun(spawning: true);
		// Zero coins allow only birds, six add bats and 21 give five enemy kinds; obstacles go
		// from clouds alone to four kinds at 16.
		Assert.Equal(new[] { "bird" }, Spawned("generateEnemy", 0));
		Assert.Equal(new[] { "bat", "bird" }, Spawned("generateEnemy", 6).OrderBy(n => n));
		Assert.Equal(5, Spawned("generateEnemy", 21).Count);
		Assert.Equal(new[] { "cloud" }, Spawned("generateObstacles", 0));
		Assert.Equal(4, Spawned("generateObstacles", 16).Count);
		Assert.Equal(new[] { "Coin", "shield" }, Spawned("generateCoins", 0).OrderBy(n => n));
		Assert.False(Shown("LevelUpSound"));
		// Reaching five coins shows LevelUpSound on the next frame, and it is hidden again within
		// 2.1 seconds.
		mainUIScript.instance.Coins = 5;
		Engine.Step();
		Assert.True(Shown("LevelUpSound"));
		Send("GameManager", "generateEnemy");
		mainUIScript.instance.Coins = 6;
		Engine.Run(2.1f);
		Assert.False(Shown("LevelUpSound"));
		// At ten coins the generator call itself shows the sound, with no frame in between.
		mainUIScript.instance.Coins = 10;
		Send("GameManager", "generateEnemy");
		Assert.True(Shown("LevelUpSound"));
	}

	[Fact]
	public void G3_ASwipeMovesThePlayerAtTheParachutesSpeedAndWrapsAtTheEdge()
	{
		OpenMenu();
		Send("Menu", "newGameBtnClicked");
		// Three seconds after the click the fall has not ended, so a swipe leaves x at 0.
		Engine.Run(3);
		Program.Swipe(-1);
		Engine.Run(1);
		Assert.Equal(0, PlayerAt.x);
		WaitForTheFall();
		Program.Swipe(-1);
		Assert.True(Shown("RightSwipe1"));
		Assert.False(Shown("Suit1"));
		Engine.Run(0.5f);
		// Half a second covers only part of the two-unit move, which is complete after one second,
		// when the swipe sprite gives way to the suit again.
		Assert.InRange(PlayerAt.x, -1.7f, -1.4f);
		Engine.Run(0.5f);
		Assert.Equal(-2, PlayerAt.x, 3);
		Assert.True(Shown("Suit1"));
		Assert.False(Shown("RightSwipe1"));
		// A second left swipe from -2 comes out near the right edge, at about 3.
		Program.Swipe(-1);
		Engine.Run(1);
		Assert.InRange(PlayerAt.x, 2.9f, 3.2f);
		Program.Swipe(1);
		Assert.True(Shown("LeftSwipe1"));
	}

	[Fact]
	public void G4_TheParachuteButtonOpensTheParachute()
	{
		OpenMenu();
		StartRun();
		Send("SwipeDetection", "openParachute");
		Assert.True(swipeDetection.instance.parachuteOpen);
		Assert.False(Shown("ParachuteButton"));
		Assert.False(Shown("JumpAnim"));
		Assert.True(Shown("OpenSuit1") && Shown("Canopy1") && Shown("Guns"));
	}

	[Fact]
	public void G5_ShotsFireTheWeaponsBulletAndKillAnEnemyWhenItsHealthIsGone()
	{
		OpenMenu();
		StartRun();
		Send("SwipeDetection", "openParachute");
		GameObject enemy = Place("bat", 0, -6);
		moveUpItween mover = enemy.GetComponent<moveUpItween>();
		Send("Player", "Shoot");
		// The first bullet spawns half a unit below the player.
		Assert.Equal(PlayerAt.y - 0.5f, Find("Bullet1(Clone)").transform.position.y, 3);
		Assert.True(Shown("ShotSound1"));
		// 0.45 s lets the bullet reach the bat six units below; the hit removes the bullet, leaves
		// health 2 and shows the hit effect for under 0.1 s.
		Engine.Run(0.45f);
		Assert.False(Shown("ShotSound1"));
		Assert.Equal(2, mover.health);
		Assert.Null(Find("Bullet1(Clone)"));
		Assert.True(mover.obsEnmHitEffect.activeInHierarchy);
		Engine.Run(0.1f);
		Assert.False(mover.obsEnmHitEffect.activeInHierarchy);
		// The second hit kills: the die animation shows, the SpriteRenderer is removed and the
		// object is gone within a second.
		Send("Player", "Shoot");
		Engine.Run(0.4f);
		Assert.True(mover.dieAnim[0].activeInHierarchy);
		Assert.Null(enemy.GetComponent<SpriteRenderer>());
		Engine.Run(1);
		Assert.DoesNotContain(enemy, Engine.Roots);
	}

	[Fact]
	public void G6_CoinsCountAndAShieldTurnsCollisionsOffForFiveSeconds()
	{
		OpenMenu();
		StartRun();
		GameObject coin = Place("Coin");
		Engine.Step();
		Assert.Equal(1, mainUIScript.instance.Coins);
		Assert.True(AudioManager.instance.coinSound.isPlaying);
		Assert.True(coin.transform.GetChild(0).gameObject.activeInHierarchy);
		Assert.False(coin.GetComponent<SpriteRenderer>().enabled);
		Place("shield");
		Engine.Step();
		// The Coins text still reads 1 in the frame the shield is taken.
		Assert.Equal("1", TextOf("Coins"));
		Assert.False(Find("Player").GetComponent<BoxCollider2D>().enabled);
		Assert.True(Shown("ShieldEffect1") && Shown("ShieldEffect2"));
		Assert.True(AudioManager.instance.shieldSound.isPlaying);
		Assert.Equal(0.2f, scrollBG.instanceScrollBg.speed, 3);
		Place("Coin");
		// While the collider is off, a coin placed on the player is not collected; the first coin
		// is removed within 2.1 s.
		Engine.Run(2.1f);
		Assert.Equal(1, mainUIScript.instance.Coins);
		Assert.DoesNotContain(coin, Engine.Roots);
		// Three more seconds pass the five-second shield, restoring the collider and scroll speed
		// 0.1 from 0.2.
		Engine.Run(3);
		Assert.True(Find("Player").GetComponent<BoxCollider2D>().enabled);
		Assert.False(Shown("ShieldEffect1"));
		Assert.Equal(0.1f, scrollBG.instanceScrollBg.speed, 3);
		Place("Coin");
		Engine.Step();
		Assert.Equal(2, mainUIScript.instance.Coins);
	}

	[Theory]
	[InlineData("bat", "harmful", 10)]
	[InlineData("fireball", "fireball", 20)]
	[InlineData("Bullet1", "bullet_E", 10)]
	public void G7_WithTheParachuteOpenAHitCostsHealthAndAHitAtTheHealthEndsTheRun(string prefab, string tag, int damage)
	{
		OpenMenu();
		StartRun();
		Send("SwipeDetection", "openParachute");
		Hazard(prefab, tag);
		// Suit 1 starts at 79, so a hit leaves 69 or 59; the slider follows within 0.25 s, while
		// the suit's green channel drops to 0 and is back to 1 by 0.75 s.
		Assert.Equal(79 - damage, mainUIScript.instance.health);
		Engine.Run(0.25f);
		Assert.Equal(79 - damage, mainUIScript.instance.playerHealthSlider.value);
		Assert.Equal(0, Find("OpenSuit1").GetComponent<SpriteRenderer>().color.g, 2);
		Engine.Run(0.5f);
		Assert.Equal(1, Find("OpenSuit1").GetComponent<SpriteRenderer>().color.g, 2);
		// Health equal to the damage makes the next hit leave exactly 0, which ends the run.
		mainUIScript.instance.health = damage;
		Hazard(prefab, tag);
		Assert.Equal(0, mainUIScript.instance.health);
		Engine.Run(2);
		Assert.True(Shown("GameOverPanel"));
	}

	[Theory]
	[InlineData("bat", "harmful")]
	[InlineData("fireball", "fireball")]
	[InlineData("Bullet1", "bullet_E")]
	public void G7_WithTheParachuteClosedAnyHitEndsTheRun(string prefab, string tag)
	{
		OpenMenu();
		StartRun();
		Hazard(prefab, tag);
		// With the parachute closed, health is untouched; the run ends instead, and the shoot
		// button is hidden between 0.2 and 1.1 seconds.
		Assert.Equal(79, mainUIScript.instance.health);
		Assert.Null(Find("Suit1").GetComponent<Animator>());
		Engine.Run(0.2f);
		Assert.False(Shown("JumpAnim"));
		Assert.True(Shown("ShootButton"));
		Engine.Run(0.9f);
		Assert.False(Shown("ShootButton"));
	}

	[Fact]
	public void G8_GameOverShowsTheRunAndAddsItsCoinsToTheSavedTotal()
	{
		// 120 saved coins plus 15 from the run give the 135 saved at game over.
		Saved(120);
		OpenMenu();
		StartRun();
		Engine.Run(3);
		mainUIScript.instance.Coins = 15;
		Hazard("bat", "harmful");
		Hazard("fireball", "fireball");
		Engine.Run(1.05f);
		Assert.False(Shown("ShootButton"));
		Assert.True(Shown("Puff"));
		Assert.False(Shown("Timer"));
		Assert.True(Shown("GameOverSound"));
		Assert.False(gameManager.instance.startSpawn);
		Assert.False(swipeDetection.instance.startSwipe);
		Assert.Equal(135, PlayerPrefs.GetInt("TotalCoins"));
		// A hit after game over does not bring the panel early; it appears 1.7 s later with the
		// run's coins and score.
		Hazard("bat", "harmful");
		Assert.False(Shown("GameOverPanel"));
		Engine.Run(1.7f);
		Assert.False(Shown("Player"));
		Assert.True(Shown("GameOverPanel"));
		Assert.Equal("15", TextOf("RunCoins"));
		Assert.Equal("4", TextOf("Score"));
		Send("GameUI", "menuScene");
		Engine.Run(2.2f);
		Assert.Equal("135", TextOf("TotalCoins"));
	}

	[Fact]
	public void G9_PauseStopsTimeAndResumeGoesOn()
	{
		OpenMenu();
		StartRun();
		Engine.Run(1.5f);
		Send("GameUI", "onPauseBtn");
		Assert.True(Shown("PausePanel"));
		// The timer read 1 at 1.5 s; it stays 1 through two paused seconds and reaches 2 one
		// second after resuming.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("ClickSound").GetComponent<AudioSource>().isPlaying);
		Engine.Run(2);
		Assert.Equal("1", TextOf("Time"));
		Send("GameUI", "backToScene");
		Assert.False(Shown("PausePanel"));
		Engine.Run(1);
		Assert.Equal("2", TextOf("Time"));
	}

	[Fact]
	public void G10_RestartReloadsTheGameAndMenuLoadsTheMenu()
	{
		OpenMenu();
		StartRun();
		mainUIScript first = mainUIScript.instance;
		Send("GameUI", "onPauseBtn");
		Send("GameUI", "restartBtn");
		Engine.Step();
		Assert.Equal(1, Time.timeScale);
		// A new mainUIScript instance shows that the scene was reloaded; the timer is hidden again
		// because the intro replays.
		Assert.NotSame(first, mainUIScript.instance);
		Assert.False(Shown("Timer"));
		Send("GameUI", "menuScene");
		Engine.Step();
		Assert.NotNull(Find("Menu"));
		Assert.Null(Find("GameUI"));
		// "banner" is read from the console output that GameTest captures.
		Assert.Contains("banner", output.ToString());
	}

	[Fact]
	public void G11_SoundOffMutesAndSoundOnSetsPointEight()
	{
		OpenMenu();
		StartRun();
		Send("GameUI", "soundOnOffClicked");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Shown("SoundOff"));
		Assert.False(Shown("SoundOn"));
		Send("GameUI", "soundOnOffClicked");
		Assert.Equal(0.8f, AudioListener.volume);
		Assert.True(Shown("SoundOn"));
	}

	[Fact]
	public void G12_ShareSendsTheShareTextThroughTheShareIntent()
	{
		OpenMenu();
		StartRun();
		Send("GameUI", "ShareButton");
		// started holds the last intent handed to the Android activity.
		AndroidJavaObject intent = AndroidJavaObject.started;
		Assert.Equal("ACTION_SEND", intent.action);
		Assert.Equal("text/plain", intent.type);
		Assert.Equal(mainUIScript.instance.textToShare, intent.extras["EXTRA_TEXT"]);
	}

	[Fact]
	public void G13_TheTimerCountsTheRun()
	{
		OpenMenu();
		StartRun();
		Engine.Step();
		Assert.Equal("0", TextOf("Time"));
		Engine.Run(2.5f);
		// The timer shows whole seconds, so 2.5 seconds reads 2.
		Assert.Equal("2", TextOf("Time"));
	}

	[Fact]
	public void G14_TheOverlayFadesOutAtEachSceneAndFadeInTurnsItBlack()
	{
		Engine.Load("Level1_menu");
		Engine.Run(0.1f);
		UnityEngine.UI.Image fade = Find("Fade").GetComponent<UnityEngine.UI.Image>();
		// The overlay fades out after each scene load and is disabled once done; fadeInFunction
		// turns it opaque over two seconds.
		Assert.True(fade.enabled && fade.color.a < 1);
		Engine.Run(2);
		Assert.False(fade.enabled);
		Send("Menu", "newGameBtnClicked");
		Engine.Run(1.1f);
		Assert.True(fade.enabled && fade.color.a < 1);
		Engine.Run(2);
		Assert.False(fade.enabled);
		Send("Fade", "fadeInFunction");
		Engine.Run(2);
		Assert.True(fade.enabled && fade.color.a >= 0.99f);
	}
}
