/*
 * Loads every tk2d sprite collection the game uses into one dictionary keyed by name, and hands
 * each out by that key. LoadAllSpriteCollection has to run once before any UI asks for data. The
 * popups call GetData while they build themselves in OnAwake, so an earlier lookup finds nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class TK2DSCManager : Singleton<TK2DSCManager>
{
	/// <summary>
	/// Keys are the same strings passed to ResourceUtil, so each lookup key is also the resource
	/// name it was loaded from.
	/// </summary>
	private Dictionary<string, tk2dSpriteCollectionData> m_listSprietCollection = new Dictionary<string, tk2dSpriteCollectionData>();
	public TK2DSCManager()
	{
	}

	/// <summary>
	/// Dictionary.Add throws on an existing key, so a second call fails at the first entry; call
	/// this only once.
	/// </summary>
	public void LoadAllSpriteCollection()
	{
		m_listSprietCollection.Add("SCBackground", ResourceUtil.LoadSpriteCollectionData("SCBackground"));
		m_listSprietCollection.Add("SCBaner", ResourceUtil.LoadSpriteCollectionData("SCBaner"));
		m_listSprietCollection.Add("SCcerberos", ResourceUtil.LoadSpriteCollectionData("SCcerberos"));
		m_listSprietCollection.Add("SCCommon", ResourceUtil.LoadSpriteCollectionData("SCCommon"));
		m_listSprietCollection.Add("SCDGCommon", ResourceUtil.LoadSpriteCollectionData("SCDGCommon"));
		m_listSprietCollection.Add("SCgoblin", ResourceUtil.LoadSpriteCollectionData("SCgoblin"));
		m_listSprietCollection.Add("SCgolem", ResourceUtil.LoadSpriteCollectionData("SCgolem"));
		m_listSprietCollection.Add("SCHero", ResourceUtil.LoadSpriteCollectionData("SCHero"));
		m_listSprietCollection.Add("SCInplay", ResourceUtil.LoadSpriteCollectionData("SCInplay"));
		m_listSprietCollection.Add("SCMain", ResourceUtil.LoadSpriteCollectionData("SCMain"));
		m_listSprietCollection.Add("SCminotauros", ResourceUtil.LoadSpriteCollectionData("SCminotauros"));
		m_listSprietCollection.Add("SCtroll", ResourceUtil.LoadSpriteCollectionData("SCtroll"));
		m_listSprietCollection.Add("SCorc", ResourceUtil.LoadSpriteCollectionData("SCorc"));
		m_listSprietCollection.Add("SCturtle", ResourceUtil.LoadSpriteCollectionData("SCturtle"));
		m_listSprietCollection.Add("SCshroom", ResourceUtil.LoadSpriteCollectionData("SCshroom"));
		m_listSprietCollection.Add("SCkong", ResourceUtil.LoadSpriteCollectionData("SCkong"));
		m_listSprietCollection.Add("SCvulture", ResourceUtil.LoadSpriteCollectionData("SCvulture"));
		m_listSprietCollection.Add("SCboar", ResourceUtil.LoadSpriteCollectionData("SCboar"));
		m_listSprietCollection.Add("SCbee", ResourceUtil.LoadSpriteCollectionData("SCbee"));
	}

	/// <summary>
	/// Uses the dictionary indexer, so an unknown or not yet loaded name throws
	/// KeyNotFoundException rather than returning null.
	/// </summary>
	public tk2dSpriteCollectionData GetData(string strName)
	{
		return m_listSprietCollection[strName];
	}
}
