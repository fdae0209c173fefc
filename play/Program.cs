// The start: loads the game's scene as Unity would (a game object MaskLayer, then one holding
// MainApp), runs the engine stand-in's frame loop, and reads commands from standard input:
//   tap X Y   a touch at virtual X,Y, lifted the next frame
//   key NAME  that key released this frame (Escape, UpArrow, DownArrow, LeftArrow, RightArrow)
//   wait N    N frames
//   show      print what is on the screen
//   quit
// The game's log lines go to standard output. The end of the input ends the program once the
// commands before it have run.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main()
	{
		ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
		bool bInputEnded = false;
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) commands.Enqueue(line);
			bInputEnded = true;
		});
		reader.IsBackground = true;
		reader.Start();

		new GameObject("MaskLayer");
		new GameObject("MainApp").AddComponent<MainApp>();

		int nWaitFrames = 0;
		while (!EngineHost.quitRequested)
		{
			string command;
			if (nWaitFrames > 0)
			{
				nWaitFrames--;
			}
			else if (commands.TryDequeue(out command))
			{
				nWaitFrames = Execute(command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			else if (bInputEnded)
			{
				break;
			}
			EngineHost.Frame();
		}
	}

	// Runs one command; gives the number of frames to wait before the next one.
	static int Execute(string[] words)
	{
		if (words.Length == 0) return 0;
		switch (words[0])
		{
		case "tap":
			EngineHost.Tap(float.Parse(words[1]), float.Parse(words[2]));
			return 0;
		case "key":
			EngineHost.QueueKeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			return 0;
		case "wait":
			return int.Parse(words[1]);
		case "show":
			Console.WriteLine("--- screen");
			foreach (string line in EngineHost.DescribeScreen()) Console.WriteLine(line);
			Console.WriteLine("---");
			return 0;
		case "quit":
			EngineHost.quitRequested = true;
			return 0;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			return 0;
		}
	}
}
