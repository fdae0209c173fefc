using UnityEngine;

/// <summary>
/// One timed monster entry in a wave.
/// </summary>
public class Spec_MonsterWave
{
    public int nWaveID;              //웨이브 고유번호
    public int nWaveSet;             //웨이브 Set
    public int nWaveStage;        //특정 스테이지인 경우
    public int nWaveMonsterID;        //몬스터 고유 번호
    public int nWaveDirection;        //몬스터 진입 방향
    public int nWaveTime;          //몬스터 출현 시간
    public int nMonsterRegenHeight;   //몬스터 리젠 지점 좌표값(Y)
    public int nFlyValue;            //몬스터 속박 조건
    public int nWaveScore;            //몬스터별 점수     

    public Spec_MonsterWave()
    {
        InitData();
    }

    /// <summary>
    /// After a reset every field is zero, so an unset entry matches one with monster ID 0 at time
    /// 0.
    /// </summary>
    public void InitData()
    {
        nWaveID = 0;
        nWaveSet = 0;
        nWaveStage = 0;
        nWaveMonsterID = 0;
        nWaveDirection = 0;
        nWaveTime = 0;
        nMonsterRegenHeight = 0;
        nFlyValue = 0;
        nWaveScore = 0;

    }
}
