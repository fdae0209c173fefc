/*
 * Holds every table the loader parsed and answers lookups on them for the rest of the game.
 * Monsters, heroes and achievements are keyed by their IDs, waves by the packed set/stage/order
 * key, and text by its string ID. Effects sit in an unkeyed list that is searched by monster and
 * actor state. The int-keyed Add methods log and ignore a repeated key, while AddSpec_Text throws
 * on one. CheckAchievement compares a progress count with the achievement thresholds and reports
 * tiers to GooglePlayManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 스펙 관리자
public class SpecManager : Singleton<SpecManager> {
	// 몬스터 리스트
    private SortedList<int, Spec_Monster> m_slistMonster = new SortedList<int, Spec_Monster>();
	
	
	// 몬스터 웨이브 리스트
    private SortedList<int, Spec_MonsterWave> m_slistMonsterWave = new SortedList<int, Spec_MonsterWave>();

	// 영웅 리스트
    private SortedList<int, Spec_Hero> m_slistHero = new SortedList<int, Spec_Hero>();
    private SortedList<int, Spec_Achievement> m_slistAchievement = new SortedList<int, Spec_Achievement>();
    
    private SortedList<string, SPEC_TEXT> m_slistText = new SortedList<string, SPEC_TEXT>();
    
    private List<Spec_Effect> m_listEffect = new List<Spec_Effect>();

    #region -- Public Method --
    
    public void AddSpec_Text(string strTextID, SPEC_TEXT specText)
	{
		m_slistText.Add(strTextID, specText);
	}
	
	public  string GetText_Value(string strTextID)
	{
        SPEC_TEXT xSpec = new SPEC_TEXT();


        // TryGetValue overwrites xSpec in every case, with null when the ID is missing, so the
        // object created above is never used.
        m_slistText.TryGetValue(strTextID, out xSpec);





        // nLanguage picks the slot: 0 is the file's first text column and 1 the second. A missing
        // ID and an empty cell both give an empty string.
        if (null != xSpec && xSpec.strTextValue[Singleton<ConfigManager>.Instance.nLanguage] != string.Empty)
		{
            // Literal backslash-n pairs from the file become real line breaks, so A\nB displays on
            // two lines.
            return xSpec.strTextValue[Singleton<ConfigManager>.Instance.nLanguage].Replace("\\n", "\n");

		}
		return string.Empty;
	}

    public void AddSpec_Achievement(int nKey, Spec_Achievement xSpec)
    {
        if (m_slistAchievement.ContainsKey(nKey) == true)
        {
            DGDEFINE.LOG("SpecManager//AddSpec_Achievement// 중복되는 KEY");
        }
        else
        {
            m_slistAchievement.Add(nKey, xSpec);
        }
    }


    /// <summary>
    /// Returns the manager's own list, so a caller's changes alter the stored table.
    /// </summary>
    public SortedList<int, Spec_Achievement> GetListAchievement()
    {
        return m_slistAchievement;
    }



    /// <summary>
    /// Each achievement with matching main and sub type reports every tier whose threshold is at
    /// most nCount at 100, then reports the tier after it at 0. With thresholds 10, 50, 100, 500,
    /// 1000 and nCount 60, the calls run tier 0 at 100, tier 1 at 0, tier 1 at 100, then tier 2 at
    /// 0.
    /// </summary>
    public void CheckAchievement(int nMainType, int nSubType, int nCount)
    {
        foreach( Spec_Achievement xSpec in m_slistAchievement.Values )
        {
            if( xSpec.nMainType == nMainType && xSpec.nSubType == nSubType)
            {
                for (int i = 0; i < 5; i++)
                {
                    if(nCount >= xSpec.nValue[i])
                    {
                        Singleton<GooglePlayManager>.Instance.RegisterAchievements(xSpec.strGoogleID[i], 100.0f);
                        // Tier 4 has no next tier, so the call is skipped there to stay inside the
                        // five slots.
                        if (i < 4)
                        {
                            Singleton<GooglePlayManager>.Instance.RegisterAchievements(xSpec.strGoogleID[i + 1], 0.0f);
                        }
                    }

                }
            }
        }
    }


    public void AddSpec_Effect(Spec_Effect xSpec)
    {
        if( null == xSpec)
            return;

        m_listEffect.Add(xSpec);
        
    }

    public List<Spec_Effect> Get_Monster_Effect_List(int nMonsterID, int nActorState)
    {
        List<Spec_Effect> vList = new List<Spec_Effect>();

        for (int i = 0; i < m_listEffect.Count; i++ )
        {
            if ((m_listEffect[i].nMonsterID == nMonsterID) && (m_listEffect[i].nActorState == nActorState))
            {
                vList.Add(m_listEffect[i]);
            }
        }

        // Gives null rather than an empty list when nothing matches, so callers must check for
        // null.
        if( vList.Count == 0)
            return null;
            
            return vList;
    }


    public void AddSpec_Hero(int nKey, Spec_Hero xSpec)
    {
        if (m_slistHero.ContainsKey(nKey) == true)
        {
        	DGDEFINE.LOG("SpecManager//AddSpec_Hero// 중복되는 KEY");
        }
        else
        {
            m_slistHero.Add(nKey, xSpec);
        }
    }
    
    
    public SortedList<int, Spec_Hero> GetListHero()
    {
        return m_slistHero;
    }
    
    
    
    public void AddSpec_Monster(int nMonsterID, Spec_Monster xSpec)
    {
        if (m_slistMonster.ContainsKey(nMonsterID) == true)
        {
        	DGDEFINE.LOG("SpecManager//AddSpec_Monster// 중복되는 KEY");
        }
        else
        {
            m_slistMonster.Add(nMonsterID, xSpec);
        }
    }
    
    /// <summary>
    /// Gives null for an unknown monster ID.
    /// </summary>
    public Spec_Monster GetSpec_Monster(int nMonsterID)
    {
        Spec_Monster xSpec = null;

        if (m_slistMonster.ContainsKey(nMonsterID) == true)
        {
            xSpec = m_slistMonster[nMonsterID];
        }
        return xSpec;
    }
    
    // 몬스터 웨이브
    public void AddSpec_MonsterWave(int nKey, Spec_MonsterWave xSpec)
    {
        if (m_slistMonsterWave.ContainsKey(nKey) == true)
        {
        	DGDEFINE.LOG("SpecManager//AddSpec_MonsterWave// 중복되는 KEY");
        }
        else
        {
            m_slistMonsterWave.Add(nKey, xSpec);
        }
    }
    
    public Spec_MonsterWave GetSpec_MonsterWave(int nKey)
    {
        Spec_MonsterWave xSpec = null;

       
        
        if (m_slistMonsterWave.ContainsKey(nKey) == true)
        {
            xSpec = m_slistMonsterWave[nKey];
        }
        return xSpec;
    }


    /// <summary>
    /// Counts first to size the array, then fills it in the list's key order, which sorts a set's
    /// waves by order and then by stage. Gives null when the set has no waves.
    /// </summary>
    public Spec_MonsterWave[] GetMonsterWaveSet(int nWaveSetID)
    {
        int nCount = GetMonsterWaveSetCount(nWaveSetID);
        int nOrderIndex = 0;
        if( 0 >= nCount)
        {
            return null;    
        }

        Spec_MonsterWave[] specs = new Spec_MonsterWave[nCount];

        for ( int i=0; i<m_slistMonsterWave.Count;i++)
        {
            if(m_slistMonsterWave.Values[i].nWaveSet == nWaveSetID)
            {
                specs[nOrderIndex] = m_slistMonsterWave.Values[i];
                ++nOrderIndex;
            }
        }

        return specs;
    }
    
    
    public int GetMonsterWaveSetCount(int nWaveSetID)
    {
        int nCount = 0;

        for (int i = 0; i < m_slistMonsterWave.Count; i++)
        {
            if (m_slistMonsterWave.Values[i].nWaveSet == nWaveSetID)
            {
                ++nCount;
            }
        }

        return nCount;
    }
    
    
    /// <summary>
    /// Starts from 0, so an empty table or one with only negative set numbers gives 0.
    /// </summary>
    public int GetMaxMonsterWaveSet()
    {
        int nMaxWaveSet = 0;

        for (int i = 0; i < m_slistMonsterWave.Count; i++)
        {
            if (m_slistMonsterWave.Values[i].nWaveSet >= nMaxWaveSet)
            {
                nMaxWaveSet = m_slistMonsterWave.Values[i].nWaveSet;
            }
        }

        return nMaxWaveSet;
    }

    #endregion


}

public class STRUCT_KILLDATA
{
    public int nUserUID;
    public int nNPCID;
    public int nNPCCount;

}
