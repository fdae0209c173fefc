/*
 * Holds one hero record: next and previous step IDs, scale, skill cooldown, hit size, attack
 * ranges and, for each animation state, an image path with a count and an fps value. The attack
 * and miss states each keep three variants in parallel arrays of length 3, and nAttackRange also
 * has three entries. The constructor calls InitData, which can also be called later to reset an
 * existing instance.
 */
using UnityEngine;

public class Spec_Hero {
    public int nHeroID; 
    public string strHeroNameTextID;
    public int nHeroStepNextID;       
    public int nHeroStepBeforeID;       
    public int nHeroScale;
    public int nHeroSkillCoolTime;
    public int[] nAttackRange;
    public int nHeroHitSize;
    public string strHeroImageAppear; //등장 이미지 경로    
    public int nHeroImageAppearCount;    
    public int nHeroImageAppearFps;
    public string strHeroImageIdle; //대기 이미지 경로    
    public int nHeroImageIdleCount;       
    public int nHeroImageIdleFps;
    public string strHeroImageDeath; //사망 이미지 경로    
    public int nHeroImageDeathCount;       
    public int nHeroImageDeathFps;
    /// <summary>
    /// Index i of the attack path, count and fps arrays line up, and InitData gives all three
    /// length 3, so index 3 or higher throws.
    /// </summary>
    public string[] strHeroImageAttack;       
    public int[] nHeroImageAttackCount;       
    public int[] nHeroImageAttackFps;
    public string strHeroImageSkill; //스킬발동 이미지 경로    
    public int nHeroImageSkillCount;       
    public int nHeroImageSkillFps;
    public string strHeroImageDamage; //피격 이미지 경로    
    public int nHeroImageDamageCount;       
    public int nHeroImageDamageFps;
    public string strHeroImageCommonLoop;
    public int nHeroImageCommonLoopCount;       
    public int nHeroImageCommonLoopFps;
    public string[] strHeroImageMiss;       
    public int[] nHeroImageMissCount;
    public int[] nHeroImageMissFps;


    public Spec_Hero()
    {
        InitData();
    }

    /// <summary>
    /// Replaces each array with a new one instead of clearing it, so a reference kept to an old
    /// array still holds its old values after a reset.
    /// </summary>
    public void InitData()
    {
        nHeroID = 0;
        strHeroNameTextID = string.Empty;
        nHeroStepNextID = 0;
        nHeroStepBeforeID = 0;
        nHeroScale = 0;
        nHeroSkillCoolTime = 0;
        nAttackRange = new int[3];
        nHeroHitSize = 0;
        strHeroImageAppear = string.Empty; //등장 이미지 경로    
        nHeroImageAppearCount = 0;
        nHeroImageAppearFps = 0;
        strHeroImageIdle = string.Empty; //대기 이미지 경로    
        nHeroImageIdleCount = 0;
        nHeroImageIdleFps = 0;
        strHeroImageDeath = string.Empty; //사망 이미지 경로    
        nHeroImageDeathCount = 0;
        nHeroImageDeathFps = 0;
        // Unlike the single image paths, these string arrays are only allocated, so their elements
        // stay null rather than string.Empty until assigned.
        strHeroImageAttack = new string[3];
        nHeroImageAttackCount = new int[3];
        nHeroImageAttackFps = new int[3];
        strHeroImageSkill = string.Empty;
        nHeroImageSkillCount = 0;
        nHeroImageSkillFps = 0;
        strHeroImageDamage = string.Empty;
        nHeroImageDamageCount = 0;
        nHeroImageDamageFps = 0;
        strHeroImageCommonLoop = string.Empty;
        nHeroImageCommonLoopCount = 0;
        nHeroImageCommonLoopFps = 0;
        strHeroImageMiss = new string[3];
        nHeroImageMissCount = new int[3];
        nHeroImageMissFps = new int[3];
    }
}
