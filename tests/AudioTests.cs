/*
 * These tests drive AudioManager.instance through its public calls and read its private music and
 * effect AudioSource fields by reflection to see what was played and at what volume.
 * ConfigManager's sound flags, PlayerPrefs and the manager itself are shared singletons, so each
 * test calls EngineHost.Reset before and after.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class AudioTests
{
	/// <summary>
	/// Fields are looked up by name at run time. If one is renamed, GetField returns null and the
	/// call throws a NullReferenceException rather than failing to compile.
	/// </summary>
	static AudioSource Source(string strField)
	{
		return (AudioSource)typeof(AudioManager).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AudioManager.instance);
	}

	[Fact]
	public void MusicAndEffectsPlayOnlyWhileTheirFlagsAllow()
	{
		EngineHost.Reset();
		ConfigManager xConfig = Singleton<ConfigManager>.Instance;
		// With both flags off, neither call may start anything; lastOneShot is the stub's record
		// of PlayOneShot and stays null.
		xConfig.bSoundFlag[0] = false;
		xConfig.bSoundFlag[1] = false;
		AudioManager.instance.PlayBgm("bgm_play_1");
		AudioManager.instance.PlaySfx("snd_btn_1");
		Assert.False(Source("m_bgmSource").isPlaying);
		Assert.Null(Source("m_sfxSource").lastOneShot);

		xConfig.bSoundFlag[0] = true;
		xConfig.bSoundFlag[1] = true;
		AudioManager.instance.PlayBgm("bgm_play_1");
		AudioManager.instance.PlaySfx("snd_btn_1");
		Assert.True(Source("m_bgmSource").isPlaying);
		Assert.Equal("bgm_play_1", Source("m_bgmSource").clip.name);
		Assert.Equal("snd_btn_1", Source("m_sfxSource").lastOneShot.name);

		// A missing clip stops the music and forgets its id.
		AudioManager.instance.PlayBgm("no_such_music");
		Assert.False(Source("m_bgmSource").isPlaying);
		Assert.Equal(string.Empty, AudioManager.instance.bgmId);
		EngineHost.Reset();
	}

	[Fact]
	public void VolumesAreClampedAndKept()
	{
		EngineHost.Reset();
		// Out-of-range values are clamped before they are applied and saved: 1.5 becomes 1 and
		// -0.5 becomes 0. The -1 default in GetFloat shows the key was really written.
		AudioManager.instance.globalBgmVolume = 1.5f;
		AudioManager.instance.globalSfxVolume = -0.5f;
		Assert.Equal(1f, Source("m_bgmSource").volume);
		Assert.Equal(0f, Source("m_sfxSource").volume);
		Assert.Equal(1f, PlayerPrefs.GetFloat("globalBgmVolume", -1f));
		Assert.Equal(0f, PlayerPrefs.GetFloat("globalSfxVolume", -1f));
		AudioManager.instance.globalBgmVolume = 0.25f;
		// bgmVolume follows globalBgmVolume once it is back inside the 0..1 range.
		Assert.Equal(0.25f, AudioManager.instance.bgmVolume);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("globalBgmVolume", -1f));
		EngineHost.Reset();
	}

	/// <summary>
	/// Types 1 to 3 pick a voice folder and prefix. Type 4 yields empty names. For every type, ball
	/// 0, ball 76 and count 7 also give empty names, while ball 12 and count 3 are found.
	/// </summary>
	[Theory]
	[InlineData(1, "Woman1/soundeffect_w1_12_en", "Woman1/soundeffect_w1_count_3_en", "Woman1/soundeffect_w1_start_kr")]
	[InlineData(2, "Woman2/soundeffect_w2_12_en", "Woman2/soundeffect_w2_count_3_en", "Woman2/soundeffect_w2_start_kr")]
	[InlineData(3, "Man1/soundeffect_m1_12_en", "Man1/soundeffect_m1_count_3_en", "Man1/soundeffect_m1_start_kr")]
	[InlineData(4, "", "", "")]
	public void VoiceNamesFollowTheSoundType(int nType, string strBall, string strCount, string strStart)
	{
		EngineHost.Reset();
		AudioManager.instance.SetMainSoundType(nType);
		Assert.Equal(strBall, AudioManager.instance.GetBingoBallSound(12));
		Assert.Equal(strCount, AudioManager.instance.GetWaitCountSound(3));
		Assert.Equal(strStart, AudioManager.instance.GetStartSound());
		Assert.Equal(string.Empty, AudioManager.instance.GetBingoBallSound(0));
		Assert.Equal(string.Empty, AudioManager.instance.GetBingoBallSound(76));
		Assert.Equal(string.Empty, AudioManager.instance.GetWaitCountSound(7));
		EngineHost.Reset();
	}
}
