/*
 * Reads the game's data tables from Unity Resources and hands each parsed row to the SpecManager
 * singleton, which owns the resulting tables. Spec_LoadAll calls one private loader per table.
 * Each loader loads a TextAsset, skips its first line as a header, splits every later line into
 * fields and reads them by fixed column index. It converts numbers with int.Parse, builds one spec
 * object and passes it to the matching SpecManager Add method. The loaders keep no state of their
 * own, so every result lives in SpecManager, and calling Spec_LoadAll again feeds the same rows in
 * a second time.
 */
using System.IO;
using UnityEngine;
using System;

public class SpecLoader : Singleton<SpecLoader>
{
	/// <summary>
	/// 0 when every table loads, 1 when any of them fails.
	/// </summary>
	public int Spec_LoadAll()
	{
		// No loader reads another table, so this order only decides the order of log output.
		// Results are ORed rather than returned early, so a table that fails to load does not stop
		// the later ones. A row that fails int.Parse or has too few fields throws instead, and
		// that exception leaves Spec_LoadAll before the remaining loaders run.
		int nResult = SpecLoad_Monster("Database/dgfight_monster");
		nResult |= SpecLoad_MonsterWave("Database/dgfight_monsterwave");
		nResult |= SpecLoad_Hero("Database/dgfight_hero");
		nResult |= SpecLoad_Effect("Database/dgfight_effect");
		nResult |= SpecLoad_Achievement("Database/dgfight_achievement");
		nResult |= SpecLoad_Text("Database/dgfight_text");
		
		return nResult;
	}
	#region -- Private Method --
	
	private int SpecLoad_Text(string strFileName)
	{
		if( 0 == strFileName.Length )
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Text] xStringReader NULL : [{0}]", strFileName));			
			return 0;
		}
		
		
		// Resources.Load takes a path under a Resources folder, without the file extension. The
		// as-cast gives null both when nothing is found and when the asset is not a TextAsset.
		TextAsset pTA = Resources.Load(strFileName) as TextAsset;
		if( null == pTA)
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Text] File Load Failed : [{0}]", strFileName));			
			
			return 1;
		}
		
		
		
		System.IO.StringReader xStringReader = new System.IO.StringReader (pTA.text);
		
		if( null != xStringReader )
		{
			// Discards the first line as a column header, so a data row placed there is never
			// loaded.
			xStringReader.ReadLine();
			
			
			string strData = string.Empty;
			
			// ReadLine returns null only at the end of the text, so empty lines still enter the
			// loop.
			while( ( strData = xStringReader.ReadLine() ) != null)
			{
				// Blank cells are kept, so an empty translation stays in its own column.
				string[] apDatas = strData.Split(new string[]{"\t"}, System.StringSplitOptions.None);
				
				// Lines without a key are skipped. A row with fewer than three fields throws
				// IndexOutOfRangeException.
				if( 0 == apDatas[0].Length )
				{
					continue;
				}				
				
				string strKey = apDatas[0];
				
				
				
				string[] arrString = new string[2];
				
				arrString[0] = apDatas[1];
				arrString[1] = apDatas[2];
				
				
				
				SPEC_TEXT xSpec = new SPEC_TEXT();
				
				xSpec.strTextID = strKey;
				// Column 1 goes to slot 0 and column 2 to slot 1; GetText_Value later picks one
				// slot by ConfigManager.nLanguage.
				xSpec.strTextValue[0] = arrString[0];
				xSpec.strTextValue[1] = arrString[1];

				
				// AddSpec_Text calls SortedList.Add directly, so a repeated text ID throws
				// ArgumentException and ends the load. The other tables log a repeated key and
				// keep the first row instead.
				Singleton<SpecManager>.Instance.AddSpec_Text(xSpec.strTextID, xSpec);
				
			}
			
			
			
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Text] xStringReader Failed : [{0}]", strFileName));			
			

			
			return 1;
		}
		
		
		
		return 0;
	}
	
	
	
	
	private int SpecLoad_Monster(string strFileName)
	{
		if( 0 == strFileName.Length )
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Monster] xStringReader NULL : [{0}]", strFileName));			
			return 1;
		}
		
		
		TextAsset pTA = Resources.Load(strFileName) as TextAsset;
		if( null == pTA)
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Monster] File Load Failed : [{0}]", strFileName));			
			
			return 1;
		}
		
		
		
		System.IO.StringReader xStringReader = new System.IO.StringReader (pTA.text);
		
		if( null != xStringReader )
		{
			xStringReader.ReadLine();
			
			
			string strData = string.Empty;
			
			while( ( strData = xStringReader.ReadLine() ) != null)
			{
				// RemoveEmptyEntries drops blank cells, so one empty cell shifts every later
				// column left by one and the indices below then read the wrong fields. All 39
				// columns (0 to 38) need a value, or a short row throws IndexOutOfRangeException.
				// A line of only commas splits to nothing and is skipped.
				string[] apDatas = strData.Split(new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
				
				if( 0 == apDatas.Length )
				{
					continue;
				}				
				
				string strMonsterID = apDatas[0];
				string strMonsterName = apDatas[1];
				string strMonsterGrade = apDatas[2];
				string strPattenType = apDatas[3];
				string strPattenValue1 = apDatas[4];
				string strPattenValue2 = apDatas[5];
				string strPattenValue3 = apDatas[6];
				string strPattenValue4 = apDatas[7];
				string strPattenValue5 = apDatas[8];
				string strMonsterType = apDatas[9];
				string strMonsterScale = apDatas[10];
				string strMonsterMoveSpeed = apDatas[11];
				string strMonsterKnockback = apDatas[12];
				// Columns 13 to 15 hold knockback speed, knockback resistance and HP, in that
				// order, which is not the order the locals are declared in.
				string strMonsterHp = apDatas[15];
				string strKnockbackRes = apDatas[14];
				string strKnockBackSpeed = apDatas[13];
				string strMonsterHitSize = apDatas[16];
				string strMonsterAttackrange = apDatas[17];
				string strMonsterSpriteCollection = apDatas[18];
				string strMonsterImageIdle = apDatas[19];
				string strMonsterImageIdleCount = apDatas[20];
				string strMonsterImageIdleFps = apDatas[21];
				string strMonsterImageWalk = apDatas[22];
				string strMonsterImageWalkCount = apDatas[23];
				string strMonsterImageWalkFps = apDatas[24];
				string strMonsterImageDeath = apDatas[25];
				string strMonsterImageDeathCount = apDatas[26];
				string strMonsterImageDeathFps = apDatas[27];
				string strMonsterImageAttack1 = apDatas[28];
				string strMonsterImageAttack1Count = apDatas[29];
				string strMonsterImageAttack1Fps = apDatas[30];
				string strMonsterImageSkill1 = apDatas[31];
				string strMonsterImageSkill1Count = apDatas[32];
				string strMonsterImageSkill1Fps = apDatas[33];
				string strMonsterImageKnockBack = apDatas[34];
				string strMonsterImageKnockBackCount = apDatas[35];
				string strMonsterImageKnockBackFps = apDatas[36];
				string strMonsterDeath = apDatas[37];
				string strMonsterProjectile = apDatas[38];
				
				
				
				// InitData runs before any field is set, so a value it assigns survives only where
				// the row below does not overwrite it.
				Spec_Monster xSpec = new Spec_Monster();
				xSpec.InitData();
				
				// Each int.Parse throws FormatException on a non-integer cell such as 1.5, and
				// OverflowException outside int range; either one aborts the rest of the load.
				xSpec.nMonsterId = int.Parse(strMonsterID);
				// The name text ID is upper-cased, so mon_a is stored as MON_A. The sprite
				// collection and image names below are lower-cased instead, while strMonsterDeath
				// keeps its case from the file.
				xSpec.strMonsterNameTextID = strMonsterName.ToUpper();
				xSpec.nMonsterGrade = int.Parse(strMonsterGrade);
				xSpec.nMonsterType = int.Parse(strMonsterType);
				xSpec.nMonsterScale = int.Parse(strMonsterScale);
				xSpec.nMonsterMoveSpeed = int.Parse(strMonsterMoveSpeed);
				xSpec.nMonsterKnockback = int.Parse(strMonsterKnockback);
				xSpec.nMonsterHp = int.Parse(strMonsterHp);
				xSpec.nMonsterHitSize = int.Parse(strMonsterHitSize);
				xSpec.nMonsterAttackrange = int.Parse(strMonsterAttackrange);
				
				xSpec.strMonsterSpriteCollection = strMonsterSpriteCollection.ToLower();
				xSpec.strMonsterImageIdle = strMonsterImageIdle.ToLower();
				xSpec.nMonsterImageIdleCount = int.Parse(strMonsterImageIdleCount);
				xSpec.strMonsterImageWalk = strMonsterImageWalk.ToLower();
				xSpec.nMonsterImageWalkCount = int.Parse(strMonsterImageWalkCount);
				xSpec.strMonsterImageDeath = strMonsterImageDeath.ToLower();
				xSpec.nMonsterImageDeathCount = int.Parse(strMonsterImageDeathCount);
				
				xSpec.strMonsterImageAttack1 = strMonsterImageAttack1.ToLower();
				xSpec.strMonsterImageKnockBack = strMonsterImageKnockBack.ToLower();
				xSpec.strMonsterImageSkill1 = strMonsterImageSkill1.ToLower();
				xSpec.nMonsterImageSkill1Count = int.Parse(strMonsterImageSkill1Count);
				xSpec.nMonsterImageAttack1Count = int.Parse(strMonsterImageAttack1Count);
				xSpec.nMonsterImageKnockBackCount = int.Parse(strMonsterImageKnockBackCount);
				
				xSpec.nMonsterImageAttack1Fps = int.Parse(strMonsterImageAttack1Fps);
				xSpec.nMonsterImageDeathFps = int.Parse(strMonsterImageDeathFps);
				xSpec.nMonsterImageIdleFps = int.Parse(strMonsterImageIdleFps);
				xSpec.nMonsterImageSkillFps = int.Parse(strMonsterImageSkill1Fps);
				xSpec.nMonsterImageWalkFps = int.Parse(strMonsterImageWalkFps);
				xSpec.nMonsterImageKnockBackFps = int.Parse(strMonsterImageKnockBackFps);
				
				xSpec.nMonsterKnockbackRes = int.Parse(strKnockbackRes);
				xSpec.nKnockBackSpeed = int.Parse(strKnockBackSpeed);
				
				xSpec.strMonsterDeath = strMonsterDeath;
				xSpec.nMonsterProjectile = int.Parse(strMonsterProjectile);
				
				
				
				
				
				// Pattern values fill slots 0 to 4 from columns 4 to 8, and the pattern type comes
				// from column 3.
				xSpec.nMonsterPattenValue[0] = int.Parse(strPattenValue1);
				xSpec.nMonsterPattenValue[1] = int.Parse(strPattenValue2);
				xSpec.nMonsterPattenValue[2] = int.Parse(strPattenValue3);
				xSpec.nMonsterPattenValue[3] = int.Parse(strPattenValue4);
				xSpec.nMonsterPattenValue[4] = int.Parse(strPattenValue5);
				xSpec.nMonsterPattenType = int.Parse(strPattenType);

				
				// AddSpec_Monster logs a repeated monster ID and drops the later row, so the first
				// row in the file wins.
				Singleton<SpecManager>.Instance.AddSpec_Monster(xSpec.nMonsterId, xSpec);
				
			}
			
			
			
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Monster] xStringReader Failed : [{0}]", strFileName));			
			
			
			
			return 1;
		}
		
		
		
		return 0;
	}
	
	private int SpecLoad_MonsterWave(string strFileName)
	{
		if( 0 == strFileName.Length )
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_MonsterWave] xStringReader NULL : [{0}]", strFileName));			
			return 1;
		}
		
		
		TextAsset pTA = Resources.Load(strFileName) as TextAsset;
		if( null == pTA)
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_MonsterWave] File Load Failed : [{0}]", strFileName));			
			
			return 1;
		}
		
		
		
		System.IO.StringReader xStringReader = new System.IO.StringReader (pTA.text);
		
		if( null != xStringReader )
		{
			xStringReader.ReadLine();
			
			
			string strData = string.Empty;
			
			while( ( strData = xStringReader.ReadLine() ) != null)
			{
				// Same splitting rule as the monster table: blank cells shift the columns, and
				// each row needs at least 9 non-empty fields (0 to 8).
				string[] apDatas = strData.Split(new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
				
				if( 0 == apDatas.Length )
				{
					continue;
				}				
				
				string strWaveSet = apDatas[0];
				string strWaveStage = apDatas[1];
				
				string strWaveOrder = apDatas[2];
				string strMonsterID = apDatas[3];
				string strDirection = apDatas[4];
				string strMonsterRegenHeight = apDatas[6];
				
				// Column 5 is the wave time and column 6 the regen height, the reverse of the
				// declaration order.
				string strWaveTime = apDatas[5];
				
				string strFlyValue = apDatas[7];
				string strWaveScore = apDatas[8];
				
				
				Spec_MonsterWave xSpec = new Spec_MonsterWave();
				xSpec.InitData();
				// nWaveID is filled from the order column, column 2.
				xSpec.nWaveID = int.Parse(strWaveOrder);
				xSpec.nWaveSet = int.Parse(strWaveSet);
				xSpec.nWaveStage = int.Parse(strWaveStage);
				xSpec.nWaveMonsterID = int.Parse(strMonsterID);
				xSpec.nWaveDirection = int.Parse(strDirection);
				xSpec.nWaveTime = int.Parse(strWaveTime);
				xSpec.nMonsterRegenHeight = int.Parse(strMonsterRegenHeight);
				xSpec.nFlyValue = int.Parse(strFlyValue);
				xSpec.nWaveScore = int.Parse(strWaveScore);
				
				// Packs three numbers into one key, set + stage*100 + order*10000; for example,
				// set 3, stage 2, order 5 gives 3 + 200 + 50000 = 50203. Keys stay distinct only
				// while set and stage each lie between 0 and 99; otherwise set 100 stage 0 and set
				// 0 stage 1 both give 100, and the second row is dropped. SpecManager sorts by
				// this key, so rows are ordered by order first, then stage, then set.
				Singleton<SpecManager>.Instance.AddSpec_MonsterWave(xSpec.nWaveSet + (xSpec.nWaveStage * 100) + (xSpec.nWaveID * 10000), xSpec);
				
			}
			
			
			
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_MonsterWave] xStringReader Failed : [{0}]", strFileName));			
			
			
			
			return 1;
		}
		
		
		
		return 0;
	}
	
	
	
	private int SpecLoad_Effect(string strFileName)
	{
		if( 0 == strFileName.Length )
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Effect] xStringReader NULL : [{0}]", strFileName));			
			return 1;
		}
		
		
		TextAsset pTA = Resources.Load(strFileName) as TextAsset;
		if( null == pTA)
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Effect] File Load Failed : [{0}]", strFileName));			
			
			return 1;
		}
		
		
		
		System.IO.StringReader xStringReader = new System.IO.StringReader (pTA.text);
		
		if( null != xStringReader )
		{
			xStringReader.ReadLine();
			
			
			string strData = string.Empty;
			
			while( ( strData = xStringReader.ReadLine() ) != null)
			{
				// Each row needs at least 6 non-empty fields, and blank cells shift the later
				// columns.
				string[] apDatas = strData.Split(new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
				
				if( 0 == apDatas.Length )
				{
					continue;
				}				
				
				
				string strMonsterID = apDatas[0];
				string strActorState = apDatas[1];
				string strType = apDatas[2];
				string strX = apDatas[3];
				string strY = apDatas[4];
				string strPrefabName = apDatas[5];
				
				
				Spec_Effect xSpec = new Spec_Effect();
				xSpec.InitData();
				
				xSpec.nMonsterID = int.Parse(strMonsterID);
				xSpec.nActorState = int.Parse(strActorState);
				xSpec.nType = int.Parse(strType);
				xSpec.nX = int.Parse(strX);
				xSpec.nY = int.Parse(strY);
				// The prefab name is stored as written, with no case change.
				xSpec.strPrefabName = strPrefabName;
				

				// Effects have no key: every row is appended, duplicates included, and
				// Get_Monster_Effect_List later finds them by monster ID and actor state.
				Singleton<SpecManager>.Instance.AddSpec_Effect(xSpec);
				
			}
			
			
			
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Effect] xStringReader Failed : [{0}]", strFileName));			
			
			
			
			return 1;
		}
		
		
		
		return 0;
	}
	
	
	
	
	
	
	private int SpecLoad_Hero(string strFileName)
	{
		if( 0 == strFileName.Length )
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Hero] xStringReader NULL : [{0}]", strFileName));			
			return 1;
		}
		
		
		TextAsset pTA = Resources.Load(strFileName) as TextAsset;
		if( null == pTA)
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Hero] File Load Failed : [{0}]", strFileName));			
			
			return 1;
		}
		
		
		
		System.IO.StringReader xStringReader = new System.IO.StringReader (pTA.text);
		
		if( null != xStringReader )
		{
			xStringReader.ReadLine();
			
			
			string strData = string.Empty;
			
			while( ( strData = xStringReader.ReadLine() ) != null)
			{
				// Each row needs at least 46 non-empty fields (0 to 45), and blank cells shift the
				// later columns.
				string[] apDatas = strData.Split(new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
				
				if( 0 == apDatas.Length )
				{
					continue;
				}				
				
				string strHeroID = apDatas[0];
				
				string strHeroName = apDatas[1];
				string strHeroStepNextID = apDatas[2];
				string strHeroStepBeforeID = apDatas[3];
				string strHeroScale = apDatas[4];
				string strHeroSkillCoolTime = apDatas[5];
				string strAttackRange1 = apDatas[6];
				string strAttackRange2 = apDatas[7];
				string strAttackRange3 = apDatas[8];
				string strHeroHitSize = apDatas[9];
				
				string strHeroImageAppear = apDatas[10];
				string strHeroImageAppearCount = apDatas[11];
				string strHeroImageAppearFps = apDatas[12];
				
				string strHeroImageIdle = apDatas[13];
				string strHeroImageIdleCount = apDatas[14];
				string strHeroImageIdleFps = apDatas[15];
				
				string strHeroImageDeath = apDatas[16];
				string strHeroImageDeathCount = apDatas[17];
				string strHeroImageDeathFps = apDatas[18];
				
				// Each attack animation uses three columns, name then count then fps, so attack k
				// starts at 19 + 3*(k-1). Attack 2 reads name 22, count 23 and fps 24; attack 3
				// reads 25 to 27.
				string strHeroImageAttack1 = apDatas[19];
				string strHeroImageAttack2 = apDatas[22];
				string strHeroImageAttack3 = apDatas[25];
				string strHeroImageAttack1Count = apDatas[20];
				string strHeroImageAttack2Count = apDatas[23];
				string strHeroImageAttack3Count = apDatas[26];
				string strHeroImageAttack1Fps = apDatas[21];
				string strHeroImageAttack2Fps = apDatas[24];
				string strHeroImageAttack3Fps = apDatas[27];
				
				string strHeroImageSkill = apDatas[28];
				string strHeroImageSkillCount = apDatas[29];
				string strHeroImageSkillFps = apDatas[30];
				
				string strHeroImageDamage = apDatas[31];
				string strHeroImageDamageCount = apDatas[32];
				string strHeroImageDamageFps = apDatas[33];
				
				string strHeroImageCommonLoop = apDatas[34];
				string strHeroImageCommonLoopCount = apDatas[35];
				string strHeroImageCommonLoopFps = apDatas[36];
				
				
				// Miss animations follow the same triple layout from column 37: miss 2 is columns
				// 40 to 42 and miss 3 is columns 43 to 45.
				string strHeroImageMiss = apDatas[37];
				string strHeroImageMiss2 = apDatas[40];
				string strHeroImageMiss3 = apDatas[43];
				string strHeroImageMissCount = apDatas[38];
				string strHeroImageMiss2Count = apDatas[41];
				string strHeroImageMiss3Count = apDatas[44];
				string strHeroImageMissFps = apDatas[39];
				string strHeroImageMiss2Fps = apDatas[42];
				string strHeroImageMiss3Fps = apDatas[45];

				
				
				Spec_Hero xSpec = new Spec_Hero();
				xSpec.InitData();
				
				xSpec.nHeroID = int.Parse(strHeroID);
				// Unlike the monster loader, the hero name and image names keep their case from
				// the file.
				xSpec.strHeroNameTextID = strHeroName;
				xSpec.nHeroStepNextID = int.Parse(strHeroStepNextID);
				xSpec.nHeroStepBeforeID = int.Parse(strHeroStepBeforeID);
				xSpec.nHeroScale = int.Parse(strHeroScale);
				xSpec.nHeroSkillCoolTime = int.Parse(strHeroSkillCoolTime);
				// Attack ranges fill slots 0 to 2 from columns 6 to 8.
				xSpec.nAttackRange[0] = int.Parse(strAttackRange1);
				xSpec.nAttackRange[1] = int.Parse(strAttackRange2);
				xSpec.nAttackRange[2] = int.Parse(strAttackRange3);
				xSpec.nHeroHitSize = int.Parse(strHeroHitSize);
				xSpec.strHeroImageAppear = strHeroImageAppear;
				xSpec.nHeroImageAppearCount = int.Parse(strHeroImageAppearCount);
				xSpec.nHeroImageAppearFps = int.Parse(strHeroImageAppearFps);
				xSpec.strHeroImageIdle = strHeroImageIdle;
				xSpec.nHeroImageIdleCount = int.Parse(strHeroImageIdleCount);
				xSpec.nHeroImageIdleFps = int.Parse(strHeroImageIdleFps);
				xSpec.strHeroImageDeath = strHeroImageDeath;
				xSpec.nHeroImageDeathCount = int.Parse(strHeroImageDeathCount);
				xSpec.nHeroImageDeathFps = int.Parse(strHeroImageDeathFps);
				
				xSpec.strHeroImageAttack[0] = strHeroImageAttack1;
				xSpec.strHeroImageAttack[1] = strHeroImageAttack2;
				xSpec.strHeroImageAttack[2] = strHeroImageAttack3;
				xSpec.nHeroImageAttackCount[0] = int.Parse(strHeroImageAttack1Count);
				xSpec.nHeroImageAttackCount[1] = int.Parse(strHeroImageAttack2Count);
				xSpec.nHeroImageAttackCount[2] = int.Parse(strHeroImageAttack3Count);
				xSpec.nHeroImageAttackFps[0] = int.Parse(strHeroImageAttack1Fps);
				xSpec.nHeroImageAttackFps[1] = int.Parse(strHeroImageAttack2Fps);
				xSpec.nHeroImageAttackFps[2] = int.Parse(strHeroImageAttack3Fps);
				
				
				xSpec.strHeroImageSkill = strHeroImageSkill;
				xSpec.nHeroImageSkillCount = int.Parse(strHeroImageSkillCount);
				xSpec.nHeroImageSkillFps = int.Parse(strHeroImageSkillFps);
				
				xSpec.strHeroImageDamage = strHeroImageDamage;
				xSpec.nHeroImageDamageCount = int.Parse(strHeroImageDamageCount);
				xSpec.nHeroImageDamageFps = int.Parse(strHeroImageDamageFps);
				
				xSpec.strHeroImageCommonLoop = strHeroImageCommonLoop;
				xSpec.nHeroImageCommonLoopCount = int.Parse(strHeroImageCommonLoopCount);
				xSpec.nHeroImageCommonLoopFps = int.Parse(strHeroImageCommonLoopFps);
				
				xSpec.strHeroImageMiss[0] = strHeroImageMiss;
				xSpec.strHeroImageMiss[1] = strHeroImageMiss2;
				xSpec.strHeroImageMiss[2] = strHeroImageMiss3;
				xSpec.nHeroImageMissCount[0] = int.Parse(strHeroImageMissCount);
				xSpec.nHeroImageMissCount[1] = int.Parse(strHeroImageMiss2Count);
				xSpec.nHeroImageMissCount[2] = int.Parse(strHeroImageMiss3Count);
				xSpec.nHeroImageMissFps[0] = int.Parse(strHeroImageMissFps);
				xSpec.nHeroImageMissFps[1] = int.Parse(strHeroImageMiss2Fps);
				xSpec.nHeroImageMissFps[2] = int.Parse(strHeroImageMiss3Fps);
				
				

				// A repeated hero ID is logged and the first row is kept.
				Singleton<SpecManager>.Instance.AddSpec_Hero(xSpec.nHeroID, xSpec);
				
			}
			
			
			
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Hero] xStringReader Failed : [{0}]", strFileName));			
			
			
			
			return 1;
		}
		
		
		
		return 0;
	}
	
	private int SpecLoad_Achievement(string strFileName)
	{
		if( 0 == strFileName.Length )
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Achievement] xStringReader NULL : [{0}]", strFileName));			
			return 1;
		}
		
		
		TextAsset pTA = Resources.Load(strFileName) as TextAsset;
		if( null == pTA)
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Achievement] File Load Failed : [{0}]", strFileName));			
			
			return 1;
		}
		
		
		
		System.IO.StringReader xStringReader = new System.IO.StringReader (pTA.text);
		
		if( null != xStringReader )
		{
			xStringReader.ReadLine();
			
			
			string strData = string.Empty;
			
			while( ( strData = xStringReader.ReadLine() ) != null)
			{
				string[] apDatas = strData.Split(new string[]{","}, System.StringSplitOptions.RemoveEmptyEntries);
				
				if( 0 == apDatas.Length )
				{
					continue;
				}	
				
				Spec_Achievement xSpec = new Spec_Achievement();
				xSpec.InitData();
				
				// Columns are 0 ID, 1 main type, 2 sub type, 3 title, then three groups of five.
				// Thresholds are in 4 to 8, descriptions in 9 to 13 and Google Play IDs in 14 to
				// 18, so each row needs at least 19 non-empty fields.
				xSpec.nAchievementID = int.Parse(apDatas[0]);
				xSpec.nMainType = int.Parse(apDatas[1]);
				xSpec.nSubType = int.Parse(apDatas[2]);
				xSpec.strTitleText = apDatas[3];
				
				for( int i=0 ; i<5 ; i++ )
				{
					// Tier i reads its threshold, description and ID from the same offset in each
					// group; for i = 2 those are columns 6, 11 and 16.
					xSpec.nValue[i] = int.Parse(apDatas[4+i]);	
					xSpec.strDesText[i] = apDatas[9+i];
					// Only space characters are removed, so A B C becomes ABC, while tabs and
					// other whitespace stay.
					xSpec.strGoogleID[i] = (apDatas[14+i]).Replace(" ", string.Empty);
				}
				// A repeated achievement ID is logged and the first row is kept.
				Singleton<SpecManager>.Instance.AddSpec_Achievement(xSpec.nAchievementID, xSpec);
				
			}
			
			
			
		}
		else
		{
			Debug.LogError(string.Format("[SpecLoader::SpecLoad_Achievement] xStringReader Failed : [{0}]", strFileName));			
			return 1;
		}
		
		
		
		return 0;
	}
	#endregion

}
