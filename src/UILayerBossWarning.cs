/*
 * Shows a full-screen red backdrop with a centred warning sprite that fades in repeatedly.
 * StartWarning turns both on, Update raises the warning's opacity each frame, and after four
 * fade-ins ResetWarning hides both again.
 */
using UnityEngine;

public class UILayerBossWarning : GLUILayer 
{
	//-------------------------------------------------
	// 멤버 변수 선언
	public long		n64TickTIme;
	public int		nPrintCount;
	private GLUISprite	m_sprWarning;
	private GLUISprite	m_sprBG;
	public	int		m_nCount;
	private bool	m_bStartFlag;
	//-------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(0f,0f);
		m_bStartFlag = false;

		m_sprBG = GLUISprite.Create();
		m_sprBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "BG_red");
		m_sprBG.SetScale(1920f, 1080f);
		AddChild(m_sprBG);


		m_sprWarning = GLUISprite.Create();
		m_sprWarning.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprit_inplay_warning");
		m_sprWarning.SetScale(4f, 4f);
		m_sprWarning.SetPosition(960f, 600f);
		m_sprWarning.SetAnchor(0.5f, 0.5f);
		AddChild(m_sprWarning);
		m_sprWarning.nodeOpacity = 0;
	}

	public void Update()
	{
		if(m_bStartFlag)
		{
			// Opacity climbs 0.02 per frame, so one fade-in takes about 50 frames and four take
			// about 200.
			m_sprWarning.nodeOpacity+=0.02f;
			if(m_sprWarning.nodeOpacity >= 1f)
			{
				m_nCount++;
				m_sprWarning.nodeOpacity = 0;
				if(m_nCount == 4)
				{
					m_nCount = 0;
					// m_nCount and the opacity are cleared only on this path, so if ResetWarning
					// is called from outside mid-cycle, they carry over into the next
					// StartWarning.
					ResetWarning();
				}
			}
		}
	}

	public void ResetWarning()
	{
		m_bStartFlag = false;
		m_sprWarning.visible = false;
		m_sprBG.visible = false;
	}
	
	public void StartWarning()
	{
		m_bStartFlag = true;
		m_sprWarning.visible = true;
		m_sprBG.visible = true;
	}

	//-------------------------------------------------
	// 제작
	public static UILayerBossWarning Create()
	{
		return GLUtil.CreateComponent<UILayerBossWarning>();
	}
}
