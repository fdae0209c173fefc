/*
 * Plays the main menu and settings through screen taps and keys in a GameSession, checking what
 * each button opens, logs or changes. Outside calls and quitting are read back from the engine's
 * log and quit flag, and settings are checked again after a restart against the same server.
 */
using UnityEngine;
using Xunit;

// The main menu (UIMain) and the settings (UISetup), as the player uses them.
public class MainMenuTests
{
	[Fact]
	public void TheMenuButtonsOpenTheGameTheGoogleScreensAndTheForum()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			// The left and right menu buttons call the platform's achievements and leaderboard
			// screens, seen in the log.
			game.Tap(440, 380);
			Assert.True(game.Logged("PlayGamesPlatform.ShowAchievementsUI"));
			game.Tap(1480, 380);
			Assert.True(game.Logged("PlayGamesPlatform.ShowLeaderboardUI"));
			game.Tap(118, 880);
			Assert.True(game.Logged("OpenURL https://game.nanoo.so/"));

			game.Tap(960, 387);
			Assert.Equal((int)GameState.GAME, GameSession.player.GetPlayerState());
			Assert.True(game.Shows("sprite SCBackground/BG_inplay_type1_BG"));
			Assert.False(game.Shows("text \"START\""));
		}
	}

	[Fact]
	public void TheUpArrowAndBackShowTheExitDialogWhoseNoHidesItAndYesQuits()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			// The up arrow and Escape both open the exit dialog; the left button hides it and the
			// right one quits.
			game.Key(KeyCode.UpArrow);
			Assert.True(game.Shows("text \"Do you want to quit the game?\""));
			game.Tap(795, 450);
			Assert.False(game.Shows("text \"Do you want to quit the game?\""));
			Assert.False(EngineHost.quitRequested);

			game.Key(KeyCode.Escape);
			Assert.True(game.Shows("text \"Do you want to quit the game?\""));
			game.Tap(1125, 450);
			Assert.True(EngineHost.quitRequested);
		}
	}

	[Fact]
	public void SettingsSwitchTheSoundAtOnceAndTheServerKeepsThemForTheNextLogin()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			Assert.Equal("bgm_lobby_1", AudioManager.instance.bgmId);
			// Opens the settings; the tap at y 530 switches music off, at x 940 back on.
			game.Tap(1818, 880);
			game.Tap(1135, 530);
			Assert.False(Singleton<ConfigManager>.Instance.bSoundFlag[0]);
			Assert.Equal(string.Empty, AudioManager.instance.bgmId);
			game.Tap(940, 530);
			Assert.True(Singleton<ConfigManager>.Instance.bSoundFlag[0]);
			Assert.Equal("bgm_lobby_1", AudioManager.instance.bgmId);
			game.Tap(1135, 530);
			// The row at y 625 switches the second sound flag.
			game.Tap(1135, 625);
			Assert.False(Singleton<ConfigManager>.Instance.bSoundFlag[1]);

			// Closing the settings sends them to the server; the save is confirmed by its log
			// line.
			game.Tap(1330, 730);
			Assert.False(game.Shows("text \"MUSIC\""));
			Assert.True(game.Until(() => game.Logged(" OPTION SAVE OK ")));

			// A new run loads the flags from the server, so music stays off and no lobby music
			// plays.
			game.Restart();
			game.ReachMainMenu();
			Assert.False(Singleton<ConfigManager>.Instance.bSoundFlag[0]);
			Assert.False(Singleton<ConfigManager>.Instance.bSoundFlag[1]);
			Assert.Equal(string.Empty, AudioManager.instance.bgmId);
		}
	}

	[Fact]
	public void SettingsExitQuits()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			game.Tap(1818, 880);
			game.Tap(965, 417);
			Assert.True(EngineHost.quitRequested);
		}
	}
}
