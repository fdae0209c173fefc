/*
 * Plays one full game inside a single game.Until loop with a 70-second limit. Each pass keeps the
 * hero invulnerable, releases an arrow key when a monster is near screen centre, notes the first
 * moment of two wave events, and records whether three boss sprites ever appeared. The loop ends
 * once a UIResult object exists. The asserts then check the delay between those two moments, the
 * boss cues, the last-stage flag and the stored kill data.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A whole wave set played by a player who hits whatever comes within reach.
public class StageTests
{
	[Fact]
	public void StagesFollowClearedOnesTheBossComesWithItsWarningAndTheLastStageEndsTheGame()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.StartGame(1);
			DGGame rules = GameSession.rules;
			bool bWarning = false, bBossBackground = false, bBossBar = false;
			DateTime tStage1Cleared = DateTime.MinValue, tStage2First = DateTime.MinValue;

			Assert.True(game.Until(() =>
			{
				GameSession.hero.nUserState = 15;
				// 100000000 ticks is ten seconds, so god time is pushed ten seconds ahead on every
				// pass.
				GameSession.hero.n64UserGodTime = DateTime.Now.Ticks + 100000000L;
				foreach (STRUCT_Monster m in rules.slistMonster.Values)
				{
					// A monster counts as in reach when it is within its hit size plus 120 of x
					// 960; with nHitSize 40 that is 160 pixels either side.
					if (Math.Abs(960f - m.layerMonster.position.x) < m.nHitSize + 120)
					{
						EngineHost.QueueKeyUp(m.GetMovingType() == 1 ? KeyCode.LeftArrow : KeyCode.RightArrow);
						break;
					}
				}
				// Each timestamp is kept only from the first pass that meets its condition, so the
				// gap measured below runs from stage 2 with no monsters left to the first monster
				// with id 4.
				if (rules.GetWaveStage() == 2 && rules.IsClearMonster() && tStage1Cleared == DateTime.MinValue) tStage1Cleared = DateTime.Now;
				if (rules.slistMonster.Values.Any(m => m.specMonster.nMonsterId == 4) && tStage2First == DateTime.MinValue) tStage2First = DateTime.Now;
				bWarning |= game.Shows("sprite SCInplay/sprit_inplay_warning");
				bBossBackground |= game.Shows("sprite SCInplay/sprit_inplay_Devil");
				bBossBar |= game.Shows("sprite SCInplay/board_inplay_HPgauge_2");
				return GameObject.Find("UIResult") != null;
			}, 70f), "the wave set was not played through");

			Assert.InRange((tStage2First - tStage1Cleared).TotalSeconds, 2.9, 4.0);
			Assert.True(bWarning && bBossBackground && bBossBar);
			Assert.True(rules.bLastStage);
			Assert.Contains("7;1;", GameSession.player.tPlayData.GetKillDataString());
		}
	}
}
