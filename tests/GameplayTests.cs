/*
 * Plays full games through a GameSession: taps and arrow keys go through the engine's input,
 * frames run in real time, and assertions read the hero and monster layers, the play data and the
 * described screen. Most tests start from the main menu, start a game and then summon monsters at
 * chosen places, so hits, misses, combos and scores can be traced frame by frame. Protect is
 * called where the hero must survive long enough to watch the monsters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A game as the player plays it: taps, arrow keys, real frames and real time.
public class GameplayTests
{
	/// <summary>
	/// Indexes the hero layers by nHeroSelectLayer, so it follows the hero after a hit changes that
	/// index.
	/// </summary>
	static UILayerAnimationHero HeroLayer { get { return GameSession.player.LayerHero[GameSession.hero.nHeroSelectLayer]; } }

	[Fact]
	public void StartBringsTheHeroInFromTheRightThenShowsTheControls()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			// Seeds Unity's random generator before the start tap, so the game that follows starts
			// the same way in each run.
			UnityEngine.Random.InitState(1);
			game.Tap(960, 387);
			Assert.InRange(HeroLayer.position.x, 961f, 1920f);
			Assert.False(game.Shows("sprite SCInplay/button_inplay_attack_L_normal"));
			float fLastX = HeroLayer.position.x;
			// The predicate checks on every frame that the hero never moves right while coming in,
			// then stops once the attack button is drawn.
			Assert.True(game.Until(() =>
			{
				Assert.True(HeroLayer.position.x <= fLastX);
				fLastX = HeroLayer.position.x;
				return game.Shows("sprite SCInplay/button_inplay_attack_L_normal");
			}));
			EngineHost.Frame();
			Assert.Equal(new Vector2(960, 262), HeroLayer.position);
			Assert.True(game.Shows("sprite SCInplay/button_inplay_attack_R_normal"));
			Assert.True(game.Shows("sprite SCInplay/button_inplay_skill_disable"));
			Assert.NotNull(GameObject.Find("UILayerComboLabel"));
			Assert.Equal(3, GameSession.hero.nHP);
			Assert.Equal(1, GameSession.rules.GetWaveStage());
		}
	}

	[Fact]
	public void AttacksHitKnockBackAndKillWhatIsInReachAndScoreTimesCombo()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			DGGame rules = GameSession.rules;
			// Monster 2 on side 1 at x 850; the left arrow attacks that side.
			GameSession.uiGame.CreateSommonMonster(2, 1, 850f, 10);
			STRUCT_Monster xOrc = rules.slistMonster.Values.Last();

			game.Key(KeyCode.LeftArrow);
			Assert.Equal(10, xOrc.layerMonster.GetMonsterState());
			Assert.Equal(10, GameSession.player.tPlayData.GetTotalScore());
			// The test expects state 10 right after the hit and waits for the monster to leave it,
			// pushed back below x 760.
			Assert.True(game.Until(() => xOrc.layerMonster.GetMonsterState() != 10));
			Assert.True(xOrc.layerMonster.position.x < 760f);

			game.Key(KeyCode.LeftArrow);
			Assert.DoesNotContain(xOrc, rules.slistMonster.Values);
			Assert.Equal(5, xOrc.layerMonster.GetMonsterState());
			// Score 30 = 10 for the first hit plus 10 times combo 2; the kill string holds
			// id;count pairs, so "2;1;" is one kill of monster 2.
			Assert.Equal(30, GameSession.player.tPlayData.GetTotalScore());
			Assert.Equal(2, GameSession.player.tPlayData.GetMaxCombo());
			Assert.Equal("2;1;", GameSession.player.tPlayData.GetKillDataString());
			Assert.True(game.Shows("text \"2\" 1600 690"));
			Assert.True(game.Until(() => xOrc.layerMonster == null));

			GameSession.uiGame.CreateSommonMonster(1, 2, 1050f, 10);
			game.Tap(1660, 400);
			Assert.Equal("1;1;2;1;", GameSession.player.tPlayData.GetKillDataString());
			// The tap on the right kills monster 1 at combo 3: 30 + 10 × 3 = 60, and its pair is
			// added to the kill string.
			Assert.Equal(60, GameSession.player.tPlayData.GetTotalScore());
			Assert.True(game.Shows("text \"60\""));
		}
	}

	[Fact]
	public void ASwingAtNothingMissesLocksTheAttacksForASecondAndResetsTheCombo()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			GameSession.uiGame.CreateSommonMonster(1, 2, 1050f, 10);
			game.Key(KeyCode.RightArrow);
			Assert.True(game.Shows("text \"1\" 1600 690"));

			// With nothing left on the left side this swing misses; the combo text clears and the
			// left button stays pressed.
			game.Key(KeyCode.LeftArrow);
			DateTime tMiss = DateTime.Now;
			Assert.Equal(8, HeroLayer.GetGeroState());
			Assert.False(game.Shows("text \"1\" 1600 690"));
			Assert.True(game.Shows("sprite SCInplay/button_inplay_attack_L_press"));
			// Pressed again during the lock, which must not shorten the wait measured below.
			game.Key(KeyCode.LeftArrow);
			Assert.True(game.Until(() => game.Shows("sprite SCInplay/button_inplay_attack_L_normal")));
			// The attack button comes back about a second after the miss, with slack for real
			// frame timing.
			Assert.InRange((DateTime.Now - tMiss).TotalSeconds, 0.95, 1.6);
			Assert.Equal(1, HeroLayer.GetGeroState());
			Assert.Equal(1, GameSession.player.tPlayData.GetMaxCombo());
		}
	}

	[Fact]
	public void WavesComeFromBothSidesAndAHitCostsAnHpChangesTheStepAndProtects()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			DGGame rules = GameSession.rules;
			Assert.True(game.Until(() => rules.slistMonster.Values.Any(m => m.GetMovingType() == 2)));
			Assert.Contains(rules.slistMonster.Values, m => m.GetMovingType() == 1 && m.layerMonster.position.x > -500f);

			Assert.True(game.Until(() => GameSession.hero.nHP < 3, 15f));
			Assert.Equal(2, GameSession.hero.nHP);
			Assert.Equal(1, GameSession.hero.nHeroSelectLayer);
			Assert.Equal(15, GameSession.hero.nUserState);
			// Ticks are 100 ns, so dividing by 1e7 gives seconds of protection left.
			Assert.InRange((GameSession.hero.n64UserGodTime - DateTime.Now.Ticks) / 1e7, 1.6, 2.0);
			EngineHost.Frames(2);
			Assert.True(game.Shows("sprite SCInplay/sprit_inplay_barrier"));
			// Until returns false when the condition never holds, so no further HP is lost within
			// 1.5 seconds of protection.
			Assert.False(game.Until(() => GameSession.hero.nHP < 2, 1.5f));
			Assert.True(game.Until(() => game.Shows("sprite SCHero/hero2_")));
		}
	}

	static STRUCT_Monster Summon(int nMonsterID, int nSide, float fX)
	{
		GameSession.uiGame.CreateSommonMonster(nMonsterID, nSide, fX, 10);
		// Takes the last entry as the monster just made, which relies on the list putting new
		// monsters last.
		return GameSession.rules.slistMonster.Values.Last();
	}

	static string States(System.Collections.Generic.List<int> list)
	{
		// Collapses runs of the same state, so 1,1,0,0,1,2,2 becomes "1,0,1,2".
		return string.Join(",", list.Where((n, i) => i == 0 || list[i - 1] != n));
	}

	[Fact]
	public void TheMonsterPatternsOfTheDataRun()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			GameSession.Protect();
			STRUCT_Monster xWaiter = Summon(2, 1, 700f);
			STRUCT_Monster xSummoner = Summon(3, 2, 1100f);
			STRUCT_Monster xFlyer = Summon(5, 1, 600f);
			STRUCT_Monster xOneTime = Summon(6, 2, 1150f);
			// Each watched monster starts as its own pattern: an idle one on the left, a summoner
			// and a one-time attacker on the right, a flyer and a charger.
			STRUCT_Monster xCharger = Summon(4, 1, 100f);
			while (xCharger.layerMonster.GetMonsterState() != 30) xCharger = Summon(4, 1, 100f);
			UILayerAnimationMonster xSummonerLayer = xSummoner.layerMonster, xOneTimeLayer = xOneTime.layerMonster, xFlyerLayer = xFlyer.layerMonster;
			int nSummoned = 0;

			STRUCT_Monster[] watched = { xWaiter, xSummoner, xFlyer, xOneTime, xCharger };
			var states = watched.Select(m => new System.Collections.Generic.List<int>()).ToArray();
			DateTime tStart = DateTime.Now, tWaitEnd = DateTime.MinValue;
			float fFlyerY = xFlyer.layerMonster.position.y, fLowestY = fFlyerY, fChargeStartX = 0f;
			// The predicate always returns false, so it samples every frame for the full 7
			// seconds.
			game.Until(() =>
			{
				for (int i = 0; i < watched.Length; i++) if (watched[i].layerMonster != null) states[i].Add(watched[i].layerMonster.GetMonsterState());
				// Overwritten on each frame in state 0, so it ends as the last frame of the wait.
				if (xWaiter.layerMonster.GetMonsterState() == 0) tWaitEnd = DateTime.Now;
				if (xFlyer.layerMonster.GetMonsterState() == 12) fLowestY = xFlyer.layerMonster.position.y;
				// The 0 check keeps only the x of the first frame in state 31.
				if (xCharger.layerMonster.GetMonsterState() == 31 && fChargeStartX == 0f) fChargeStartX = xCharger.layerMonster.position.x;
				// Takes the highest count over all frames of monsters of id 1 within 40 units of
				// the summoner's x.
				nSummoned = Math.Max(nSummoned, GameSession.rules.slistMonster.Values.Count(m => m.specMonster.nMonsterId == 1 && Math.Abs(m.layerMonster.position.x - 1100f) < 40f));
				return false;
			}, 7f);

			Assert.StartsWith("1,0,1,2", States(states[0]));
			Assert.InRange((tWaitEnd - tStart).TotalSeconds, 1.4, 2.0);
			Assert.StartsWith("1,2,11", States(states[1]));
			Assert.Equal(1, nSummoned);
			// The layers were saved before the loop, so comparing them with null shows each was
			// destroyed.
			Assert.True(xSummonerLayer == null);
			Assert.Equal("12,1", States(states[2]));
			Assert.True(xFlyerLayer == null);
			Assert.True(fFlyerY > 600f && fLowestY < 270f);
			Assert.StartsWith("1,2,13", States(states[3]));
			Assert.True(xOneTimeLayer == null);
			Assert.StartsWith("30,31,2", States(states[4]));
			Assert.True(xCharger.layerMonster.position.x - fChargeStartX > 150f);
		}
	}

	[Fact]
	public void TheSpecialSkillComesAfterItsCoolDownAndKillsEveryMonster()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			GameSession.Protect();
			UILayerSpecialButton xButton = GameObject.Find("UILayerSpecialButton").GetComponent<UILayerSpecialButton>();
			Transform xMask = GameObject.Find("MaskLayer").transform;
			EngineHost.Frames(30);
			float fMaskY = xMask.position.y;
			Assert.False(xButton.bSpecialAble);
			// The cool-down takes up to 11 seconds, and the mask rises more than 150 units
			// meanwhile.
			Assert.True(game.Until(() => xButton.bSpecialAble, 11f));
			Assert.True(xMask.position.y > fMaskY + 150f);
			EngineHost.Frames(2);
			Assert.True(game.Shows("sprite SCInplay/button_inplay_skill_animation"));

			for (int nSpecial = 0; nSpecial < 2; nSpecial++)
			{
				GameSession.Protect();
				// The waves' monsters are cleared: a flyer that strikes and leaves would change the count.
				GameSession.rules.ClearMonster();
				Summon(1, 1, 800f);
				Summon(2, 2, 1200f);
				int nMonsters = GameSession.rules.slistMonster.Count;
				// The first round uses the down arrow, the second the tap on the skill button.
				if (nSpecial == 0) game.Key(KeyCode.DownArrow); else game.Tap(960, 100);
				Assert.Equal(4, HeroLayer.GetGeroState());
				Assert.True(game.Until(() => !xButton.bSpecialAble));
				Assert.Equal(0, GameSession.rules.slistMonster.Count);
				Assert.Equal(15, GameSession.hero.nUserState);
				Assert.InRange((GameSession.hero.n64UserGodTime - DateTime.Now.Ticks) / 1e7, 0.6, 1.0);
				EngineHost.Frame();
				if (nSpecial == 0)
				{
					Assert.True(game.Shows("text \"" + nMonsters + "\" 1600 690"));
					// The special counts every kill in one combo, so with 2 monsters the combo is
					// 2 and the score 2 × 2 = 4.
					Assert.True(game.Shows("text \"" + (nMonsters * nMonsters) + "\" "));
					// The play data sent at the end holds the special's score, combo and kills.
					STRUCT_PLAYDATA tPlayData = GameSession.player.tPlayData;
					Assert.Equal(nMonsters * nMonsters, tPlayData.GetTotalScore());
					Assert.Equal(nMonsters, tPlayData.GetMaxCombo());
					// Odd entries of the id;count pairs are kill counts; their sum must equal the
					// monsters killed.
					Assert.Equal(nMonsters, tPlayData.GetKillDataString().Split(';', StringSplitOptions.RemoveEmptyEntries).Where((s, i) => i % 2 == 1).Sum(int.Parse));
					// The second round needs the skill charged again.
					Assert.True(game.Until(() => xButton.bSpecialAble, 11f));
				}
			}
		}
	}

	[Fact]
	public void PauseShowsTheExitDialogNoResumesWithTheTimersShiftedYesGoesHome()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			DGGame rules = GameSession.rules;
			Assert.True(game.Until(() => rules.slistMonster.Count > 0));
			game.Key(KeyCode.UpArrow);
			Assert.True(rules.bGamePause);
			Assert.True(game.Shows("text \"Do you want to quit the game?\""));
			Assert.False(game.Shows("sprite SCgoblin/"));
			long n64WaveStart = rules.n64WaveStartTime, n64CoolTime = GameSession.hero.GetSkillCoolTime();
			float fMonsterX = rules.slistMonster.Values[0].layerMonster.position.x;
			EngineHost.Frames(60);
			// No monster moves while paused, even across 60 frames.
			Assert.Equal(fMonsterX, rules.slistMonster.Values[0].layerMonster.position.x);

			game.Tap(795, 450);
			Assert.False(rules.bGamePause);
			Assert.False(game.Shows("text \"Do you want to quit the game?\""));
			Assert.True(game.Shows("sprite SCgoblin/"));
			// Resuming moves the wave start later by the time spent paused, and the skill cool
			// time by exactly the same amount.
			Assert.InRange((rules.n64WaveStartTime - n64WaveStart) / 1e7, 0.95, 2.0);
			Assert.Equal(rules.n64WaveStartTime - n64WaveStart, GameSession.hero.GetSkillCoolTime() - n64CoolTime);

			game.Key(KeyCode.Escape);
			Assert.True(rules.bGamePause);
			// The right dialog button returns to the main menu and removes the game's controls.
			game.Tap(1125, 450);
			Assert.Equal((int)GameState.MAIN, GameSession.player.GetPlayerState());
			Assert.True(game.Shows("text \"START\""));
			Assert.False(game.Shows("sprite SCInplay/button_inplay_attack_L"));
		}
	}
}
