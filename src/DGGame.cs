using System.Collections.Generic;

/// <summary>
/// The rules of one play: the chosen wave set's entries spawn stage by stage, each nWaveTime
/// milliseconds after its stage started (UIGame restarts that clock for each stage); monsters live
/// in slistMonster under a running key; the hero stands at (960, 262).
/// </summary>
public class DGGame
{
	public SortedList<int, STRUCT_Monster> slistMonster = new SortedList<int, STRUCT_Monster>();

	public float fStandardPositionX;
	public float fStandardPositionY;

	public bool bGamePause;
	public bool bLastStage;

	public long n64WavePauseTime;
	public long n64WaveStartTime;
	public long m_n64NextStageWaitTime;
	public string strAllKillResult = string.Empty;

	private List<STRUCT_MonsterWave> m_listWave = new List<STRUCT_MonsterWave>();
	private STRUCT_MonsterWave m_xCurrentWave;
	private int m_nWaveStage;
	private int m_nMaxWaveStage;
	private int m_nListKey;
	private int m_nFPS;

	public DGGame()
	{
		initDefaultSetting();
	}

	public void initDefaultSetting()
	{
		fStandardPositionX = 960f;
		fStandardPositionY = 262f;
		bGamePause = false;
		bLastStage = false;
		n64WavePauseTime = 0;
		n64WaveStartTime = 0;
		m_n64NextStageWaitTime = 0;
	}

	/// <summary>
	/// Takes the wave set's entries, none spawned yet; the first stage begins with StartGame.
	/// </summary>
	public void InitGame(int nMonsterWaveSet)
	{
		m_listWave.Clear();
		m_nMaxWaveStage = 0;
		Spec_MonsterWave[] specs = Singleton<SpecManager>.Instance.GetMonsterWaveSet(nMonsterWaveSet);
		if (specs != null)
		{
			foreach (Spec_MonsterWave spec in specs)
			{
				STRUCT_MonsterWave xWave = new STRUCT_MonsterWave();
				xWave.InitMonsterWave(spec);
				m_listWave.Add(xWave);
				if (spec.nWaveStage > m_nMaxWaveStage)
				{
					m_nMaxWaveStage = spec.nWaveStage;
				}
			}
		}

		m_xCurrentWave = null;
		m_nWaveStage = 0;
		bLastStage = false;
		n64WavePauseTime = 0;
		n64WaveStartTime = 0;
		m_n64NextStageWaitTime = 0;
	}

	public void StartGame()
	{
		if (m_nWaveStage == 0)
		{
			m_nWaveStage = 1;
		}
		SetStartTime();
	}

	public void SetStartTime()
	{
		n64WaveStartTime = MainApp.instance.GamePlayer.GetTickTime();
	}

	/// <summary>
	/// Time spent paused is added to the clocks, so a pause does not bring waves forward.
	/// </summary>
	public void SetAddGapTickTime(long n64GapTime)
	{
		n64WaveStartTime += n64GapTime;
		if (m_n64NextStageWaitTime != 0)
		{
			m_n64NextStageWaitTime += n64GapTime;
		}
	}

	public int GetWaveStage()
	{
		return m_nWaveStage;
	}

	public int GetFPS()
	{
		return m_nFPS;
	}

	public void SetFPS(int nFPS)
	{
		m_nFPS = nFPS;
	}

	/// <summary>
	/// Called every frame of a stage: gives the monster id of the next entry of the stage whose
	/// time has come (one per call), else -1. Once every entry of the stage has come, the next
	/// stage becomes the game's stage, or, after the last one, bLastStage is set.
	/// </summary>
	public int IsMonsterCreate()
	{
		long n64Elapsed = (MainApp.instance.GamePlayer.GetTickTime() - n64WaveStartTime) / 10000L;
		bool bStageDone = true;
		foreach (STRUCT_MonsterWave xWave in m_listWave)
		{
			if (xWave.specMonsterWave.nWaveStage != m_nWaveStage || xWave.bRegen)
			{
				continue;
			}
			if (xWave.specMonsterWave.nWaveTime <= n64Elapsed)
			{
				xWave.bRegen = true;
				m_xCurrentWave = xWave;
				return xWave.specMonsterWave.nWaveMonsterID;
			}
			bStageDone = false;
		}

		if (bStageDone)
		{
			if (m_nWaveStage < m_nMaxWaveStage)
			{
				m_nWaveStage++;
			}
			else
			{
				bLastStage = true;
			}
		}
		return -1;
	}

	/// <summary>
	/// Creates the monster of the entry that IsMonsterCreate gave last, from its side, with its
	/// height, fly value and score.
	/// </summary>
	public STRUCT_Monster CreateMonster(int nMonsterID)
	{
		STRUCT_Monster xMonster = new STRUCT_Monster();
		int nListKey = ++m_nListKey;
		xMonster.SetRegenHeight(m_xCurrentWave.specMonsterWave.nMonsterRegenHeight);
		xMonster.InitMonster(nMonsterID, m_xCurrentWave.specMonsterWave.nWaveDirection, m_xCurrentWave.specMonsterWave.nFlyValue,
		                     nListKey, m_xCurrentWave.specMonsterWave.nWaveScore);
		slistMonster.Add(nListKey, xMonster);
		return xMonster;
	}

	public STRUCT_Monster CreateSummonMonster(int nMonsterID, int nMovingType, int nScore)
	{
		STRUCT_Monster xMonster = new STRUCT_Monster();
		int nListKey = ++m_nListKey;
		xMonster.InitMonster(nMonsterID, nMovingType, 0, nListKey, nScore);
		slistMonster.Add(nListKey, xMonster);
		return xMonster;
	}

	public void DeleteMonster(int nListKey)
	{
		slistMonster.Remove(nListKey);
	}

	/// <summary>
	/// Removes every monster of the list from the screen and the list.
	/// </summary>
	public void ClearMonster()
	{
		foreach (STRUCT_Monster xMonster in slistMonster.Values)
		{
			xMonster.layerMonster.EndGame();
		}
		slistMonster.Clear();
	}

	public bool IsClearMonster()
	{
		return slistMonster.Count == 0;
	}

	/// <summary>
	/// The special skill's hit on every monster; the ones it kills leave the list. Gives how many
	/// died; strAllKillResult then lists their types, one "type;" entry each.
	/// </summary>
	public int AllKillMonster()
	{
		int nKillCount = 0;
		strAllKillResult = string.Empty;
		foreach (STRUCT_Monster xMonster in new List<STRUCT_Monster>(slistMonster.Values))
		{
			if (xMonster.BeSpcialHitMonster() <= 0)
			{
				slistMonster.Remove(xMonster.nListKey);
				nKillCount++;
				strAllKillResult = string.Format("{0}{1};", strAllKillResult, xMonster.specMonster.nMonsterType);
			}
		}
		return nKillCount;
	}
}
