/*
 * Drives the whole game through Play's helpers. Boot redirects standard output to a log file so
 * Play.Told can read back every UIBinding line. Round boots and waits out the countdown, and
 * Place, Catch and Park move pooled drops by hand. Game.Command sends "wait", "press", "release"
 * and "click" lines and Host.Frames steps single frames, so each test advances time itself before
 * asserting. Play looks up the manager, hero and HUD by tag on every access, so after a restart
 * they resolve to the new scene's objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of the game, played from play/'s scenes and prefabs with the player's input lines.
public class GameTests
{
	/// <summary>
	/// Single throws unless exactly one HUD button has that name, so a renamed button fails the
	/// test instead of reading as hidden.
	/// </summary>
	static bool Shown(string name) =>
		new[] { Play.hud.goButtonPlayPause, Play.hud.goResume, Play.hud.goQuit, Play.hud.goRestart }.Single(b => b.name == name).activeInHierarchy;

	[Fact]
	public void BootShowsTheSplashScreenThenFadesIntoTheGameScene()
	{
		// Waiting 2.9 seconds instead of Boot's default 3.1 stops just before the splash hands
		// over, so no GameSceneManager exists yet and the only line told is the splash activation.
		Play.Boot("1", "2.9");
		Assert.Equal("[iOS UI] activateUIWithController SplashScreen_1\n", Play.Told);
		Assert.Null(GameObject.FindGameObjectWithTag("GameSceneManager"));
		GameObject splash = GameObject.FindGameObjectWithTag("SceneManager");

		// At 3.1 seconds in total the game scene is up, the splash object has survived the load
		// and one AutoFade is still running; one more second and none is left.
		Game.Command("wait 0.2");
		Assert.Equal(GameState.StartGame, Play.manager.gameState);
		Assert.Same(splash, GameObject.FindGameObjectWithTag("SceneManager"));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AutoFade)));
		Game.Command("wait 1");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(AutoFade)));
	}

	[Fact]
	public void GameSceneTakesStageAndCostumeAndFillsHiddenPools()
	{
		Play.Boot();
		GameSceneManager m = Play.manager;
		MeshRenderer[] pool = m.gameObject.GetComponentsInChildren<MeshRenderer>();

		// Stage and costume are the values Boot passes to Game.Setup, and 3.9 is the base speed
		// that the haste, freeze and bomb tests compare against.
		Assert.Equal(("1", "Altair"), (m.currentStage, m.heroCostume));
		Assert.Equal(3.9f, Play.info.GetSpeed());
		// The pool holds 13 drops (3 bombs, 8 cakes, 1 coin, 1 pill) and every one is built
		// hidden; four of the cakes use the dropPieChoco texture.
		Assert.Equal("Bomb Bomb Bomb Cake Cake Cake Cake Cake Cake Cake Cake Coin Pill", string.Join(" ", pool.Select(r => r.tag).OrderBy(t => t)));
		Assert.DoesNotContain(pool, r => r.enabled);
		Assert.Equal(4, pool.Count(r => Play.Texture(r.gameObject) == "dropPieChoco"));
		// Stage 1 has five night layers in list order, and z falls by one per layer from 14 to 10.
		Assert.Equal(new[] { "mainBG_night_1 14", "mainBG_night_2 13", "mainBG_night_3 12", "mainBG_night_4 11", "mainBG_night_5 10" },
			m.listLayerTransform.Cast<Transform>().Select(t => Play.Texture(t.gameObject) + " " + t.position.z));
	}

	/// <summary>
	/// Each row gives the stage, its time limit in seconds, the cake and combo targets, the layer
	/// count and the objective text. A target of -1 is left out of the text, and stage "9" has zero
	/// targets and no objective text at all.
	/// </summary>
	[Theory]
	[InlineData("1", 120, 50, -1, 5, "Mission Objective \nCakes: 1/50")]
	[InlineData("2", 150, -1, 20, 2, "Mission Objective \nCombo: 0/20")]
	[InlineData("3", 180, 100, 25, 3, "Mission Objective \nCakes: 1/100 \nCombo: 0/25")]
	[InlineData("4", 360, 250, 40, 3, "Mission Objective \nCakes: 1/250 \nCombo: 0/40")]
	[InlineData("9", 60, 0, 0, 0, null)]
	public void EachStageHasItsLimitTargetsLayersAndObjective(string stage, int limit, int cake, int combo, int layers, string objective)
	{
		Play.Round(stage);
		// One AddCake makes the label read 1/target, which shows that it tracks the live count.
		// After the countdown and half a second of play, the timer reads one less than the limit,
		// for example "Time: 119" for stage 1's 120.
		Play.info.AddCake();
		Game.Command("wait 0.5");
		GameSceneManager m = Play.manager;

		Assert.Equal((cake, combo, layers), (m.missionCake, m.missionCombo, m.listLayerTransform.Count));
		Assert.Equal(objective, Play.hud.goLabelObjective.GetComponent<GUIText>().text);
		Assert.Equal("Time: " + (limit - 1), Play.hud.goLabelTimer.GetComponent<GUIText>().text);
	}

	[Fact]
	public void PressCountsDownThreeTwoOneThenTheRoundBegins()
	{
		Play.Boot();
		GUIText count = Play.manager.countDownTimer.GetComponent<GUIText>();
		// The press starts the countdown. Each pass samples 0.1 s into a second and then waits out
		// the other 0.9 s, so the three samples land on 3, 2 and 1.
		Game.Command("press 0 0");
		var shown = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			Game.Command("wait 0.1");
			shown.Add(Play.manager.gameState + " " + count.text);
			Game.Command("wait 0.9");
		}
		Assert.Equal(new[] { "WillBeginRound 3", "WillBeginRound 2", "WillBeginRound 1" }, shown);

		// At 3.1 s after the press the round is playing, the countdown object is destroyed (a
		// destroyed UnityEngine.Object converts to false) and the clock has started down from 120.
		Game.Command("wait 0.1");
		Assert.Equal(GameState.Playing, Play.manager.gameState);
		Assert.False(Play.manager.countDownTimer);
		Assert.True(Play.manager.mRemainingTime < 120);
		// The mission-start board stays up for about three seconds: it is still shown at 2.8 s and
		// hidden 0.3 s later.
		MeshRenderer popup = Play.manager.gameObject.GetComponentsInChildren<MeshRenderer>().Single(r => Play.Texture(r.gameObject) == "board_missionStart");
		Assert.True(popup.enabled);
		Game.Command("wait 2.8");
		Assert.True(popup.enabled);
		Game.Command("wait 0.3");
		Assert.False(popup.enabled);
	}

	[Fact]
	public void DropsSpawnOneASecondAtTheTopAndFallWhileShown()
	{
		// Passing false for quiet keeps the scene's own drop rate, so the loop spawns by itself;
		// Single checks that exactly one drop is shown after a second.
		Play.Round("1", false);
		Game.Command("wait 1");
		GameObject drop = Play.manager.listDrops.Cast<GameObject>().Single(d => d.renderer.enabled);
		Vector3 start = drop.transform.position;
		Assert.InRange(start.x, -6, 6);
		Assert.InRange(start.y, 6, 7);

		Game.Command("wait 0.5");
		// In half a second the drop falls 1 to 2.5 units and turns. Once its renderer is hidden it
		// no longer moves.
		Assert.InRange(start.y - drop.transform.position.y, 1, 2.5f);
		Assert.NotEqual(Quaternion.identity, drop.transform.localRotation);
		drop.renderer.enabled = false;
		Vector3 hidden = drop.transform.position;
		Game.Command("wait 0.25");
		Assert.Equal(hidden, drop.transform.position);

		// Parking every tag leaves no hidden drop for the loop to reuse, so after 2 s nothing has
		// been respawned below y 990.
		Play.Park("Cake", "Coin", "Pill", "Bomb");
		Game.Command("wait 2");
		Assert.DoesNotContain(Play.manager.listDrops.Cast<GameObject>(), d => d.transform.position.y < 990);
	}

	[Fact]
	public void DropTableGivesCakesPillsBombsAndCoinsInItsShares()
	{
		Play.Round("1", false);
		// The high rate makes the loop spawn often. Each frame, every shown drop is counted and
		// hidden again so the pool never runs dry, and 3000 frames give enough samples for the
		// share bands below.
		Play.manager.dropRate = 120;
		Game.Command("wait 1");
		var count = new Dictionary<string, int> { ["Cake"] = 0, ["Pill"] = 0, ["Bomb"] = 0, ["Coin"] = 0 };
		for (int i = 0; i < 3000; i++)
		{
			Host.Frames(1);
			foreach (GameObject drop in Play.manager.listDrops.Cast<GameObject>().Where(d => d.renderer.enabled))
			{
				count[drop.tag]++;
				drop.renderer.enabled = false;
			}
		}
		// The sum is a float so the ratios below divide as floats and don't truncate to zero.
		float all = count.Values.Sum();

		Assert.InRange(count["Cake"] / all, 0.6f, 0.75f);
		Assert.InRange(count["Pill"] / all, 0.15f, 0.25f);
		Assert.InRange(count["Bomb"] / all, 0.07f, 0.15f);
		Assert.InRange(count["Coin"] / all, 0.005f, 0.045f);
	}

	[Fact]
	public void HeroRunsTowardThePointerAndIdlesWhenReleased()
	{
		Play.Round();
		GameObject hero = Play.hero;
		Transform layer = (Transform)Play.manager.listLayerTransform[0];
		// Holding left for 0.5 s at speed 3.9 moves the hero 3.9 × 0.5 = 1.95 units from x 0. A
		// scale of -2 faces it left, the first layer shifts the other way, the run frames play at
		// 15 FPS and its audio is unmuted.
		Game.Command("press -6 -4.5");
		Game.Command("wait 0.5");
		Assert.Equal(-1.95f, hero.transform.position.x, 2);
		Assert.Equal(-2, hero.transform.localScale.x);
		Assert.True(layer.position.x > 0);
		Assert.Equal(StateAction.Running, hero.GetComponent<StateHandler>().currentState);
		Assert.StartsWith("player_run_0_", Play.Texture(hero));
		Assert.Equal(15, hero.GetComponent<AnimationFrames>().FPS);
		Assert.False(hero.audio.mute);

		// Releasing returns the hero to idle frames and mutes its audio.
		Game.Command("release");
		Game.Command("wait 0.5");
		Assert.Equal(StateAction.Idle, hero.GetComponent<StateHandler>().currentState);
		Assert.StartsWith("player_idle_0_", Play.Texture(hero));
		Assert.True(hero.audio.mute);

		// Half a second to the right brings the hero back 1.95 units to x 0 and faces it right
		// with scale 2, and the layer returns to x 0 with it.
		Game.Command("press 6 -4.5");
		Game.Command("wait 0.5");
		Assert.Equal(0, hero.transform.position.x, 2);
		Assert.Equal(2, hero.transform.localScale.x);
		Assert.Equal(0, layer.position.x, 2);
	}

	[Fact]
	public void SpeedMultiplierBelowZeroStopsTheHero()
	{
		Play.Round();
		// A negative multiplier leaves the hero where it is rather than moving it backwards.
		Play.info.speedMultiplier = -0.5f;
		Game.Command("press -6 -4.5");
		Game.Command("wait 0.5");
		Assert.Equal(0, Play.hero.transform.position.x);
	}

	[Fact]
	public void CatchingCakesBuildsACombo()
	{
		Play.Round();
		GameObject comboText = Play.hero.GetComponent<HeroController>().comboText;
		// Three catches build a streak of 3 without showing the combo text; the fourth catch is
		// the first to show it.
		for (int i = 0; i < 3; i++)
			Play.Catch("Cake");
		Assert.False(comboText.renderer.enabled);

		// The hero is still at x 0 after Round's press at x 0, so a cake at (0, -4.5) is caught.
		// It is counted, setCombo 4 is told, and the cake is hidden, parked at (10, 10, -1) and
		// plays its sound.
		GameObject cake = Play.Place("Cake", 0, -4.5f);
		Game.Command("wait 0.1");
		Assert.Equal((4, 4), (Play.info.mTotalCake, Play.info.mcomboStreak));
		Assert.EndsWith("[iOS UI] setCombo 4\n", Play.Told);
		Assert.Equal("4 CAKE COMBO!!!", comboText.GetComponent<TextMesh>().text);
		Assert.True(comboText.renderer.enabled);
		Assert.False(cake.renderer.enabled);
		Assert.Equal(new Vector3(10, 10, -1), cake.transform.position);
		Assert.True(cake.audio.isPlaying);

		// Two seconds later the text is hidden again, near y -2.5.
		Game.Command("wait 2");
		Assert.False(comboText.renderer.enabled);
		Assert.InRange(comboText.transform.position.y, -2.6f, -2.4f);

		// A coin adds to the coin total and leaves the streak at 4.
		Play.Catch("Coin");
		Assert.Equal((1, 4), (Play.info.mTotalCoin, Play.info.mcomboStreak));
	}

	[Fact]
	public void MissedCakeBreaksTheComboAndIsParked()
	{
		Play.Round();
		int missed = 0;
		// MissedCakeEvent is static, so the handler is removed in finally to keep a failed assert
		// from leaving it attached for later tests.
		MissedCakeEvent count = () => missed++;
		CakeController.MissedCakeEvent += count;
		try
		{
			for (int i = 0; i < 3; i++)
				Play.Catch("Cake");
			// At x 5, away from the hero, and at y -5.4 the cake falls to the floor. That resets
			// the streak to 0, raises the event once, shows the breaker text and parks the cake.
			GameObject cake = Play.Place("Cake", 5, -5.4f);
			Game.Command("wait 0.2");

			Assert.Equal((0, 1), (Play.info.mcomboStreak, missed));
			Assert.EndsWith("[iOS UI] setCombo 0\n", Play.Told);
			Assert.Equal("C-C-C-COMBO BREAKER!!!", Play.hero.GetComponent<HeroController>().comboText.GetComponent<TextMesh>().text);
			Assert.False(cake.renderer.enabled);
			Assert.Equal(new Vector3(10, 10, -1), cake.transform.position);
		}
		finally { CakeController.MissedCakeEvent -= count; }

		// A missed coin is parked too, but it adds no coin and leaves the streak of 1 from the
		// cake just caught.
		Play.Catch("Cake");
		GameObject coin = Play.Place("Coin", 5, -5.4f);
		Game.Command("wait 0.2");
		Assert.Equal((1, 0), (Play.info.mcomboStreak, Play.info.mTotalCoin));
		Assert.Equal(new Vector3(10, 10, -1), coin.transform.position);
	}

	[Fact]
	public void BombOnTheHeroTakesALifeEndsHasteAndAtNoLivesTheRound()
	{
		Play.Round();
		// The pill starts haste and the cake makes a streak of 1. Within two frames the bomb takes
		// a life (3 to 2), clears the streak, ends haste and restores speed 3.9, and setCombo is
		// told before setHP.
		Play.Catch("Pill");
		Game.Command("wait 0.5");
		Play.Catch("Cake");
		GameObject bomb = Play.Place("Bomb", 0, -4.5f);
		Host.Frames(2);

		Assert.Equal((2, 0), (Play.info.mLife, Play.info.mcomboStreak));
		Assert.Equal(EffectMode.Normal, Play.hero.GetComponent<StateHandler>().currentMode);
		Assert.Equal(3.9f, Play.info.GetSpeed());
		Assert.EndsWith("[iOS UI] setCombo 0\n[iOS UI] setHP 2\n", Play.Told);
		Assert.Equal("bomb_explosionAir_1", Play.Texture(bomb));
		// After the air explosion the bomb is hidden and put back at y 7.
		Game.Command("wait 0.5");
		Assert.False(bomb.renderer.enabled);
		Assert.Equal(7, bomb.transform.position.y);

		// The next bomb leaves one life and the round still playing; the last one takes it to 0
		// and ends the round.
		Play.Catch("Bomb");
		Assert.Equal(GameState.Playing, Play.manager.gameState);
		Play.Catch("Bomb");
		Assert.Equal(0, Play.info.mLife);
		Assert.Equal(GameState.EndRound, Play.manager.gameState);
	}

	[Fact]
	public void BombOnTheFloorExplodesWithGroundFramesAndRearmsHidden()
	{
		Play.Round();
		// A bomb reaching y -4.95 at x 5, away from the hero, shows only ground explosion frames.
		// After 60 frames it is hidden at y 7 and no life is lost.
		GameObject bomb = Play.Place("Bomb", 5, -4.95f);
		var shown = new HashSet<string>();
		for (int i = 0; i < 60; i++)
		{
			Host.Frames(1);
			shown.Add(Play.Texture(bomb));
		}

		Assert.Contains("bomb_explosionGround_1", shown);
		Assert.DoesNotContain("bomb_explosionAir_1", shown);
		Assert.False(bomb.renderer.enabled);
		Assert.Equal(7, bomb.transform.position.y);
		Assert.Equal(3, Play.info.mLife);
	}

	[Fact]
	public void HastePillTransformsDoublesSpeedForTenSecondsAndExtends()
	{
		Play.Round();
		StateHandler state = Play.hero.GetComponent<StateHandler>();
		GameObject popup = Play.hero.GetComponent<HeroController>().popup;
		// Within three frames of the catch the hero is transforming into SpeedUp mode with smoke
		// frames and the haste board shown. Pressing during the transform doesn't move it.
		Play.Place("Pill", 0, -4.5f);
		Host.Frames(3);
		Assert.Equal((StateAction.Transforming, EffectMode.SpeedUp), (state.currentState, state.currentMode));
		Assert.StartsWith("smoke_", Play.Texture(Play.hero));
		Assert.Equal("board_hasteMode", Play.Texture(popup));
		Assert.True(popup.renderer.enabled);
		Game.Command("press -6 -4.5");
		Host.Frames(2);
		Assert.Equal(0, Play.hero.transform.position.x);

		// Once the transform is over the speed is 2 × 3.9 = 7.8 and the haste run frames play at
		// 20 FPS.
		Game.Command("wait 0.5");
		Assert.Equal(7.8f, Play.info.GetSpeed());
		Assert.StartsWith("player_run_haste_0_", Play.Texture(Play.hero));
		Assert.Equal(20, Play.hero.GetComponent<AnimationFrames>().FPS);
		Game.Command("release");
		Game.Command("wait 4.5");
		// A second pill during haste extends it instead of transforming again, shown by the poof
		// and "EXTENDED!!!".
		Play.Place("Pill", Play.hero.transform.position.x, -4.5f);
		Host.Frames(2);
		Assert.NotEqual(StateAction.Transforming, state.currentState);
		Assert.True(Play.hero.GetComponent<HeroController>().poof.renderer.enabled);
		Assert.Equal("EXTENDED!!!", Play.hero.GetComponent<HeroController>().comboText.GetComponent<TextMesh>().text);

		// Haste is still on 9.8 s after the extension and off 0.3 s later, so the extension
		// restarts the ten seconds. Had the first pill's time run on, haste would have ended about
		// five seconds after the extension.
		Game.Command("wait 9.8");
		Assert.Equal(EffectMode.SpeedUp, state.currentMode);
		Game.Command("wait 0.3");
		Assert.Equal(EffectMode.Normal, state.currentMode);
		Assert.Equal("board_normalMode", Play.Texture(popup));
		Assert.Equal(3.9f, Play.info.GetSpeed());
	}

	[Fact]
	public void ChangingToTheModeAlreadySetDoesNothing()
	{
		Play.Round();
		StateHandler state = Play.hero.GetComponent<StateHandler>();
		// Asking for the current mode starts no transform and shows no popup.
		state.ChangeMode(EffectMode.Normal);
		Host.Frames(1);
		Assert.Equal(StateAction.Idle, state.currentState);
		Assert.False(Play.hero.GetComponent<HeroController>().popup.renderer.enabled);
	}

	[Fact]
	public void FreezeHalvesSpeedForTenSecondsWithoutStacking()
	{
		Play.Round();
		// The pool holds a single pill, so Catch moves this same edited pill onto the hero and the
		// freeze effect halves 3.9 to 1.95.
		GameObject pill = Play.Place("Pill", 5, 20);
		EffectList effects = pill.GetComponent<EffectList>();
		effects.listEffects["haste"] = false;
		effects.listEffects["freeze"] = true;
		Play.Catch("Pill");
		Assert.Equal(1.95f, Play.info.GetSpeed());

		// A second freeze 5 s in keeps the speed at 1.95 rather than halving it again, and it
		// restarts the ten seconds: still frozen 9.7 s later, normal at 10 s, with the Freeze
		// component removed.
		Game.Command("wait 5");
		Play.Catch("Pill");
		Assert.Equal(1.95f, Play.info.GetSpeed());
		Game.Command("wait 9.7");
		Assert.Equal(1.95f, Play.info.GetSpeed());
		Game.Command("wait 0.3");
		Assert.Equal(3.9f, Play.info.GetSpeed());
		Assert.False(Play.hero.GetComponent<Freeze>());

		// Two objects stunned at once each keep their own 10 s.
		System.IO.TextWriter console = Console.Out;
		// Console output is captured to count the "DESTOYED" lines each Stun writes when it ends.
		// None appear at 9.9 s and both by 10.1 s, so each keeps its own timer.
		var log = new System.IO.StringWriter();
		Console.SetOut(log);
		new GameObject("stunned").AddComponent<Stun>();
		new GameObject("stunned too").AddComponent<Stun>();
		Game.Command("wait 9.9");
		int early = log.ToString().Split("DESTOYED").Length - 1;
		Game.Command("wait 0.2");
		Console.SetOut(console);
		Assert.Equal((0, 2), (early, log.ToString().Split("DESTOYED").Length - 1));
	}

	[Fact]
	public void PauseFreezesTheGameAndResumeBringsItBack()
	{
		Play.Round();
		Play.Catch("Cake");
		// Single checks there is exactly one source playing the music clip.
		AudioSource music = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip.name == "music");
		GameObject board = Play.manager.endRoundBoard;
		// Pause sets timeScale to 0, so Time.time stays at its value across a one-second wait
		// while frames still run.
		Game.Command("click ButtonPlayPause");
		float time = Time.time;
		Game.Command("wait 1");

		Assert.Equal((GameState.Pause, 0f, time), (Play.manager.gameState, Time.timeScale, Time.time));
		Assert.Equal((0f, "board_gamePause"), (board.transform.position.y, Play.Texture(board)));
		Assert.False(music.isPlaying);
		// Only the play/pause button hides while the other three show.
		Assert.Equal("False True True True", string.Join(" ", new[] { "ButtonPlayPause", "ResumeButton", "QuitButton", "Restart" }.Select(Shown)));

		// Resume restores timeScale 1, moves the board back to y 10 and restarts the music. A cake
		// shown afterwards isn't playing sound, and the HUD buttons flip back.
		Game.Command("click ResumeButton");
		Game.Command("wait 0.1");
		Assert.Equal((GameState.Playing, 1f, 10f), (Play.manager.gameState, Time.timeScale, board.transform.position.y));
		Assert.True(music.isPlaying);
		Assert.False(Play.Place("Cake", 5, 5).audio.isPlaying);
		Assert.Equal("True False False False", string.Join(" ", new[] { "ButtonPlayPause", "ResumeButton", "QuitButton", "Restart" }.Select(Shown)));
	}

	[Fact]
	public void QuitWhilePausedEndsTheRoundAsGameOver()
	{
		Play.Round();
		Play.Catch("Cake");
		Game.Command("click ButtonPlayPause");
		Game.Command("wait 0.1");
		// Quitting from pause ends the round as GameOver. The time told counts only unpaused play,
		// about 0.2 to 0.5 s, and it is followed by the second splash screen, with time scale and
		// music running again.
		Game.Command("click QuitButton");

		Assert.Equal(GameState.GameOver, Play.manager.gameState);
		Assert.Equal((0f, "board_gameOver"), (Play.manager.endRoundBoard.transform.position.y, Play.Texture(Play.manager.endRoundBoard)));
		Assert.Matches(@"setCake 1\n\[iOS UI\] setCoin 0\n\[iOS UI\] setTotalTimePlayed 0\.[2-4]\d*\n\[iOS UI\] activateUIWithController SplashScreen_2\n$", Play.Told);
		Assert.False(Shown("ResumeButton"));
		Assert.True(Shown("Restart"));
		AudioSource music = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single(a => a.clip.name == "music");
		Assert.Equal((1f, true), (Time.timeScale, music.isPlaying));
	}

	[Fact]
	public void RestartLoadsAFreshGameSceneAndKeepsTheSplashObject()
	{
		// Restart builds a new GameSceneManager and scene while the splash object carries over,
		// and the new hero starts with no cakes.
		Play.Round();
		Play.Catch("Cake");
		GameSceneManager first = Play.manager;
		GameObject splash = GameObject.FindGameObjectWithTag("SceneManager");
		Game.Command("click ButtonPlayPause");
		Game.Command("wait 0.1");
		Game.Command("click Restart");
		Game.Command("wait 0.1");

		Assert.NotSame(first, Play.manager);
		Assert.Same(splash, GameObject.FindGameObjectWithTag("SceneManager"));
		Assert.Equal((GameState.StartGame, 1f, 0), (Play.manager.gameState, Time.timeScale, Play.info.mTotalCake));
		Assert.Equal(13, Play.manager.gameObject.GetComponentsInChildren<BasicInfoComponent>().Length);
	}

	[Fact]
	public void RoundRunsOutWithoutTheMissionAndReportsTheTimePlayed()
	{
		Play.Round();
		// 121 s runs past stage 1's 120 s limit with no cakes caught. That shows the game-over
		// board and reports 120 s played, and a press then moves on to GameOver and the second
		// splash screen.
		Game.Command("wait 121");

		Assert.Equal(GameState.EndRound, Play.manager.gameState);
		Assert.Equal((0f, "board_gameOver"), (Play.manager.endRoundBoard.transform.position.y, Play.Texture(Play.manager.endRoundBoard)));
		Assert.Matches(@"\[iOS UI\] setCake 0\n\[iOS UI\] setCoin 0\n\[iOS UI\] setTotalTimePlayed 120(\.\d+)?\n$", Play.Told);

		Game.Command("press 0 0");
		Game.Command("wait 0.1");
		Assert.Equal(GameState.GameOver, Play.manager.gameState);
		Assert.EndsWith("[iOS UI] activateUIWithController SplashScreen_2\n", Play.Told);
	}

	[Fact]
	public void MissionWithTheComboTargetOffIsClearedAndRewarded()
	{
		// Parking the other tags leaves only cakes to spawn. After 50 catches the wait runs out
		// the clock, and the cleared board hides every drop, parked ones included, adds a 5-coin
		// reward, reports the stage cleared and leads to the third splash screen.
		Play.Round("1", false);
		Play.Park("Bomb", "Pill", "Coin");
		while (Play.info.mTotalCake < 50)
			Play.Catch("Cake");
		Game.Command("wait 120");

		Assert.Equal("board_levelCleared", Play.Texture(Play.manager.endRoundBoard));
		Assert.DoesNotContain(Play.manager.listDrops.Cast<GameObject>(), d => d.renderer.enabled);
		Assert.Equal(5, Play.info.mTotalCoin);
		Assert.Contains("[iOS UI] setStageCleared 1\n", Play.Told);
		Assert.Contains("[iOS UI] setCoin 5\n", Play.Told);

		Game.Command("release");
		Game.Command("press 0 0");
		Game.Command("wait 0.1");
		Assert.EndsWith("[iOS UI] activateUIWithController SplashScreen_3\n", Play.Told);
	}

	[Fact]
	public void EveryUIBindingCallReachesTheIOSUI()
	{
		Play.Boot();
		// Each binding call prints one "[iOS UI] name value" line in call order, and 61.5f prints
		// as "61.5".
		UIBinding.activateUIWithController("Shop");
		UIBinding.setHP(2);
		UIBinding.setMP(7);
		UIBinding.setCombo(5);
		UIBinding.deactivateUI();
		UIBinding.setCake(12);
		UIBinding.setCoin(4);
		UIBinding.setTotalTimePlayed(61.5f);
		UIBinding.setStageCleared("3");

		Assert.EndsWith("activateUIWithController Shop\n[iOS UI] setHP 2\n[iOS UI] setMP 7\n[iOS UI] setCombo 5\n[iOS UI] deactivateUI\n"
			+ "[iOS UI] setCake 12\n[iOS UI] setCoin 4\n[iOS UI] setTotalTimePlayed 61.5\n[iOS UI] setStageCleared 3\n", Play.Told);
	}
}
