/*
 * Data and state holders for a play session. They cover accumulated score, best combo and per-NPC
 * kill counts; user account fields; the hero's HP, SP, timers and selected spec; and monsters and
 * monster waves. Monsters take their stats from SpecManager specs scaled by the spec's scale
 * percentage and drive a UILayerAnimationMonster layer for animation. On a lethal single hit, a
 * monster removes itself from MainApp's game monster list. Hero skill cooldowns are stored as
 * absolute times built from the game player's tick time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class STRUCT_PLAYDATA
{
    private int m_nTotalScore;
    private int m_nMaxCombo;
    /// <summary>
    /// Keyed by NPC ID, so each NPC has one entry and iteration runs in ascending ID order.
    /// </summary>
    private SortedList<int, STRUCT_KILLDATA> m_listKillData;

    public STRUCT_PLAYDATA()
    {
        m_listKillData = new SortedList<int, STRUCT_KILLDATA>();
        InitStruct();
    }

    public void InitStruct ()
    {
        m_nTotalScore = 0;
        m_nMaxCombo = 0;
        m_listKillData.Clear();
    }

    public void AddPlayData(int nAddScore, int nCombo, string strNPCIDList)
    {
        char[] splitter = {';'};
        // The input is a semicolon-separated list of NPC IDs, one per kill; for example, 3;5;3;
        // adds 2 to NPC 3 and 1 to NPC 5. Empty entries are dropped, a non-numeric entry makes
        // int.Parse throw, and a null list throws.
        string[] strNPCIDArr = strNPCIDList.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < strNPCIDArr.Length; i++)
        {
            int nNPCID = int.Parse(strNPCIDArr[i]);

            // ID 0 is skipped; negative IDs are counted here but left out by GetKillDataString and
            // GetKillCont.
            if(nNPCID != 0)
            {
                if(m_listKillData.ContainsKey(nNPCID))
                {
                    m_listKillData[nNPCID].nNPCCount = m_listKillData[nNPCID].nNPCCount + 1;
                }
                else
                {
                    STRUCT_KILLDATA killData_Tmp = new STRUCT_KILLDATA();
                    killData_Tmp.nNPCID = nNPCID;
                    killData_Tmp.nNPCCount = 1;
                    m_listKillData.Add(killData_Tmp.nNPCID, killData_Tmp);
                }

            }
        }

        // Zero or negative scores are ignored, so this method never lowers the total.
        if(nAddScore > 0)
        {
            m_nTotalScore = m_nTotalScore + nAddScore;  
        }   

        // Keeps the highest combo seen, not the most recent one.
        if(nCombo > m_nMaxCombo)
        {
            m_nMaxCombo = nCombo;
        }

    }

    public int GetTotalScore ()
    {
        return m_nTotalScore;
    }

    public int GetMaxCombo ()
    {
        return m_nMaxCombo;
    }

    public string GetKillDataString ()
    {
        string strReturn = string.Empty;

        foreach(STRUCT_KILLDATA killData in m_listKillData.Values)
        {
            if(killData.nNPCID > 0)
            {
                // Each entry appends ID;count;. With NPC 3 killed twice and NPC 5 once, the result
                // is 3;2;5;1;. No entries gives an empty string.
                strReturn = string.Format("{0}{1};{2};", strReturn, killData.nNPCID, killData.nNPCCount);
            }
        }

        return strReturn;
    }

    public int GetKillCont ()
    {
        int nReturn = 0;

        foreach(STRUCT_KILLDATA killData in m_listKillData.Values)
        {
            if(killData.nNPCID > 0)
            {
                // Sums kills across all positive IDs; the data above gives 3.
                nReturn += killData.nNPCCount;
            }
        }

        return nReturn;
    }

}

/// <summary>
/// Field container with no behaviour; its string fields start empty rather than null.
/// </summary>
public class STRUCT_USERDATA
{
    public int nUserUID;
    public int nLoginDate;
    public int nLogoutDate;
    public int nRegisterDate;
    public int nLanguageCode;
    public int nUserBestScore;
    public int nUserRanking;
    public int nUserCombo;
    public int nLoginCount;
    public int nPlayCount;
    public int nBgmOption;
    public int nSoundOption;
    public int nAPPReviewFlag;

    public string strGoogleID = string.Empty;
    public string strGoogleNickname = string.Empty;
    public string strGoogleImageURL = string.Empty;
    public string strSessionID = string.Empty;
    public string strDeviceID = string.Empty;
    public string strUserPushID = string.Empty;
}

public class STRUCT_Hero
{
    private int m_nHP;
    private int m_nSP;
    private long m_n64SkillCoolTime;
    private int m_nUserState;
    private long m_n64UserGodTime;

    private long m_n64UserLastAttackTime;
    private long m_n64AttackAbleTime;
    public bool bAttackAbleFlag;

	public Spec_Hero[] SpecHero;

    private int m_nHeroSelectLayer;

    public int nReviveCount;

    public int nHP
    {
        get
        {
            return m_nHP;
        }

        set
        {
           m_nHP = value;
        }
    }

    public int nSP
    {
        get
        {
            return m_nSP;
        }

        set
        {
           m_nSP = value;
        }
    }

    public void SetSkillCoolTIme()
    {
        // The deadline is the current tick time plus the selected hero spec's cooltime times
        // 10,000,000; for example, a cooltime of 3 at tick 100 gives 30,000,100. SpecHero must be
        // set and must hold an entry at nHeroSelectLayer.
        m_n64SkillCoolTime = MainApp.instance.GamePlayer.GetTickTime() + SpecHero[m_nHeroSelectLayer].nHeroSkillCoolTime * 10000000;
    }

    public long GetSkillCoolTime()
    {
        return m_n64SkillCoolTime;
    }
    
    public void AddGapSkillCoolTime(long n64GapTime)
    {
        // A positive gap moves the deadline later; a negative gap moves it earlier.
        m_n64SkillCoolTime = m_n64SkillCoolTime + n64GapTime;
    }

    public int nUserState
    {
        get
        {
            return m_nUserState;
        }

        set
        {
            m_nUserState = value;
        }
    }

    public long n64UserGodTime
    {
        get
        {
            return m_n64UserGodTime;
        }

        set
        {
            m_n64UserGodTime = value;
        }
    }

    public long n64UserLastAttackTime
    {
        get
        {
            return m_n64UserLastAttackTime;
        }

        set
        {
            m_n64UserLastAttackTime = value;
        }
    }

    public long n64AttackAbleTime
    {
        get
        {
            return m_n64AttackAbleTime;
        }

        set
        {
            m_n64AttackAbleTime = value;
        }
    }

    public int nHeroSelectLayer
    {
        get
        {
            return m_nHeroSelectLayer;
        }

        set
        {
            m_nHeroSelectLayer = value;
        }
    }

    /// <summary>
    /// InitStruct also clears SpecHero, while ReSetHero below resets the same counters but keeps
    /// the loaded hero specs.
    /// </summary>
    public void InitStruct()
    {
        m_nHP = 0;
        m_nSP = 0;
        m_nUserState = 0;
        m_nHeroSelectLayer = 0;
        bAttackAbleFlag = true;
        m_n64AttackAbleTime = 0;

        m_n64UserLastAttackTime = 0;
        m_n64UserGodTime = 0;
        SpecHero = null;
        m_n64SkillCoolTime = 0;
        nReviveCount = 0;
    }

    public void ReSetHero()
    {
        m_nHP = 0;
        m_nSP = 0;
        m_nUserState = 0;
        m_nHeroSelectLayer = 0;
        bAttackAbleFlag = true;
        m_n64AttackAbleTime = 0;

        m_n64UserLastAttackTime = 0;
        m_n64UserGodTime = 0;
        m_n64SkillCoolTime = 0;
        nReviveCount = 0;
    }
}

public class STRUCT_Monster
{
    private int m_nListKey;
    private int m_nState;                  //Monster 상태.
    private int m_nHP;                         //Monster HP
    private int m_nHitSize;                //Monster 피격 판정 사이즈
    private int m_nAttackRange;            //Monster 근접 공격 범위
    private int m_nSkillRange;             //Monster 스킬 범위.
    private int m_nSpeed;                  //Monster 이동 속도
    private int m_nKnockBackRange;         //Monster 넉백 범위
    private int m_nRegenHeight;            //Monster 비행 타입의 경우 Y축 위치 시작 위치.
    private int m_nScore;
    private Spec_Monster m_specMonster = new Spec_Monster();
    /// <summary>
    /// Each monster instance creates its own animation layer when constructed.
    /// </summary>
    public UILayerAnimationMonster layerMonster = UILayerAnimationMonster.Create();
    

    public STRUCT_Monster()
    {
        // State starts at 1 and the stats start at 0 until InitMonster copies them from a spec.
        m_specMonster.InitData();

        m_nState = 1;
        m_nHP = 0;
        m_nHitSize = 0;
        m_nAttackRange = 0;
        m_nSpeed = 0;
        m_nKnockBackRange = 0;
        m_nRegenHeight = 0;
    }

    public int nListKey
    {
        get
        {
            return m_nListKey;
        }
    }

    public int nState
    {
        get
        {
            return m_nState;
        }
    }

    public int nHitSize
    {
        get
        {
            return m_nHitSize;
        }
    }

    public int nAttackRange
    {
        get
        {
            return m_nAttackRange;
        }
    }

    public int nSkillRange
    {
        get
        {
            return m_nSkillRange;
        }
    }

    public int nRegenHeight
    {
        get
        {
            return m_nRegenHeight;
        }
    }

    public void SetRegenHeight (int nValue)
    {
        m_nRegenHeight = nValue;
    }

    public int nScore
    {
        get
        {
            return m_nScore;
        }
    }

    public Spec_Monster specMonster
    {
        get
        {
            return m_specMonster;
        }
    }

    public void InitMonster (int nMonsterID, int nMovingType, int nFlyValue, int nListKey, int nScore)
    {
        m_nListKey = nListKey;
        m_nScore = nScore;
        Spec_Monster specMonster = Singleton<SpecManager>.Instance.GetSpec_Monster(nMonsterID);
        m_specMonster = specMonster;
        m_nHP = specMonster.nMonsterHp;
        // Sizes are scaled by the spec scale as a percentage, with the fraction truncated; for
        // example, hit size 40 at scale 150 becomes 60.
        m_nHitSize = (int)(specMonster.nMonsterHitSize * (specMonster.nMonsterScale / 100.0f));
        m_nAttackRange = (int)(specMonster.nMonsterAttackrange * (specMonster.nMonsterScale / 100.0f));
        m_nSpeed = specMonster.nMonsterMoveSpeed;
        m_nKnockBackRange = specMonster.nMonsterKnockback;
        // Some pattern types override values from nMonsterPattenValue. Types 11 and 6 set the
        // regen height from index 0 and replace nFlyValue with index 1 or 2 respectively. Type 4
        // sets the skill range from index 0. All other types keep the nFlyValue that was passed
        // in.
        if (specMonster.nMonsterPattenType == 11)
        {
            m_nRegenHeight = specMonster.nMonsterPattenValue[0];
            nFlyValue = specMonster.nMonsterPattenValue[1];
        }
        else if (specMonster.nMonsterPattenType == 6)
        {
            m_nRegenHeight = specMonster.nMonsterPattenValue[0];
            nFlyValue = specMonster.nMonsterPattenValue[2];
        }
        else if (specMonster.nMonsterPattenType == 4)
        {
            m_nSkillRange = specMonster.nMonsterPattenValue[0];
        }

        layerMonster.InitMonster(specMonster, nMovingType, nFlyValue, m_nScore, nListKey);
    }

    //몬스터 피격 함수.
    public int BeHitMonster (int nListIndex)
    {
        // Each call removes 1 HP; only the hit that lands exactly on 0 is treated as lethal.
        m_nHP = m_nHP - 1;
        if (m_nHP == 0)
        {
            if (specMonster.nMonsterGrade == 2)
            {
                (layerMonster.parent as UIGame).SetBossHPBar(m_specMonster.nMonsterHp, m_nHP);
            }
            layerMonster.DeathAniRun();
            // nListIndex must be this monster's current position in slistMonster, because the
            // monster is removed by index. That index is returned on death, while -1 means the
            // monster survived.
            MainApp.instance.Game.slistMonster.RemoveAt(nListIndex);
            return nListIndex;
        }
        layerMonster.BeHitMonster(m_nHP , m_nKnockBackRange, specMonster.nMonsterKnockbackRes);
        // Grade 2 monsters also refresh the boss HP bar, which requires the layer's parent to be a
        // UIGame.
        if (specMonster.nMonsterGrade == 2)
		{
            (layerMonster.parent as UIGame).SetBossHPBar(m_specMonster.nMonsterHp, m_nHP);
        }
        return -1;
    }

    public int BeSpcialHitMonster()
    {
        // A special hit deals 5 damage. If that is lethal, HP drops at once and can go negative (3
        // becomes -2), the death animation plays, and the monster is not removed from the list
        // here. Otherwise the damage is applied as five 1-point hits, each animated; for example,
        // 8 ends at 3.
        if (m_nHP - 5 <= 0)
        {
            m_nHP = m_nHP - 5;
            layerMonster.DeathAniRun();
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                m_nHP = m_nHP - 1;
                layerMonster.BeHitMonster(m_nHP, m_nKnockBackRange, specMonster.nMonsterKnockbackRes);
                if (specMonster.nMonsterGrade == 2)
                {
                    (layerMonster.parent as UIGame).SetBossHPBar(m_specMonster.nMonsterHp, m_nHP);
                }
            }
        }

        // Returns the remaining HP; a value of 0 or below marks a kill.
        return m_nHP;
    }

    public int GetMovingType ()
    {
        return layerMonster.nMovingType;
    }
}

public class STRUCT_MonsterWave
{
    public Spec_MonsterWave specMonsterWave;
    public bool bRegen;

    /// <summary>
    /// Starts with bRegen false and a fresh spec until InitMonsterWave replaces it.
    /// </summary>
    public STRUCT_MonsterWave()
    {
        bRegen = false;
        specMonsterWave = new Spec_MonsterWave();
    }

    public void InitMonsterWave(Spec_MonsterWave specWave)
    {
        specMonsterWave = specWave;
    }
}
