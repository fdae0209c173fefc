// Stand-in for the Unity engine: Resources, text assets and audio. Resources.Load(path) finds
// Resources/<path>.<any extension> beside the program: text assets give the text; audio clips,
// fonts, textures and game objects are named placeholders; any other type (such as a 2D Toolkit
// sprite collection) is read from JSON of its public fields. Audio is not played: a source
// only keeps its clip, volume and playing state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		// Stand-in only: the last clip given to PlayOneShot.
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

		public static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			string file = FindFile(path);
			if (file == null) return null;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".ogg": case ".wav": case ".mp3": return Load(path, typeof(AudioClip));
				case ".ttf": case ".otf": return Load(path, typeof(Font));
				case ".png": case ".jpg": return Load(path, typeof(Texture2D));
				case ".prefab": return Load(path, typeof(GameObject));
				default: return Load(path, typeof(TextAsset));
			}
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object asset;
			if (s_loaded.TryGetValue(key, out asset)) return asset;
			string file = FindFile(path);
			if (file == null) return null;
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file));
			else if (type == typeof(AudioClip)) asset = new AudioClip();
			else if (type == typeof(Font)) asset = new Font();
			else if (type == typeof(Texture2D)) asset = new Texture2D(0, 0);
			else if (type == typeof(GameObject)) asset = new GameObject(name, false);
			else asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file), type, s_json);
			asset.name = name;
			s_loaded[key] = asset;
			return asset;
		}

		public static T GetBuiltinResource<T>(string path) where T : Object
		{
			Object asset = typeof(T) == typeof(Font) ? new Font() : null;
			if (asset != null) asset.name = path;
			return asset as T;
		}

		static string FindFile(string path)
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir))
			{
				if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase)) return file;
			}
			return null;
		}
	}
}
