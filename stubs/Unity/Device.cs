// Stand-in for the Unity engine: time, input, screen, application, device and log, with the
// game's target device (an Android handheld with a 1920x1080 screen). Input is what the host
// (EngineHost) says for the current frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum RuntimePlatform { Android = 11 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static readonly List<Touch> s_touches = new List<Touch>();
		internal static readonly List<KeyCode> s_keysUp = new List<KeyCode>();

		public static int touchCount { get { return s_touches.Count; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return s_keysUp.Contains(key); }
		/// <summary>
		/// Always LandscapeLeft in this stub, whatever the device does; Unity reports the device's
		/// physical orientation.
		/// </summary>
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920x1080 here; Unity returns the real screen size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return EngineHost.version; } }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			EngineHost.quitRequested = true;
		}

		/// <summary>
		/// Only logs the address; Unity opens it in the device's browser or handler app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string deviceUniqueIdentifier { get { return EngineHost.deviceUniqueIdentifier; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write("Error: " + message); }

		static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			lock (EngineHost.log) EngineHost.log.Add(line);
			Console.WriteLine(line);
		}
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> s_floats = new Dictionary<string, float>();

		public static void SetFloat(string key, float value) { s_floats[key] = value; }

		public static float GetFloat(string key, float defaultValue)
		{
			float value;
			return s_floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void DeleteAll() { s_floats.Clear(); }
	}
}
