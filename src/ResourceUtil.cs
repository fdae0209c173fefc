/*
 * Loads assets from Unity Resources; each helper adds its subfolder to the name and passes it to
 * Load, which prefixes kFolder_Root.
 */
using UnityEngine;

// ResourceUtil: 리소스 로드를 위해 사용하는 함수들을 모아놓는다.
public static class ResourceUtil
{
	/////////////////////////////////////////////////////////////////////
	// const

	public const string kFolder_Root = "";

	/////////////////////////////////////////////////////////////////////
	// implementation

	public static T Load<T>(string sPath) where T : Object
	{
		// Resources.Load returns null when no asset of type T is found, so callers must check the
		// result; for example, LoadSound with snd_ui_click requests kFolder_Root followed by
		// Sounds/snd_ui_click.
		return Resources.Load<T>(string.Format("{0}{1}", kFolder_Root, sPath));
	}

	public static TextAsset LoadConfig(string sName)
	{
		return Load<TextAsset>(string.Format("Config/{0}", sName));
	}

	public static Font LoadFont(string sName)
	{
		return Load<Font>(string.Format("Fonts/{0}", sName));
	}

	public static tk2dSpriteCollectionData LoadSpriteCollectionData(string sName)
	{
		return Load<tk2dSpriteCollectionData>(string.Format("SpriteCollectionPrefabs/{0}", sName));
	}

	public static GameObject LoadFXData(string sName)
	{
		return Load<GameObject>(string.Format("3DCartoonFX/{0}", sName));
	}

	public static AudioClip LoadSound(string sName)
	{
		return Load<AudioClip>(string.Format("Sounds/{0}", sName));
	}
}
