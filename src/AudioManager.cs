/*
 * Plays the game's background music and sound effects. On awake it adds two AudioSource components
 * to itself: a looping one for music and a non-looping one for one-shot effects. Clips are loaded
 * by name from the Sounds resource folder, and sound flags held in ConfigManager gate playback.
 * Music and effect volumes are clamped to 0–1, applied to their sources and stored in PlayerPrefs,
 * which OnAwake reads back. It also builds resource paths for spoken bingo numbers and countdowns,
 * based on the selected voice type.
 */
using UnityEngine;

// AudioManager: 소리 관련 역할을 관리한다.
public class AudioManager : GLMonoBehaviour
{
	/////////////////////////////////////////////////////////////////////
	// global

	static AudioManager s_instance = null;

	// global singleton instance
	public static AudioManager instance
	{
		get
		{
			if (s_instance == null)
			{
				// The instance is created on first access, so callers get a live instance even if
				// none was placed in the scene.
				s_instance = GLUtil.CreateComponent<AudioManager>();
			}

			return s_instance;
		}
	}

	/// <summary>
	/// Loads through ResourceUtil.LoadSound, which looks in the Sounds folder; the result is null
	/// when no clip exists under that name.
	/// </summary>
	public static AudioClip GetClip(string sName)
	{
		return ResourceUtil.LoadSound(sName);
	}

	/////////////////////////////////////////////////////////////////////
	// local

	public const string snd_effcet_startbell = "snd_effcet_startbell";
	public const string snd_effect_callnumber = "snd_effect_callnumber";
	public const string snd_effect_checknumber = "snd_effect_checknumber";
	public const string snd_effect_fail = "snd_effect_fail";
	public const string snd_effect_shakenumber = "snd_effect_shakenumber";
	public const string snd_effect_successcheer = "snd_effect_successcheer";
	public const string snd_ui_click = "snd_ui_click";
	public const string snd_ui_completebingo = "snd_ui_completebingo";
	public const string snd_ui_gameselect = "snd_ui_gameselect";
	public const string music_stage_1 = "music_stage_1";
	public const string music_stage_2 = "music_stage_2";
	public const string music_lobby_1 = "music_lobby_1";

	/// <summary>
	/// Both base volumes scale the user setting in bgmVolume and sfxVolume; at 1.0 the effective
	/// volume equals the stored setting.
	/// </summary>
	public const float kBgmBaseVolume = 1.0f;
	public const float kSfxBaseVolume = 1.0f;
	
	public const int kSfx_PuzzleUnitDrag = 1;
	public const int kSfx_PuzzleLineBombEffect = 2;
	public const int kSfx_PuzzleSquareBombEffect = 3;

	public const int kSfx_DungeonClear = 4;


	AudioSource m_bgmSource;
	AudioSource m_sfxSource;
	/// <summary>
	/// Voice type used by the Get...Sound path builders; only 1, 2 and 3 map to a voice folder, and
	/// any other value makes them return an empty string.
	/// </summary>
	int m_nMainSoundType = 1;

	public int nMianSoundType
	{
		get
		{
			return m_nMainSoundType;
		}
	}
	public void SetMainSoundType(int nSoundType)
	{
		m_nMainSoundType = nSoundType;
	}

	public string GetBingoBallSound(int nBingoBallNumber)
	{
		string strSoundName = string.Empty;

		// Ball numbers run 1–75; for example, ball 12 with voice type 3 gives
		// Man1/soundeffect_m1_12_ followed by the configured language.
		if(nBingoBallNumber < 1 || nBingoBallNumber > 75)
			return strSoundName;

		if(m_nMainSoundType == 1)
		{
			strSoundName = string.Format("Woman1/soundeffect_w1_{0}_{1}", nBingoBallNumber, Singleton<ConfigManager>.Instance.strLanguage);
		}
		else if(m_nMainSoundType == 2)
		{
			strSoundName = string.Format("Woman2/soundeffect_w2_{0}_{1}", nBingoBallNumber, Singleton<ConfigManager>.Instance.strLanguage);
		}
		else if(m_nMainSoundType == 3)
		{
			strSoundName = string.Format("Man1/soundeffect_m1_{0}_{1}", nBingoBallNumber, Singleton<ConfigManager>.Instance.strLanguage);
		}

		return strSoundName;
		
	}
	
	public string GetWaitCountSound(int nStartCount)
	{
		string strSoundName = string.Empty;
		
		if(nStartCount < 1 || nStartCount > 6)
			return strSoundName;
		
		if(m_nMainSoundType == 1)
		{
			strSoundName = string.Format("Woman1/soundeffect_w1_count_{0}_{1}", nStartCount, Singleton<ConfigManager>.Instance.strLanguage);
		}
		else if(m_nMainSoundType == 2)
		{
			strSoundName = string.Format("Woman2/soundeffect_w2_count_{0}_{1}", nStartCount, Singleton<ConfigManager>.Instance.strLanguage);
		}
		else if(m_nMainSoundType == 3)
		{
			strSoundName = string.Format("Man1/soundeffect_m1_count_{0}_{1}", nStartCount, Singleton<ConfigManager>.Instance.strLanguage);
		}
		
		return strSoundName;
	}
	
	/// <summary>
	/// Unlike the other builders, this one uses a fixed language suffix and does not read the
	/// language from ConfigManager.
	/// </summary>
	public string GetStartSound()
	{
		string strSoundName = string.Empty;
		
		if(m_nMainSoundType == 1)
		{
			strSoundName = string.Format("Woman1/soundeffect_w1_start_kr");
		}
		else if(m_nMainSoundType == 2)
		{
			strSoundName = string.Format("Woman2/soundeffect_w2_start_kr");
		}
		else if(m_nMainSoundType == 3)
		{
			strSoundName = string.Format("Man1/soundeffect_m1_start_kr");
		}

		return strSoundName;
	}


	string m_strBGMID = string.Empty;
	public string bgmId
	{
		get
		{
			return m_strBGMID;
		}
	}

	float m_fGlobalBgmVolume = kBgmBaseVolume;
	public float bgmVolume
	{
		get
		{
			return m_fGlobalBgmVolume * kBgmBaseVolume;
		}
	}

	float m_fGlobalSfxVolume = kSfxBaseVolume;
	public float sfxVolume
	{
		get
		{
			return m_fGlobalSfxVolume * kSfxBaseVolume;
		}
	}

	public float globalBgmVolume
	{
		get
		{
			return m_fGlobalBgmVolume;
		}
		set
		{
			// The value is clamped before use, so setting 1.4 stores and applies 1.0; this relies
			// on OnAwake having already created m_bgmSource.
			m_fGlobalBgmVolume = Mathf.Clamp01(value);
			UpdateBgmVolume();

			// 설정을 보관한다.
			PlayerPrefs.SetFloat("globalBgmVolume", m_fGlobalBgmVolume);
		}
	}

	public float globalSfxVolume
	{
		get
		{
			return m_fGlobalSfxVolume;
		}
		set
		{
			m_fGlobalSfxVolume = Mathf.Clamp01(value);
			UpdateSfxVolume();
			
			// 설정을 보관한다.
			PlayerPrefs.SetFloat("globalSfxVolume", m_fGlobalSfxVolume);
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		// 글로벌 사운드 볼륨을 초기화한다.
		m_fGlobalBgmVolume = PlayerPrefs.GetFloat("globalBgmVolume", kBgmBaseVolume);
		m_fGlobalSfxVolume = PlayerPrefs.GetFloat("globalSfxVolume", kSfxBaseVolume);

		// bgm 재생을 담당하는 AudioSource 를 생성한다.
		m_bgmSource = this.AddComponent< AudioSource >();
		// The music source loops its clip until StopBgm; the effect source below does not loop and
		// plays clips as one-shots.
		m_bgmSource.loop = true;
		m_bgmSource.playOnAwake = false;
		UpdateBgmVolume();

		// sfx 재생을 담당하는 AudioSource 를 생성한다.
		m_sfxSource = this.AddComponent< AudioSource >();
		m_sfxSource.loop = false;
		m_sfxSource.playOnAwake = false;
		UpdateSfxVolume();
	}

	public void PlayBgm(string strBGMID)
	{
		if(!Singleton<ConfigManager>.Instance.bSoundFlag[0])
			return;
		
		// Requesting the track that is already playing does nothing, so the track does not
		// restart.
		if (m_strBGMID == strBGMID) return;

		// 이미 재생하고 있는 bgm 이 있다면 중지한다.
		StopBgm();

		// StopBgm has already run at this point, so a missing clip leaves music stopped and bgmId
		// empty.
		AudioClip clip = GetClip(strBGMID);
		if (clip == null) return;

		m_bgmSource.clip = clip;
		m_bgmSource.Play();

		m_strBGMID = strBGMID;
	}

	public void PlaySfx( string sName )
	{
		// Only this name overload checks the effect flag; calling PlaySfx with a clip directly
		// plays it regardless of the flag.
		if(Singleton<ConfigManager>.Instance.bSoundFlag[1])
			PlaySfx( GetClip( sName ) );
	}

	public void PlaySfx( AudioClip clip )
	{
		if (clip == null) return;

		// PlayOneShot lets several effects overlap on the one source instead of cutting each other
		// off.
		m_sfxSource.PlayOneShot(clip);
	}

	public void StopBgm()
	{
		m_bgmSource.Stop();
		// Clearing the id lets a later PlayBgm with the same name start the track again.
		m_strBGMID = string.Empty;
	}

	/////////////////////////////////////////////////////////////////////
	// implementation

	private void UpdateBgmVolume()
	{
		m_bgmSource.volume = bgmVolume;
	}

	private void UpdateSfxVolume()
	{
		m_sfxSource.volume = sfxVolume;
	}
}
