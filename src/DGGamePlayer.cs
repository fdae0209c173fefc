/*
 * Holds the player's login data, kill counts, hero state and screen popups, and drives the hero's
 * animation layers and the game's time sync. CreateLayerHero builds one animation layer per hero
 * spec and fills tHero.SpecHero in the same order, so tHero.nHeroSelectLayer indexes both arrays;
 * tHero must exist first, which InitHeroSturct ensures. Combat calls such as BeHitHero, ReviveHero
 * and RunMissAnimation store deadlines in DateTime ticks from GetTickTime, and GodModeCheck
 * compares against them. OpenLogin, OpenMain and OpenGame switch screens by hiding the popup at
 * the current state index and showing the one for the new state, creating it on first use.
 * SetServerTime stores an offset that GetTimeSecond and GetGameTime add to the local clock.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// 게임 내 플레이어 정보
public class DGGamePlayer : GLMonoBehaviour
{
    STRUCT_USERDATA m_tUserData;               // 로그인 정보
    STRUCT_PLAYDATA m_tPlayData;               // 플레이 정보
    public STRUCT_Hero tHero;				   // 플레이어
    public UILayerAnimationHero[] LayerHero;   // 플레이어
    String m_strDeviceKey;                     // 디비이스 키값
    public int nPopUpCount;                    // 팝업창 숫자
    /// <summary>
    /// Indexed by the GameState value cast to int; the constructor makes three slots, so those
    /// values must fall in 0 to 2. Each slot holds a popup that is created once and afterwards only
    /// shown or hidden.
    /// </summary>
    GLUIPopup[] m_xCurrentPopup;               // 현재 창값
    /// <summary>
    /// Also the index of the popup currently shown; each Open method hides that slot before
    /// changing this value.
    /// </summary>
    int m_nPlayerState;                        // 상태값
    /// <summary>
    /// Server seconds minus local seconds, set by SetServerTime; it is 0 until then, so time reads
    /// follow the local clock.
    /// </summary>
    int m_nServerTimeGap;                      // 서버시간
    /// <summary>
    /// Keyed by NPC ID; AddKillData keeps at most one entry per ID and never stores ID 0.
    /// </summary>
    SortedList<int, STRUCT_KILLDATA> m_listKillData = new SortedList<int, STRUCT_KILLDATA>();

    // ====================================================================================
    /// <summary>
    /// 팝업 초기화
    /// </summary>
    public DGGamePlayer()
    {
		// Starting in LOGIN means the first Open call looks at the LOGIN slot, which is still
		// empty and so is skipped.
		m_nPlayerState = (int)GameState.LOGIN;

        m_xCurrentPopup = new GLUIPopup[3];

        m_strDeviceKey = SystemInfo.deviceUniqueIdentifier;

        m_tPlayData = new STRUCT_PLAYDATA();
    }

	public STRUCT_USERDATA tUserData
	{
		set { m_tUserData = value; }
		get { return m_tUserData; }
	}

    // ====================================================================================
    /// <summary>
    /// 유저키 idx
    /// </summary>
    public int GetUserUID()
    {
        return m_tUserData.nUserUID;
    }
    // ====================================================================================
    /// <summary>
    /// 닉네임
    /// </summary>
    public string GetGoogleNickname()
    {
        return m_tUserData.strGoogleNickname;
    }
    // ====================================================================================
    /// <summary>
    /// 언어코드
    /// </summary>
    public int LanguageCode()
    {
        return m_tUserData.nLanguageCode;
    }
    // ====================================================================================
    /// <summary>
    /// 몬스터 숫자
    /// </summary>
    public SortedList<int, STRUCT_KILLDATA> GetKillDataList()
    {
        return m_listKillData;
    }

    // ====================================================================================
    /// <summary>
    /// 몬스터 ID 별 정보
    /// </summary>
    public STRUCT_KILLDATA GetKillData(int nNPCID)
    {
        // Returns null for an NPC ID that was never added, so callers must check before reading
        // nNPCCount.
        if (m_listKillData.ContainsKey(nNPCID))
        {
            return m_listKillData[nNPCID];
        }
        return null;
    }
    // ====================================================================================
    /// <summary>
    /// 킬 리스트 데이터 넣기
    /// </summary>
    public void AddKillData(STRUCT_KILLDATA tKillData)
    {
        if (0 == tKillData.nNPCID)
        {
            return;
        }

        // An existing ID has its count replaced, not added to: a stored 3 and an incoming 5 give
        // 5, and the stored object stays the one first added.
        if (m_listKillData.ContainsKey(tKillData.nNPCID))
        {
            m_listKillData[tKillData.nNPCID].nNPCCount = tKillData.nNPCCount;
        }
        else
        {
            m_listKillData.Add(tKillData.nNPCID, tKillData);
        }
    }
    // ====================================================================================
    /// <summary>
    /// 총 킬 횟수
    /// </summary>
    public int GetTotalKillCount()
    {
        int nTotalCount = 0;
        // Sums the latest count of every NPC ID; an empty list gives 0.
        foreach (STRUCT_KILLDATA data in m_listKillData.Values)
        {
            nTotalCount += data.nNPCCount;
        }
        return nTotalCount;
    }
    // ====================================================================================
    /// <summary>
    /// 플레이 데이터 불러오기
    /// </summary>
    public STRUCT_PLAYDATA tPlayData
    {
        set { m_tPlayData = value; }
        get { return m_tPlayData; }
    }
    // ====================================================================================
    /// <summary>
    /// 부활
    /// </summary>
    public void ReviveHero()
    {
        // State 15 together with n64UserGodTime makes BeHitHero ignore hits until GodModeCheck
        // sees that time pass and resets the state to 0.
        tHero.nUserState = 15;
        // DateTime ticks are 100 ns, so 20,000,000 ticks is 2 seconds from now.
        tHero.n64UserGodTime = MainApp.instance.GamePlayer.GetTickTime() + 20000000L;
        LayerHero[tHero.nHeroSelectLayer].RunIdleAnimation();
    }
    // ====================================================================================
    /// <summary>
    /// 플레이어 정보 초기화
    /// </summary>
    public void InitHeroSturct()
    {
        // An existing hero object is reused and only reset, so references to tHero held elsewhere
        // keep pointing at the live hero.
        if (tHero == null)
        {
            tHero = new STRUCT_Hero();
        }

        tHero.InitStruct();
    }

    // ====================================================================================
    /// <summary>
    /// 레이어 생성
    /// </summary>
    public void CreateLayerHero()
    {
        // Layers are built once; later calls do nothing, even if the hero spec list has changed.
        if(null == LayerHero)
        {
            SortedList<int, Spec_Hero> listSpecHero = Singleton<SpecManager>.Instance.GetListHero();
            LayerHero = new UILayerAnimationHero[listSpecHero.Count];
            // tHero is dereferenced here, so InitHeroSturct has to run before this; SpecHero is
            // filled in step with LayerHero so index i in both refers to the same spec, in the
            // SortedList's key order.
            tHero.SpecHero = new Spec_Hero[listSpecHero.Count];
            for (int i = 0; i < LayerHero.Length; i++)
            {
                LayerHero[i] = UILayerAnimationHero.Create();
                LayerHero[i].SetAnchor(0.5f, 0);
                LayerHero[i].CreateHero(listSpecHero.Values[i]);
                tHero.SpecHero[i] = listSpecHero.Values[i];
            }
        }
    }

    // ====================================================================================
    /// <summary>
    /// Hero 등장
    /// </summary>
    public void AppearHero()
    {
        // Places the selected layer at x 1920 on the game's standard ground line before the entry
        // animation; AppearEnd later returns it to idle.
        LayerHero[tHero.nHeroSelectLayer].SetPosition(1920f, MainApp.instance.Game.fStandardPositionY);
        LayerHero[tHero.nHeroSelectLayer].RunAnimationAppear();
    }


    // ====================================================================================
    /// <summary>
    /// Hero 등장 종료
    /// </summary>
    public void AppearEnd()
    {
        LayerHero[tHero.nHeroSelectLayer].RunIdleAnimation();
    }


    // ====================================================================================
    /// <summary>
    /// 스킬 사용
    /// </summary>
    public void UseSpecialSkill()
    {
        LayerHero[tHero.nHeroSelectLayer].RunSpecialSkillAnimation();
    }


    // ====================================================================================
    /// <summary>
    /// Hero 위치값 가져오기
    /// </summary>
    public Vector3 GetHeroPosition()
    {
        // Reads layer 0, not the selected layer, and sets z to -500; with no layers created it
        // returns Vector3.zero.
        if (null != LayerHero && 0 != LayerHero.Length)
        {
            return new Vector3(LayerHero[0].position.x, LayerHero[0].position.y, -500f);
        }

        return Vector3.zero;
    }


    // ====================================================================================
    /// <summary>
    /// 공격버튼
    /// </summary>
    public void OnAttackButtonClicked(int nIndex)
    {
        // A hero with 0 or less HP ignores the button entirely.
        if (0 >= tHero.nHP)
        {
            return;
        }

        // Shows only the selected layer and hides the others while that one runs attack nIndex.
        for (int i = 0; i < LayerHero.Length; i++)
        {
            if (i == tHero.nHeroSelectLayer)
            {
                LayerHero[i].AttackAniRun(nIndex);
                LayerHero[i].visible = true;
            }
            else
            {
                LayerHero[i].visible = false;
            }
        }
    }

    // ====================================================================================
    /// <summary>
    /// 주인공 Miss 에니메이션 실행
    /// </summary>
    public void RunMissAnimation()
    {
        tHero.bAttackAbleFlag = false;
        // 10,000,000 ticks of 100 ns is 1 second.
        tHero.n64AttackAbleTime = GetTickTime() + 10000000L;        // 1초동안 공격 불가
        LayerHero[tHero.nHeroSelectLayer].RunMissAnimation();
    }

    // ====================================================================================
    /// <summary>
    /// 주인공 Behit 에니메이션 실행
    /// </summary>
    public void BeHitHero()
    {
        // Hits are ignored while nUserState is 15, the state that ReviveHero and the branch below
        // set together with a 2-second n64UserGodTime.
        if (15 != tHero.nUserState)
        {
            // At 1 HP or less the hit is fatal: the die animation runs, the state becomes 5 and HP
            // is set to 0.
            if (1 >= tHero.nHP)   // 다음 공격 받으면 사망
            {
                LayerHero[tHero.nHeroSelectLayer].RunDieAnimation();
                tHero.nUserState = 5;
                tHero.nHP = 0;
            }
            else // 무적시간
            {
                int nBeforeLayer = tHero.nHeroSelectLayer;
                // The hero steps to the layer of its next spec; nHeroStepNextID is 1-based, so a
                // next ID of 2 selects layer index 1.
                tHero.nHeroSelectLayer = tHero.SpecHero[tHero.nHeroSelectLayer].nHeroStepNextID - 1;
                tHero.nUserState = 15;
                tHero.n64UserGodTime = MainApp.instance.GamePlayer.GetTickTime() + 20000000L;
                // HP drops by one, read through MainApp.instance.GamePlayer: HP 3 becomes 2.
                tHero.nHP = MainApp.instance.GamePlayer.tHero.nHP - 1;
                // The hit animation plays on the layer selected before the step, because
                // nHeroSelectLayer already points at the next one; ChangeHeroLayer is what makes
                // the new layer visible.
                LayerHero[nBeforeLayer].RunBehitAnimation();
            }            
        }
    }

    // ====================================================================================
    /// <summary>
    /// 무적시간 체크
    /// </summary>
    public void GodModeCheck()
    {
        // Once the current tick passes n64UserGodTime the state returns to 0, which lets BeHitHero
        // apply hits again.
        if (tHero.n64UserGodTime < GetTickTime())
        {
            tHero.nUserState = 0;
        }
    }


    // ====================================================================================
    /// <summary>
    /// 레이어 체인지
    /// </summary>
    public void ChangeHeroLayer()
    {
        // Makes exactly the selected layer visible; it starts no animation.
        for (int i = 0; i < LayerHero.Length; i++)
        {
            if (tHero.nHeroSelectLayer == i)
            {
                LayerHero[i].visible = true;
            }
            else
            {
                LayerHero[i].visible = false;
            }
        }
    }


    // ====================================================================================
    /// <summary>
    /// 평상시 모습
    /// </summary>
    public void RunIdleAnimation()
    {
        LayerHero[tHero.nHeroSelectLayer].RunIdleAnimation();
    }


    // ====================================================================================
    /// <summary>
    /// 때리는 범위
    /// </summary>
    public int GetAttackrangeSize()
    {
        // The range comes from the selected hero spec, indexed by the layer's current combo minus
        // one, so combo 1 reads nAttackRange[0] and combo 3 reads nAttackRange[2].
        return tHero.SpecHero[tHero.nHeroSelectLayer].nAttackRange[LayerHero[tHero.nHeroSelectLayer].nHeroCombo - 1];
    }


    // ====================================================================================
    /// <summary>
    /// 주인공 바디 크기(판정용)
    /// </summary>
    public int GetHitSize()
    {
        return tHero.SpecHero[tHero.nHeroSelectLayer].nHeroHitSize;
    }


    // ====================================================================================
    /// <summary>
    /// 팝업창
    /// </summary>
    public GLUIPopup[] xCurrentPopup
    {
        set { m_xCurrentPopup = value; }
        get { return m_xCurrentPopup; }
    }


    // ====================================================================================
    /// <summary>
    /// 플레이어 상태 정보 얻기
    /// </summary>
    public int GetPlayerState()
    {
        return m_nPlayerState;
    }
	

	// ====================================================================================
	// 게임 상태 함수
	public int OpenLogin ()
	{
        // Hides whatever popup the old state showed; the state index is read here before it is
        // overwritten below.
        if (m_xCurrentPopup[m_nPlayerState] != null)
            m_xCurrentPopup[m_nPlayerState].visible = false;

        m_nPlayerState = (int)GameState.LOGIN;

        // UILogin이 등록되지 않았으면 생성
        if (m_xCurrentPopup[(int)GameState.LOGIN] == null) {
            UILogin xLogin = UILogin.Create();
            xLogin.Open();

            m_xCurrentPopup[(int)GameState.LOGIN] = xLogin;
        }

        // Shown on every call, whether newly created or cached; Open runs only at creation.
        m_xCurrentPopup[(int)GameState.LOGIN].visible = true;
		return 0;
	}

	// ====================================================================================
	// 게임 상태 함수
	public int OpenMain ()
	{
        if (m_xCurrentPopup[m_nPlayerState] != null)
            m_xCurrentPopup[m_nPlayerState].visible = false;

        m_nPlayerState = (int)GameState.MAIN;

        // UIMain이 등록되지 않았으면 생성
        if (m_xCurrentPopup[(int)GameState.MAIN] == null) {
            UIMain xMainPopup = UIMain.Create();
            xMainPopup.Open();
            m_xCurrentPopup[(int)GameState.MAIN] = xMainPopup;
        }

        // Unlike the login screen, the main screen is reinitialised through InitMain every time it
        // opens, and the lobby music restarts.
        m_xCurrentPopup[(int)GameState.MAIN].visible = true;
        (m_xCurrentPopup[(int)GameState.MAIN] as UIMain).InitMain();
        AudioManager.instance.PlayBgm("bgm_lobby_1");
        return 0;
	}

	// ====================================================================================
	// 게임 상태 함수
	public int OpenGame ()
	{
        if (m_xCurrentPopup[m_nPlayerState] != null)
            m_xCurrentPopup[m_nPlayerState].visible = false;

        m_nPlayerState = (int)GameState.GAME;

        // UIGame이 등록되지 않았으면 생성
        if (m_xCurrentPopup[(int)GameState.GAME] == null) {
            UIGame xGamePopup = UIGame.Create();
            xGamePopup.Open();

            m_xCurrentPopup[(int)GameState.GAME] = xGamePopup;
        }

        m_xCurrentPopup[(int)GameState.GAME].visible = true;

        int nMaxMonsterWave = Singleton<SpecManager>.Instance.GetMaxMonsterWaveSet();
        // Random.Range with int bounds excludes the upper one, so adding 1 picks a wave set from 1
        // to the maximum inclusive: a maximum of 4 gives 1, 2, 3 or 4.
        int nPickMonsterWave = UnityEngine.Random.Range(1, nMaxMonsterWave + 1);
        (m_xCurrentPopup[(int)GameState.GAME] as UIGame).InitGame(nPickMonsterWave);
        AudioManager.instance.PlayBgm("bgm_play_1");
        return 0;
    }

    // ====================================================================================
    /// <summary>
    /// 서버와 차이나는 시간 값
    /// </summary>
    public int nServerTimeGap
    {

        get { return m_nServerTimeGap; }
    }
    // ====================================================================================
    /// <summary>
    /// 서버의 초 추가
    /// </summary>
    public void SetServerTime(int nServerTime)
    {
        // Non-positive server times are ignored and leave the previous gap in place.
        if (nServerTime <= 0)
        {
            return;
        }

        // Seconds since the same base DateTime on the local clock from DateTime.Now, so any clock
        // or time-zone difference to the server ends up in the gap.
        int nLocalTime = (int)(System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;

        // A server value of 1,000,100 and a local value of 1,000,000 give a gap of 100, which
        // GetTimeSecond adds to every later local reading.
        m_nServerTimeGap = nServerTime - nLocalTime;
    }

    // ====================================================================================
    /// <summary>
    /// 현재 접속된 시간
    /// </summary>
    public DateTime GetGameTime()
    {
        // Builds the date by adding the server-adjusted seconds, times 10,000,000 ticks per
        // second, to the ticks of the same base DateTime that GetTimeSecond counts from.
        long nCreateTicks = (new DateTime(1970, 1, 1)).Ticks + GetTimeSecond() * 10000000L;        // 틱 계산(1970.1.1 부터 서버 시간(초단위) 더하여)
        return new DateTime(nCreateTicks);                                                                              // 1970.1.1 (1.8*10^^^18) + 초단위 틱계산(*10^7)
    }
    // ====================================================================================
    /// <summary>
    /// 입력된 시간에 차이나는 값 넣어서 리턴
    /// </summary>
    public int GetTimeSecond()
    {
        // Recomputed on each call from the local clock, so the result advances in real time while
        // the gap stays fixed.
        int nLocalTime = (int)(System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;

        return nLocalTime + m_nServerTimeGap;
    }

    // ====================================================================================
    /// <summary>
    /// 일반 시간 리턴
    /// </summary>
    public long GetTickTime()
    {
        // Ticks are 100 ns units of the local clock; the god-mode and attack deadlines in this
        // class are stored in the same unit.
        return System.DateTime.Now.Ticks;
    }
}
