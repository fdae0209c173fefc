/*
 * Holds one monster record: ID, name text ID, grade, type, scale, move speed, knockback values and
 * starting HP. It also has hit size and attack range, and for each animation state (idle, walk,
 * death, attack 1, skill, knockback) an image path with a count and an fps value. A sprite
 * collection name, a death form string, a projectile number and a pattern type with five pattern
 * values complete the record. The constructor runs InitData, which sets each field to zero or
 * empty.
 */
using UnityEngine;

public class Spec_Monster
{
    public int nMonsterId;              //몬스터 Id
    public string strMonsterNameTextID;  //몬스터 이름
    public int nMonsterGrade;           //몬스터 등급
    public int nMonsterType;            //몬스터 타입
    public int nMonsterScale;           //몬스터 크기
    public int nMonsterMoveSpeed;       //이동속도
    public int nMonsterKnockback;       //넉백 내성
    public int nMonsterHp;              //첫 생성 HP
    
    public string strMonsterImageIdle;  //대기 이미지 경로
    public int nMonsterImageIdleCount;
    public int nMonsterImageIdleFps;

    public string strMonsterImageWalk;  //이동 이미지 경로
    public int nMonsterImageWalkCount;
    public int nMonsterImageWalkFps;

    public string strMonsterImageDeath;  //사망 이미지 경로
    public int nMonsterImageDeathCount;
    public int nMonsterImageDeathFps;

    public string strMonsterImageAttack1;  //공격 1 이미지 경로
    public int nMonsterImageAttack1Count;
    public int nMonsterImageAttack1Fps;

    public string strMonsterImageSkill1;  //스킬 이미지 경로
    public int nMonsterImageSkill1Count;
    public int nMonsterImageSkillFps;

    public int nMonsterHitSize;  
    public int nMonsterAttackrange;

    public string strMonsterSpriteCollection;
    public int nMonsterKnockbackRes;

    public int nMonsterImageKnockBackCount;
    public int nMonsterImageKnockBackFps;
    public string strMonsterImageKnockBack;

    public int nKnockBackSpeed;

    //사망형태 뼈대애니/이미지 
    public string strMonsterDeath;

    //발사체
    public int nMonsterProjectile;

    //패턴
    public int[] nMonsterPattenValue;
    public int nMonsterPattenType;

    public Spec_Monster()
    {
        InitData();
    }

    /// <summary>
    /// Assigns fields in a different order from their declarations, with most fps values grouped
    /// near the end, so when adding a field, check both lists to make sure it is reset.
    /// </summary>
    public void InitData()
    {
        nMonsterId = 0;
        strMonsterNameTextID = string.Empty;
        nMonsterType = 0;
        nMonsterGrade = 0;
        nMonsterScale = 0;
        nMonsterMoveSpeed = 0;
        nMonsterKnockback = 0;
        nMonsterHp = 0;

        strMonsterImageIdle = string.Empty;
        nMonsterImageIdleCount = 0;

        strMonsterImageWalk = string.Empty;
        nMonsterImageWalkCount = 0;

        strMonsterImageDeath = string.Empty;
        nMonsterImageDeathCount = 0;

        strMonsterImageAttack1 = string.Empty;
        nMonsterImageAttack1Count = 0 ;

        strMonsterImageSkill1 = string.Empty;
        nMonsterImageSkill1Count = 0;

        nMonsterHitSize = 0;
        nMonsterAttackrange = 0;

        strMonsterSpriteCollection = string.Empty;
        nMonsterKnockbackRes = 0;

        nMonsterImageWalkFps = 0;
        nMonsterImageIdleFps = 0;
        nMonsterImageDeathFps = 0;
        nMonsterImageAttack1Fps = 0;
        nMonsterImageSkillFps = 0;
        nMonsterImageKnockBackCount = 0;
        nMonsterImageKnockBackFps = 0;
        strMonsterImageKnockBack = string.Empty;

        nKnockBackSpeed = 0;

        strMonsterDeath = string.Empty;

        nMonsterProjectile = 0;

        // Holds five pattern values, all starting at 0. Each call makes a new array, so a
        // reference kept to the previous array is not reset.
        nMonsterPattenValue = new int[5];
        nMonsterPattenType = 0;
    }
}
