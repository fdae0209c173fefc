using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the effect prefabs and plays them: an effect is a copy of its prefab at a screen point,
/// which goes away after a while.
/// </summary>
public class DGFXManager : Singleton<DGFXManager>
{
	const float kFXLifeTime = 1.0f;

	static readonly string[] s_arrFXName =
	{
		"CFX_HeroAttack", "CFX_HeroMiss", "CFX_HeroDeath", "CFX_MonsterHit", "CFX_MonsterDeath", "CFX_MonsterAppear",
	};

	private Dictionary<string, GameObject> m_listFXObject = new Dictionary<string, GameObject>();

	public void LoadAllFXObject()
	{
		foreach (string strName in s_arrFXName)
		{
			m_listFXObject[strName] = ResourceUtil.LoadFXData(strName);
		}
	}

	public void PalyFX(string strPrefabName, Vector2 position)
	{
		GameObject xPrefab;
		if (!m_listFXObject.TryGetValue(strPrefabName, out xPrefab) || xPrefab == null)
		{
			DGDEFINE.LOG("DGFXManager//PalyFX// unknown effect " + strPrefabName);
			return;
		}
		GameObject xEffect = Instantiate(xPrefab, new Vector3(position.x, position.y, -10f), Quaternion.identity);
		Destroy(xEffect, kFXLifeTime);
	}
}
