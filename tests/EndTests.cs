using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// Death, the ad-funded continue, the end of a game and the result screen (UIResult).
public class EndTests
{
	/// <summary>
	/// The kill-data string has the form "id;count;", so "1;1;" is one kill of monster type 1.
	/// </summary>
	static void KillAGoblin(GameSession game)
	{
		GameSession.uiGame.CreateSommonMonster(1, 2, 1050f, 10);
		game.Key(KeyCode.RightArrow);
		Assert.Equal("1;1;", GameSession.player.tPlayData.GetKillDataString());
	}

	// The hero has one HP left and a monster strikes; the continue is offered.
	static void Die(GameSession game)
	{
		GameSession.hero.nHP = 1;
		GameSession.uiGame.CreateSommonMonster(1, 1, 820f, 10);
		Assert.True(game.Until(() => game.Shows("text \"Continue the game?\"")), "no continue offered");
	}

	// Plays already made by this player, straight on the server.
	static void Seed(GameSession game, int nPlays, string strKills)
	{
		// Logs in as the local player and ends nPlays games on the server. Only the first carries
		// kills; "1%3B4%3B" is "1;4;" URL-encoded, four kills of type 1.
		string strSession = game.Call("ft_authentication/login/" + EngineHost.localPlayerId + "/Nick//dev")["ft_user"]["session_id"].ToString();
		for (int i = 0; i < nPlays; i++) game.Call("ft_play/play_end/" + strSession + "/1/0/0/" + (i == 0 ? strKills : ""));
	}

	[Fact]
	public void TheFirstDeathOffersTheAdWhichRevivesTheSecondDeathEndsTheGame()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			Die(game);
			Assert.True(GameSession.rules.bGamePause);
			Assert.Equal(0, GameSession.hero.nHP);
			Assert.False(game.Shows("sprite SCInplay/button_inplay_skill"));

			// This is the continue button. It shows an ad, and the revive completes in later
			// frames.
			game.Tap(1126, 362);
			Assert.True(game.Logged("Advertisement.Show"));
			Assert.True(game.Until(() => !GameSession.rules.bGamePause));
			Assert.Equal(1, GameSession.hero.nReviveCount);
			Assert.Equal(1, GameSession.hero.nHP);
			Assert.Equal(15, GameSession.hero.nUserState);
			// One more frame is needed before the screen listing reflects the closed dialog.
			EngineHost.Frame();
			Assert.False(game.Shows("text \"Continue the game?\""));
			Assert.True(game.Shows("sprite SCHero/"));

			Assert.True(game.Until(() => GameSession.hero.nUserState == 0));
			// Only the time the offer stood is added to the timers: the stage's next entry spawns and
			// the special comes back after its cool-down. The hero is kept from harm meanwhile.
			GameSession.Protect();
			Assert.Equal(1, GameSession.rules.GetWaveStage());
			Assert.True(game.Until(() => GameSession.rules.slistMonster.Count > 0), "no wave entry spawned");
			UILayerSpecialButton xButton = GameObject.Find("UILayerSpecialButton").GetComponent<UILayerSpecialButton>();
			Assert.True(game.Until(() => xButton.bSpecialAble, 11f), "the special did not come back");
			// Setting this to the current time and then waiting for state 0 readies the hero for
			// the second strike.
			GameSession.hero.n64UserGodTime = DateTime.Now.Ticks;
			Assert.True(game.Until(() => GameSession.hero.nUserState == 0));
			GameSession.uiGame.CreateSommonMonster(1, 1, 820f, 10);
			Assert.True(game.Until(() => GameSession.hero.nHP == 0));
			// A second death must not offer the continue again. The false result after 2 seconds
			// shows it never appeared, and the result screen follows within 5.
			Assert.False(game.Until(() => game.Shows("text \"Continue the game?\""), 2f));
			Assert.True(game.Until(() => GameObject.Find("UIResult") != null, 5f));
		}
	}

	[Fact]
	public void AHeroWithNoDeathFramesStillDiesIntoTheContinue()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			// Every hero's death animation is given zero frames before the game starts; the death
			// must still reach the continue offer.
			foreach (Spec_Hero xSpec in Singleton<SpecManager>.Instance.GetListHero().Values) xSpec.nHeroImageDeathCount = 0;
			game.StartGame();
			Die(game);
		}
	}

	[Fact]
	public void DecliningTheContinueEndsTheGameAndTheServersAnswerIsRecordedAndReported()
	{
		using (GameSession game = new GameSession(bStart: false))
		{
			Seed(game, 1, "1%3B4%3B");
			game.Start();
			game.ReachMainMenu();
			game.StartGame();
			KillAGoblin(game);
			Die(game);
			DateTime tDeclined = DateTime.Now;
			// This is the decline button. The death effect appears at once, and the result screen
			// must follow 3 to 4.5 seconds later.
			game.Tap(769, 362);
			Assert.NotNull(GameObject.Find("CFX_HeroDeath(Clone)"));
			Assert.True(game.Until(() => GameObject.Find("UIResult") != null));
			Assert.InRange((DateTime.Now - tDeclined).TotalSeconds, 3.0, 4.5);

			STRUCT_USERDATA tUserData = GameSession.player.tUserData;
			// Worked numbers: 1 seeded play plus this one gives a play count of 2. The 4 seeded
			// type-1 kills plus this game's 1 give 5. The KILL_COUNT board gets this game's 1,
			// TOTAL_KILL_COUNT gets 5. Goblin achievement 1 reads 100 and achievement 2 reads 0.
			Assert.Equal(10, tUserData.nUserBestScore);
			Assert.Equal(1, tUserData.nUserCombo);
			Assert.Equal(2, tUserData.nPlayCount);
			Assert.Equal(5, GameSession.player.GetKillData(1).nNPCCount);
			Assert.Equal(10, PlayGamesPlatform.reportedScores["LEADERBOARD_ID_BEST_SCORE"]);
			Assert.Equal(1, PlayGamesPlatform.reportedScores["LEADERBOARD_ID_MAX_COMBO"]);
			Assert.Equal(2, PlayGamesPlatform.reportedScores["LEADERBOARD_ID_PLAY_COUNT"]);
			Assert.Equal(1, PlayGamesPlatform.reportedScores["LEADERBOARD_ID_KILL_COUNT"]);
			Assert.Equal(5, PlayGamesPlatform.reportedScores["LEADERBOARD_ID_TOTAL_KILL_COUNT"]);
			Assert.Equal(100.0, PlayGamesPlatform.reportedProgress["ACH_GOBLIN_KILL_1"]);
			Assert.Equal(0.0, PlayGamesPlatform.reportedProgress["ACH_GOBLIN_KILL_2"]);
		}
	}

	[Fact]
	public void TheResultShowsTheScoresTheFifthPlayAsksForAReviewAndHomeShowsTheNewBest()
	{
		using (GameSession game = new GameSession(bStart: false))
		{
			// Four seeded plays make this the fifth, which brings up the review prompt on the
			// result screen.
			Seed(game, 4, "");
			game.Start();
			game.ReachMainMenu();
			game.StartGame();
			KillAGoblin(game);
			Die(game);
			game.Tap(769, 362);
			Assert.True(game.Until(() => GameObject.Find("UIResult") != null));
			EngineHost.Frame();
			// The numbers after a text are its screen position as DescribeScreen lists it.
			Assert.True(game.Shows("text \"10\" 520 610"));
			Assert.True(game.Shows("text \"10\" 960 610"));
			Assert.True(game.Shows("text \"1\" 1400 610"));

			Assert.True(game.Shows("text \"Enjoying the game? Please leave a\\nreview!\""));
			// While the review prompt is up, these taps leave the state at GAME and keep the
			// result screen.
			game.Tap(700, 360);
			game.Tap(1129, 360);
			Assert.Equal((int)GameState.GAME, GameSession.player.GetPlayerState());
			Assert.NotNull(GameObject.Find("UIResult"));
			// This is the review button. It opens the store page and sets nAPPReviewFlag once the
			// server answers, then swaps the prompt for the thanks message.
			game.Tap(1125, 450);
			Assert.True(game.Logged("OpenURL https://play.google.com/store/apps/details?id="));
			Assert.True(game.Until(() => GameSession.player.tUserData.nAPPReviewFlag == 1));
			Assert.True(game.Shows("text \"Thank you for your review!\""));
			Assert.False(game.Shows("text \"LATER\""));
			game.Tap(960, 450);
			Assert.False(game.Shows("text \"Thank you for your review!\""));

			// This is the home button. It returns to MAIN, where the main menu shows the new best
			// score of 10.
			game.Tap(791, 405);
			Assert.Equal((int)GameState.MAIN, GameSession.player.GetPlayerState());
			Assert.Null(GameObject.Find("UIResult"));
			Assert.True(game.Shows("text \"10\" 440 370"));
		}
	}

	[Fact]
	public void TheReviewsOtherButtonClosesItAndRestartStartsANewGame()
	{
		using (GameSession game = new GameSession(bStart: false))
		{
			Seed(game, 4, "");
			game.Start();
			game.ReachMainMenu();
			game.StartGame();
			Die(game);
			game.Tap(769, 362);
			Assert.True(game.Until(() => GameObject.Find("UIResult") != null));
			EngineHost.Frame();
			Assert.True(game.Shows("text \"LATER\""));
			// LATER closes the prompt and leaves nAPPReviewFlag at 0.
			game.Tap(795, 450);
			Assert.False(game.Shows("text \"LATER\""));
			Assert.Equal(0, GameSession.player.tUserData.nAPPReviewFlag);

			// This is the restart button. The new game starts with 3 HP and no revives used.
			game.Tap(1129, 405);
			Assert.Null(GameObject.Find("UIResult"));
			Assert.Equal((int)GameState.GAME, GameSession.player.GetPlayerState());
			Assert.True(game.Until(() => game.Shows("sprite SCInplay/button_inplay_attack_L_normal")));
			Assert.Equal(3, GameSession.hero.nHP);
			Assert.Equal(0, GameSession.hero.nReviveCount);
		}
	}
}
