/*
 * Calls DGGame and the player directly, without input, to check wave timing and stages, killing
 * all monsters, attack reach, knockback and slow walking. Wave times are moved by shifting
 * n64WaveStartTime in ticks, so each IsMonsterCreate call can be traced without waiting.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the play rests on: DGGame's waves, stages and kills, and the hit and reach rules.
public class RulesTests
{
	static STRUCT_Monster Summon(int nMonsterID, int nSide, float fX)
	{
		GameSession.uiGame.CreateSommonMonster(nMonsterID, nSide, fX, 10);
		return GameSession.rules.slistMonster.Values.Last();
	}

	// An attack as the first of a combo, in the same frame as the monsters were placed.
	static void Attack(int nSide)
	{
		// A zero last attack time makes each call count as the first of a combo.
		GameSession.hero.n64UserLastAttackTime = 0;
		GameSession.player.OnAttackButtonClicked(nSide);
	}

	[Fact]
	public void WavesComeByTimeStageByStageUntilTheLastStage()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			DGGame rules = GameSession.rules;
			rules.InitGame(1);
			rules.StartGame();
			Assert.Equal(1, rules.GetWaveStage());
			Assert.Equal(-1, rules.IsMonsterCreate());
			// 10,000,000 ticks is one second: the first wave is then due and yields monster 1, and
			// the next call has nothing due.
			rules.n64WaveStartTime -= 10000000L;
			Assert.Equal(1, rules.IsMonsterCreate());
			Assert.Equal(-1, rules.IsMonsterCreate());
			rules.n64WaveStartTime -= 50000000L;
			// Six seconds in, the stage's remaining waves come one per call, and only the
			// following call returns -1 and moves to stage 2.
			Assert.Equal(new[] { 2, 5, 6 }, new[] { rules.IsMonsterCreate(), rules.IsMonsterCreate(), rules.IsMonsterCreate() });
			Assert.Equal(1, rules.GetWaveStage());
			Assert.Equal(-1, rules.IsMonsterCreate());
			Assert.Equal(2, rules.GetWaveStage());
			Assert.False(rules.bLastStage);

			rules.SetStartTime();
			Assert.Equal(-1, rules.IsMonsterCreate());
			rules.n64WaveStartTime -= 60000000L;
			// Stage 2's waves come out, then -1 marks the last stage while the stage number stays
			// 2.
			Assert.Equal(new[] { 4, 3, 7, -1 }, new[] { rules.IsMonsterCreate(), rules.IsMonsterCreate(), rules.IsMonsterCreate(), rules.IsMonsterCreate() });
			Assert.True(rules.bLastStage);
			Assert.Equal(2, rules.GetWaveStage());

			long n64Start = rules.n64WaveStartTime;
			rules.SetAddGapTickTime(5000);
			Assert.Equal(n64Start + 5000, rules.n64WaveStartTime);
			Assert.Equal(0, rules.m_n64NextStageWaitTime);
			rules.m_n64NextStageWaitTime = 100;
			rules.SetAddGapTickTime(5000);
			// The gap is added to the next-stage wait only when that wait is already running: 0
			// stays 0, but 100 becomes 5100.
			Assert.Equal(5100, rules.m_n64NextStageWaitTime);

			rules.InitGame(2);
			Assert.Equal(0, rules.GetWaveStage());
			Assert.False(rules.bLastStage);
			rules.StartGame();
			rules.n64WaveStartTime -= 10000000L;
			Assert.Equal(2, rules.IsMonsterCreate());
		}
	}

	[Fact]
	public void TheSpecialsHitKillsEveryMonsterAndCountsThem()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			STRUCT_Monster[] monsters = { Summon(1, 1, 700f), Summon(2, 2, 1300f), Summon(7, 2, 1500f) };
			int nCount = GameSession.rules.slistMonster.Count;
			Assert.False(GameSession.rules.IsClearMonster());
			// AllKillMonster returns how many it killed and leaves each monster's layer in state
			// 5.
			Assert.Equal(nCount, GameSession.rules.AllKillMonster());
			Assert.True(GameSession.rules.IsClearMonster());
			Assert.All(monsters, m => Assert.Equal(5, m.layerMonster.GetMonsterState()));

			Summon(1, 1, 700f);
			GameSession.rules.ClearMonster();
			Assert.True(GameSession.rules.IsClearMonster());
		}
	}

	[Fact]
	public void AnAttackHitsOnItsSideWithinHitSizePlusRangeAndKnocksBackOnTheResistanceStep()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			DGGame rules = GameSession.rules;

			// From the hero at x 960, a monster 230 away is out of reach while 229 is in reach.
			STRUCT_Monster xFar = Summon(1, 1, 960f - 230f);
			Attack(1);
			Assert.Contains(xFar, rules.slistMonster.Values);
			Assert.Equal(8, GameSession.player.LayerHero[0].GetGeroState());
			STRUCT_Monster xNear = Summon(1, 1, 960f - 229f);
			// An attack on side 2 leaves the side-1 monster untouched.
			Attack(2);
			Assert.Contains(xNear, rules.slistMonster.Values);
			Attack(1);
			Assert.DoesNotContain(xNear, rules.slistMonster.Values);
			Assert.Contains(xFar, rules.slistMonster.Values);
			rules.ClearMonster();
			EngineHost.Frame();

			STRUCT_Monster xBoss = Summon(7, 2, 1000f);
			Attack(2);
			Assert.Equal(10, xBoss.layerMonster.GetMonsterState());
			Assert.True(game.Until(() => xBoss.layerMonster.GetMonsterState() != 10));
			// The boss is put back in place so the second hit is in reach; it survives that hit
			// without the state 10 knockback.
			xBoss.layerMonster.SetPosition(1000f, 262f);
			Attack(2);
			Assert.NotEqual(10, xBoss.layerMonster.GetMonsterState());
			Assert.Contains(xBoss, rules.slistMonster.Values);
		}
	}

	[Fact]
	public void AMonsterSlowerThanTheFrameRateStillWalks()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame();
			GameSession.Protect();
			Singleton<SpecManager>.Instance.GetSpec_Monster(1).nMonsterMoveSpeed = 30;
			STRUCT_Monster xGoblin = Summon(1, 1, 300f);
			// At speed 30 the goblin should walk about 30 units in 60 frames, to near x 330; the
			// range allows for timing.
			EngineHost.Frames(60);
			// Half a unit a frame at 60 frames a second.
			Assert.InRange(xGoblin.layerMonster.position.x, 310f, 345f);
		}
	}
}
