using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A game as the player plays it: taps, arrow keys, real frames and real time.
public class GameplayTests
{
	static UILayerAnimationHero HeroLayer { get { return GameSession.player.LayerHero[GameSession.hero.nHeroSelectLayer]; } }

	[Fact]
	public void StartBringsTheHeroInFromTheRightThenShowsTheControls()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			UnityEngine.Random.InitState(1);
			game.Tap(960, 387);
			Assert.InRange(HeroLayer.position.x, 961f, 1920f);
			Assert.False(game.Shows("sprite SCInplay/button_inplay_attack_L_normal"));
			float fLastX = HeroLayer.position.x;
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
			GameSession.uiGame.CreateSommonMonster(2, 1, 850f, 10);
			STRUCT_Monster xOrc = rules.slistMonster.Values.Last();

			game.Key(KeyCode.LeftArrow);
			Assert.Equal(10, xOrc.layerMonster.GetMonsterState());
			Assert.Equal(10, GameSession.player.tPlayData.GetTotalScore());
			Assert.True(game.Until(() => xOrc.layerMonster.GetMonsterState() != 10));
			Assert.True(xOrc.layerMonster.position.x < 760f);

			game.Key(KeyCode.LeftArrow);
			Assert.DoesNotContain(xOrc, rules.slistMonster.Values);
			Assert.Equal(5, xOrc.layerMonster.GetMonsterState());
			Assert.Equal(30, GameSession.player.tPlayData.GetTotalScore());
			Assert.Equal(2, GameSession.player.tPlayData.GetMaxCombo());
			Assert.Equal("2;1;", GameSession.player.tPlayData.GetKillDataString());
			Assert.True(game.Shows("text \"2\" 1600 690"));
			Assert.True(game.Until(() => xOrc.layerMonster == null));

			GameSession.uiGame.CreateSommonMonster(1, 2, 1050f, 10);
			game.Tap(1660, 400);
			Assert.Equal("1;1;2;1;", GameSession.player.tPlayData.GetKillDataString());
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

			game.Key(KeyCode.LeftArrow);
			DateTime tMiss = DateTime.Now;
			Assert.Equal(8, HeroLayer.GetGeroState());
			Assert.False(game.Shows("text \"1\" 1600 690"));
			Assert.True(game.Shows("sprite SCInplay/button_inplay_attack_L_press"));
			game.Key(KeyCode.LeftArrow);
			Assert.True(game.Until(() => game.Shows("sprite SCInplay/button_inplay_attack_L_normal")));
			Assert.InRange((DateTime.Now - tMiss).TotalSeconds, 0.95, 1.3);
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
			Assert.InRange((GameSession.hero.n64UserGodTime - DateTime.Now.Ticks) / 1e7, 1.9, 2.0);
			EngineHost.Frames(2);
			Assert.True(game.Shows("sprite SCInplay/sprit_inplay_barrier"));
			Assert.False(game.Until(() => GameSession.hero.nHP < 2, 1.8f));
			Assert.True(game.Until(() => game.Shows("sprite SCHero/hero2_")));
		}
	}
}
