using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// The engine's state is global: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started as the start program starts it, against the server stand-in in this process
/// on a free port (the address setting points at it). Frames run in real time.
/// </summary>
public sealed class GameSession : IDisposable
{
	public readonly GameServer.Server server;

	public GameSession(string strServerVersion = "1.000", bool bStart = true)
	{
		EngineHost.Reset();
		server = new GameServer.Server(0, strServerVersion);
		server.Start();
		if (bStart) Start();
	}

	public void Start()
	{
		new GameObject("MaskLayer");
		new GameObject("MainApp").AddComponent<MainApp>();
		Singleton<ConfigManager>.Instance.strServerAddress = server.BaseUrl;
	}

	// Starts the game again on the same server, as a new run of the program.
	public void Restart()
	{
		EngineHost.Reset();
		Start();
	}

	// A command sent straight to the server, as the game would send it.
	public JsonNode Call(string strPath)
	{
		using (HttpClient client = new HttpClient())
		{
			return JsonNode.Parse(client.PostAsync(server.BaseUrl + strPath, null).Result.Content.ReadAsStringAsync().Result);
		}
	}

	public static DGGamePlayer player { get { return MainApp.instance.GamePlayer; } }

	public bool Until(Func<bool> condition, float fSeconds = 10f) { return EngineHost.RunUntil(condition, fSeconds); }

	public bool Shows(string line) { return EngineHost.DescribeScreen().Any(l => l.StartsWith(line)); }

	public bool Logged(string line) { lock (EngineHost.log) return EngineHost.log.Any(l => l.Contains(line)); }

	// A tap, and the frame that lifts it.
	public void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		EngineHost.Frames(2);
	}

	// One phase of a touch with finger 0, and the frame that delivers it.
	public void Touch(TouchPhase ePhase, float x, float y)
	{
		EngineHost.QueueTouch(new Touch { fingerId = 0, phase = ePhase, position = new Vector2(x, y) });
		EngineHost.Frame();
	}

	public void Key(KeyCode key)
	{
		EngineHost.QueueKeyUp(key);
		EngineHost.Frame();
	}

	public static UIGame uiGame { get { return player.xCurrentPopup[(int)GameState.GAME] as UIGame; } }
	public static DGGame rules { get { return MainApp.instance.Game; } }
	public static STRUCT_Hero hero { get { return player.tHero; } }

	// The hero stays protected, so the monsters can be watched for as long as needed.
	public static void Protect()
	{
		hero.nUserState = 15;
		hero.n64UserGodTime = DateTime.Now.Ticks + 600 * 10000000L;
	}

	// From the main menu, starts a game on the wave set and waits until the hero has come in.
	public void StartGame(int nWaveSet = 1)
	{
		int nSeed = 0;
		while (new System.Random(nSeed).Next(1, 3) != nWaveSet) nSeed++;
		UnityEngine.Random.InitState(nSeed);
		Tap(960, 387);
		Assert.True(Until(() => Shows("sprite SCInplay/button_inplay_attack_L_normal") && rules.GetFPS() > 0), "the hero did not come in");
	}

	public void ReachMainMenu()
	{
		Assert.True(Until(() => player.GetPlayerState() == (int)GameState.MAIN), "the main menu did not open");
		EngineHost.Frame();
	}

	public void Dispose()
	{
		// Requests still on their way finish while the server is up.
		EngineHost.Frames(10);
		Assert.Empty(EngineHost.exceptions);
		EngineHost.Reset();
		server.Stop();
	}
}
