/*
 * Loads the real spec tables once per test and checks the parsed columns, the text look-ups by
 * language, the order of wave sets and achievement reporting. The text test also writes a small
 * table, loads it through SpecLoader's non-public loader and deletes it again.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// SpecLoader's parsing of the tables and SpecManager's look-ups.
public class SpecTests : System.IDisposable
{
	readonly SpecManager m_spec;

	public SpecTests()
	{
		EngineHost.Reset();
		// Spec_LoadAll returns 0 when every table loads.
		Assert.Equal(0, Singleton<SpecLoader>.Instance.Spec_LoadAll());
		m_spec = Singleton<SpecManager>.Instance;
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	[Fact]
	public void TablesAreReadIntoTheirColumns()
	{
		Spec_Monster xBoss = m_spec.GetSpec_Monster(7);
		Assert.Equal(2, xBoss.nMonsterGrade);
		Assert.Equal(5, xBoss.nMonsterHp);
		Assert.Equal(2, xBoss.nMonsterKnockbackRes);
		Assert.Equal(900, xBoss.nKnockBackSpeed);
		Assert.Equal("golem", xBoss.strMonsterSpriteCollection);
		Assert.Equal("MONSTER_NAME_7", xBoss.strMonsterNameTextID);
		Assert.Equal(4, m_spec.GetSpec_Monster(4).nMonsterPattenType);
		Assert.Equal(600, m_spec.GetSpec_Monster(4).nMonsterPattenValue[0]);
		// An unknown monster id gives null.
		Assert.Null(m_spec.GetSpec_Monster(99));

		Spec_Hero xHero = m_spec.GetListHero()[2];
		Assert.Equal(3, xHero.nHeroStepNextID);
		// The range column holds three values, one per entry.
		Assert.Equal(new[] { 150, 170, 190 }, xHero.nAttackRange);
		Assert.Equal(3, m_spec.GetListHero().Count);

		Spec_MonsterWave xWave = m_spec.GetMonsterWaveSet(1)[1];
		Assert.Equal(2, xWave.nWaveMonsterID);
		Assert.Equal(2500, xWave.nWaveTime);
		Assert.Equal(2, xWave.nWaveDirection);
	}

	[Fact]
	public void TextsFollowTheLanguageSetting()
	{
		Assert.Equal("START", m_spec.GetText_Value("ui_main_start"));
		Singleton<ConfigManager>.Instance.nLanguage = 1;
		Assert.NotEqual("START", m_spec.GetText_Value("ui_main_start"));
		Assert.NotEmpty(m_spec.GetText_Value("ui_main_start"));
		// An unknown key gives an empty string, not null.
		Assert.Equal(string.Empty, m_spec.GetText_Value("no_such_text"));

		// A row whose first translation is empty keeps the second in its own column.
		string strPath = Path.Combine(Resources.root, "Database", "test_text.txt");
		// A header of key, en, kr and a row whose en cell is empty.
		File.WriteAllText(strPath, "key\ten\tkr\nui_half\t\tsecond only\n");
		// The loader is non-public, so it is called by reflection; the finally deletes the file
		// even if loading throws.
		try { typeof(SpecLoader).GetMethod("SpecLoad_Text", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Singleton<SpecLoader>.Instance, new object[] { "Database/test_text" }); }
		finally { File.Delete(strPath); }
		// The language is still 1 from above, so the look-up reads the second column and finds its
		// text.
		Assert.Equal("second only", m_spec.GetText_Value("ui_half"));
	}

	[Fact]
	public void WaveSetsComeStageByStageInTimeOrder()
	{
		Assert.Equal(2, m_spec.GetMaxMonsterWaveSet());
		Spec_MonsterWave[] waves = m_spec.GetMonsterWaveSet(1);
		Assert.Equal(m_spec.GetMonsterWaveSetCount(1), waves.Length);
		Assert.All(waves, w => Assert.Equal(1, w.nWaveSet));
		// Times stay below 100000, so this key sorts by stage first, then by time.
		int[] stageThenTime = waves.Select(w => w.nWaveStage * 100000 + w.nWaveTime).ToArray();
		Assert.Equal(stageThenTime.OrderBy(n => n), stageThenTime);
		Assert.Equal(2, waves.Last().nWaveStage);
		Assert.Null(m_spec.GetMonsterWaveSet(3));
	}

	[Fact]
	public void AnAchievementCompletesEveryTierReachedAndOpensTheNext()
	{
		Singleton<GooglePlayManager>.Instance.InitializeGPGS();
		// Login runs with a null callback, and a frame lets it finish.
		Singleton<GooglePlayManager>.Instance.GPGSLogin(null);
		EngineHost.Frame();

		m_spec.CheckAchievement(3, 0, 12);
		Assert.Equal(100.0, PlayGamesPlatform.reportedProgress["ACH_PLAY_1"]);
		Assert.Equal(100.0, PlayGamesPlatform.reportedProgress["ACH_PLAY_2"]);
		// Reached tiers are reported at 100 and the next one opens at 0; later tiers and other
		// achievements stay unreported.
		Assert.Equal(0.0, PlayGamesPlatform.reportedProgress["ACH_PLAY_3"]);
		Assert.False(PlayGamesPlatform.reportedProgress.ContainsKey("ACH_PLAY_4"));
		Assert.False(PlayGamesPlatform.reportedProgress.ContainsKey("ACH_KILL_1"));
	}
}
