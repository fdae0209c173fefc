// Stand-in for the Unity engine: the part that hosts the game. It is not a Unity API; the start
// program and the tests drive the engine through it. It runs the frame loop (Start, Update,
// LateUpdate, OnGUI, then the frame's destroys) at 60 frames a second of real time, feeds the
// input of each frame, keeps the stand-in settings, and lists what would be on the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Settings of the stand-in.
		public static string version = "1.000";
		public static string deviceUniqueIdentifier = "standin-device-0001";
		public static string localPlayerId = "g1000000001";
		public static string localPlayerName = "Local Player";
		public static string localPlayerImageUrl = string.Empty;
		public static bool signInFails;

		public static bool quitRequested;
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> s_posted = new List<Action>();
		static readonly List<Touch> s_pendingTouches = new List<Touch>();
		static readonly List<Touch> s_nextFrameTouches = new List<Touch>();
		static readonly List<KeyCode> s_pendingKeys = new List<KeyCode>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static double s_lastFrame = -1;
		static int s_nNextFingerId;

		public const double kFrameSeconds = 1.0 / 60.0;

		internal static void Register(GameObject go) { sceneObjects.Add(go); }

		internal static void OnComponentAdded(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null) return;
			behaviour.m_start = Bind(behaviour, "Start");
			behaviour.m_update = Bind(behaviour, "Update");
			behaviour.m_lateUpdate = Bind(behaviour, "LateUpdate");
			behaviour.m_onGUI = Bind(behaviour, "OnGUI");
			s_behaviours.Add(behaviour);
			Invoke(Bind(behaviour, "Awake"));
		}

		// Unity calls a message on the most derived class that declares it, at any access level.
		static MethodInfo FindMessage(Type type, string message)
		{
			string key = type.FullName + ":" + message;
			MethodInfo method;
			if (s_methods.TryGetValue(key, out method)) return method;
			for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			s_methods[key] = method;
			return method;
		}

		static Action Bind(object target, string message)
		{
			MethodInfo method = FindMessage(target.GetType(), message);
			return method == null ? null : () => method.Invoke(target, null);
		}

		static void Invoke(Action action)
		{
			if (action == null) return;
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				exceptions.Add(inner);
				Debug.LogError(inner.ToString());
			}
		}

		// Runs the action on the main thread at the start of the next frame (Android messages,
		// plug-in callbacks).
		public static void Post(Action action) { lock (s_posted) s_posted.Add(action); }

		// Finds the game object by name and calls the named method with the message on its
		// components, as UnitySendMessage does.
		public static void SendMessage(string objectName, string methodName, string message)
		{
			Post(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) return;
				foreach (Component c in go.m_components.ToArray())
				{
					MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
					if (m != null) Invoke(() => m.Invoke(c, new object[] { message }));
				}
			});
		}

		internal static void DestroyLater(Object obj, float fDelay)
		{
			if (ReferenceEquals(obj, null)) return;
			s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + fDelay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_bDestroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
			{
				go.m_bDestroyed = true;
				foreach (Component c in go.m_components.ToArray()) DestroyComponent(c);
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				go.transform.parent = null;
				sceneObjects.Remove(go);
			}
			else if (component is Transform)
			{
				DestroyNow(component.gameObject);
			}
			else if (component != null)
			{
				if (component.gameObject != null) component.gameObject.m_components.Remove(component);
				DestroyComponent(component);
			}
			else
			{
				obj.m_bDestroyed = true;
			}
		}

		static void DestroyComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				s_behaviours.Remove(behaviour);
				Invoke(Bind(behaviour, "OnDestroy"));
			}
			component.m_bDestroyed = true;
		}

		static bool IsRunning(MonoBehaviour b)
		{
			return !b.m_bDestroyed && b.enabled && b.gameObject != null && b.gameObject.activeInHierarchy;
		}

		// Input for the coming frames.
		public static void QueueTouch(Touch touch) { s_pendingTouches.Add(touch); }
		public static void QueueKeyUp(KeyCode key) { s_pendingKeys.Add(key); }

		// A touch at the point this frame, lifted the next frame.
		public static void Tap(float x, float y)
		{
			int nFingerId = s_nNextFingerId++;
			Vector2 position = new Vector2(x, y);
			QueueTouch(new Touch { fingerId = nFingerId, phase = TouchPhase.Began, position = position });
			s_nextFrameTouches.Add(new Touch { fingerId = nFingerId, phase = TouchPhase.Ended, position = position });
		}

		// Runs one frame, waiting first so that frames come 60 times a second.
		public static void Frame()
		{
			double now = s_clock.Elapsed.TotalSeconds;
			if (s_lastFrame >= 0 && now - s_lastFrame < kFrameSeconds)
			{
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(kFrameSeconds - (now - s_lastFrame)));
				now = s_clock.Elapsed.TotalSeconds;
			}
			Time.deltaTime = s_lastFrame < 0 ? (float)kFrameSeconds : (float)Math.Min(now - s_lastFrame, 0.1);
			Time.time += Time.deltaTime;
			s_lastFrame = now;

			Action[] posted;
			lock (s_posted) { posted = s_posted.ToArray(); s_posted.Clear(); }
			foreach (Action action in posted) Invoke(action);

			Input.s_touches.Clear();
			Input.s_touches.AddRange(s_pendingTouches);
			s_pendingTouches.Clear();
			s_pendingTouches.AddRange(s_nextFrameTouches);
			s_nextFrameTouches.Clear();
			Input.s_keysUp.Clear();
			Input.s_keysUp.AddRange(s_pendingKeys);
			s_pendingKeys.Clear();

			MonoBehaviour[] behaviours = s_behaviours.ToArray();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.m_bStarted && IsRunning(b)) { b.m_bStarted = true; Invoke(b.m_start); }
			}
			foreach (MonoBehaviour b in behaviours) if (b.m_bStarted && IsRunning(b)) Invoke(b.m_update);
			foreach (MonoBehaviour b in behaviours) if (b.m_bStarted && IsRunning(b)) Invoke(b.m_lateUpdate);
			foreach (MonoBehaviour b in behaviours) if (b.m_bStarted && IsRunning(b)) Invoke(b.m_onGUI);

			foreach (KeyValuePair<Object, float> entry in s_destroys.ToArray())
			{
				if (entry.Value > Time.time) continue;
				s_destroys.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		public static void Frames(int nCount)
		{
			for (int i = 0; i < nCount && !quitRequested; i++) Frame();
		}

		// Runs frames until the condition holds or the time runs out; tells whether it held.
		public static bool RunUntil(Func<bool> condition, float fSeconds)
		{
			double end = s_clock.Elapsed.TotalSeconds + fSeconds;
			while (!condition())
			{
				if (s_clock.Elapsed.TotalSeconds > end || quitRequested) return condition();
				Frame();
			}
			return true;
		}

		// What would be on the screen, in drawing order: every visible sprite (collection/name)
		// and text, with the centre of its screen bounds.
		public static List<string> DescribeScreen()
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in sceneObjects.ToArray())
			{
				if (go.transform.parent == null) Describe(go, lines);
			}
			return lines;
		}

		static void Describe(GameObject go, List<string> lines)
		{
			if (!go.activeSelf) return;
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null && renderer.enabled)
			{
				tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
				TextMesh textMesh = go.GetComponent<TextMesh>();
				Vector3 center = renderer.bounds.center;
				string where = string.Format(CultureInfo.InvariantCulture, "{0:F0} {1:F0}", center.x, center.y);
				if (sprite != null && sprite.CurrentSprite != null && sprite.color.a > 0f)
				{
					lines.Add("sprite " + sprite.Collection.name + "/" + sprite.CurrentSprite.name + " " + where);
				}
				else if (textMesh != null && !string.IsNullOrEmpty(textMesh.text) && textMesh.color.a > 0f)
				{
					lines.Add("text \"" + textMesh.text.Replace("\n", "\\n") + "\" " + where);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray()) Describe(child.gameObject, lines);
		}

		// Ends the scene: every object is destroyed and the engine's own state starts over.
		public static void Reset()
		{
			foreach (GameObject go in sceneObjects.ToArray()) DestroyNow(go);
			s_destroys.Clear();
			lock (s_posted) s_posted.Clear();
			s_pendingTouches.Clear();
			s_nextFrameTouches.Clear();
			s_pendingKeys.Clear();
			quitRequested = false;
			signInFails = false;
			log.Clear();
			exceptions.Clear();
			PlayerPrefs.DeleteAll();
			Social.Active = null;
			GooglePlayGames.PlayGamesPlatform.ResetStandIn();
			AndroidJavaObject.ResetStandIn();
			GoogleMobileAds.Api.InterstitialAd.ResetStandIn();
		}
	}
}
