/*
 * Drives the login and loading screens through a GameSession per test, waiting on screen text or
 * player state with game.Until. Failures are produced through EngineHost flags or by passing a
 * server version, and restored before retrying with the on-screen button. The loading test first
 * writes play data through direct server calls and starts the game afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Login (UILogin) and loading (UIDataLoading), as the player goes through them.
public class WayInTests
{
	[Fact]
	public void LoginKeepsTheUserDataAndTheServerTime()
	{
		using (GameSession game = new GameSession())
		{
			Assert.True(game.Until(() => GameSession.player.tUserData != null));
			STRUCT_USERDATA tUserData = GameSession.player.tUserData;
			Assert.Equal(EngineHost.localPlayerId, tUserData.strGoogleID);
			Assert.Equal(EngineHost.localPlayerName, tUserData.strGoogleNickname);
			// The asserts expect the first user and its first login.
			Assert.Equal(1, tUserData.nUserUID);
			Assert.Equal(1, tUserData.nLoginCount);
			Assert.NotEmpty(tUserData.strSessionID);
			Assert.InRange(GameSession.player.nServerTimeGap, -2, 2);
			Assert.NotNull(GameObject.Find("UIDataLoading"));
		}
	}

	[Fact]
	public void ANewerServerVersionStopsWithTheUpdateMessage()
	{
		using (GameSession game = new GameSession("1.001"))
		{
			Assert.True(game.Until(() => game.Shows("text \"A new version is out.")));
			// The extra frames show that nothing goes on after the message: no user data, no
			// sign-in and no sign-in button.
			EngineHost.Frames(30);
			Assert.Null(GameSession.player.tUserData);
			Assert.False(Singleton<GooglePlayManager>.Instance.bLogin);
			Assert.False(game.Shows("sprite SCDGCommon/Red_signin_Long_hover_44dp"));
		}
	}

	[Fact]
	public void AFailedSignInSaysSoAndTheButtonTriesAgain()
	{
		using (GameSession game = new GameSession())
		{
			EngineHost.signInFails = true;
			Assert.True(game.Until(() => game.Shows("text \"Google sign-in failed.")));
			Assert.True(game.Shows("sprite SCDGCommon/Red_signin_Long_hover_44dp 960 360"));
			EngineHost.signInFails = false;
			game.Tap(960, 360);
			game.ReachMainMenu();
		}
	}

	[Fact]
	public void ARefusedLoginSaysSoAndTheButtonTriesAgain()
	{
		string strPlayerId = EngineHost.localPlayerId;
		// An empty player id makes the login refused; the finally block restores it even when an
		// assert throws.
		EngineHost.localPlayerId = string.Empty;
		try
		{
			using (GameSession game = new GameSession())
			{
				Assert.True(game.Until(() => game.Shows("text \"Login failed.")));
				Assert.Null(GameSession.player.tUserData);
				EngineHost.localPlayerId = strPlayerId;
				game.Tap(960, 360);
				game.ReachMainMenu();
			}
		}
		finally
		{
			EngineHost.localPlayerId = strPlayerId;
		}
	}

	[Fact]
	public void LoadingRegistersThePushIdFetchesTheKillDataAndFillsTheGauge()
	{
		using (GameSession game = new GameSession(bStart: false))
		{
			string strSession = game.Call("ft_authentication/login/" + EngineHost.localPlayerId + "/Nick//dev")["ft_user"]["session_id"].ToString();
			// %3B is an encoded semicolon, so the kill data is 1;3;2;4;, which gives 3 for type 1,
			// 4 for type 2 and 7 in total.
			game.Call("ft_play/play_end/" + strSession + "/1/100/5/1%3B3%3B2%3B4%3B");
			game.Start();

			List<string> listGauge = new List<string>();
			Assert.True(game.Until(() =>
			{
				foreach (string line in EngineHost.DescribeScreen())
				{
					// Only gauge texts that differ from the last one kept are added, so the list
					// holds the progression from 0 / 100 to 100 / 100.
					if (line.Contains(" / 100\"") && (listGauge.Count == 0 || listGauge[listGauge.Count - 1] != line)) listGauge.Add(line);
				}
				return GameSession.player.GetPlayerState() == (int)GameState.MAIN;
			}));

			Assert.StartsWith("push-", GameSession.player.tUserData.strUserPushID);
			Assert.Equal(3, GameSession.player.GetKillData(1).nNPCCount);
			Assert.Equal(4, GameSession.player.GetKillData(2).nNPCCount);
			Assert.Equal(7, GameSession.player.GetTotalKillCount());
			Assert.StartsWith("text \"0 / 100\"", listGauge[0]);
			Assert.StartsWith("text \"100 / 100\"", listGauge[listGauge.Count - 1]);
		}
	}
}
