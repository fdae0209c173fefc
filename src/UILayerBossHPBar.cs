/*
 * Builds a boss health bar: a three-piece board, a matching three-piece gauge laid over it at x 0,
 * 15 and 315, and a boss icon above them. OnAwake lays out every piece once. After that,
 * SetBossHPGauge only switches gauge pieces on or off and rescales the middle gauge piece
 * horizontally in proportion to current over maximum HP. Create builds the layer as a component.
 */
using UnityEngine;

public class UILayerBossHPBar : GLUILayer
{
	//-------------------------------------------------
	// 멤버 변수 선언
	private GLUISprite	m_sprSmall;
	private GLUISprite	m_sprLarge;
	private float		m_fRotete;
	private bool		m_bStartFlag;
	private	GLUISprite	m_sprBossGagueBar_1;
	private	GLUISprite	m_sprBossGagueBar_2;
	private	GLUISprite	m_sprBossGagueBar_3;
	//-------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{		
		base.OnAwake();
		SetContentSize(840f,350f);
		m_fRotete = 0;

		GLUISprite sprBoardBossHpBar_1 = GLUISprite.Create();
		sprBoardBossHpBar_1.SetPosition(0f, 0f);
		sprBoardBossHpBar_1.SetScale(2f, 2f);
		sprBoardBossHpBar_1.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_HPbar_1");
		AddChild(sprBoardBossHpBar_1);

		GLUISprite sprBoardBossHpBar_2 = GLUISprite.Create();
		sprBoardBossHpBar_2.SetPosition(15f, 0f);
		sprBoardBossHpBar_2.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_HPbar_2");
		// The middle piece is stretched to 300 units whatever its frame width, so it spans x 15 to
		// 315 and meets the third piece placed at 315.
		sprBoardBossHpBar_2.SetScale(300f / sprBoardBossHpBar_2.contentSize.x, 2f);
		AddChild(sprBoardBossHpBar_2);
		
		GLUISprite sprBoardBossHpBar_3 = GLUISprite.Create();
		sprBoardBossHpBar_3.SetPosition(315f, 0f);
		sprBoardBossHpBar_3.SetScale(2f, 2f);
		sprBoardBossHpBar_3.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_HPbar_3");
		AddChild(sprBoardBossHpBar_3);

		// The gauge pieces reuse the board's positions and scales; these three are kept in fields
		// because SetBossHPGauge changes them later.
		m_sprBossGagueBar_1 = GLUISprite.Create();
		m_sprBossGagueBar_1.SetPosition(0f, 0f);
		m_sprBossGagueBar_1.SetScale(2f, 2f);
		m_sprBossGagueBar_1.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_HPgauge_1");
		AddChild(m_sprBossGagueBar_1);

		m_sprBossGagueBar_2 = GLUISprite.Create();
		m_sprBossGagueBar_2.SetPosition(15f, 0f);
		m_sprBossGagueBar_2.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_HPgauge_2");
		m_sprBossGagueBar_2.SetScale(300.0f / m_sprBossGagueBar_2.contentSize.x, 2f);
		AddChild(m_sprBossGagueBar_2);
		
		m_sprBossGagueBar_3 = GLUISprite.Create();
		m_sprBossGagueBar_3.SetPosition(315f, 0f);
		m_sprBossGagueBar_3.SetScale(2f, 2f);
		m_sprBossGagueBar_3.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_HPgauge_3");
		AddChild(m_sprBossGagueBar_3);

		GLUISprite sprBossIcon = GLUISprite.Create();
		sprBossIcon.SetPosition(10f, 40f);
		sprBossIcon.SetScale(2f, 2f);
		sprBossIcon.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"sprit_inplay_bossbar");
		AddChild(sprBossIcon);
	}

	public void SetBossHPGauge(int nMaxHP, int nCurrentHP)
	{
		// Ratio of remaining HP, e.g. 250 of 1000 gives 0.25; the float cast keeps this from being
		// integer division, which would give 0.
		float fPercent = (float)nCurrentHP / nMaxHP;

		// Zero HP hides every gauge piece and returns before the rescale below, so the middle
		// piece keeps its last width while hidden.
		if(nCurrentHP == 0)
		{
			m_sprBossGagueBar_3.visible = false;
			m_sprBossGagueBar_2.visible = false;
			m_sprBossGagueBar_1.visible = false;
			return;
		}
		else if(fPercent< 1)
		{
			// Below full HP the third gauge piece is hidden, so the stretched middle piece is the
			// visible right edge of the gauge.
			m_sprBossGagueBar_3.visible = false;
			m_sprBossGagueBar_2.visible = true;
			m_sprBossGagueBar_1.visible = true;
		}		
		else
		{
			m_sprBossGagueBar_2.visible = true;
			m_sprBossGagueBar_3.visible = true;			
			m_sprBossGagueBar_1.visible = true;
		}

		// The width becomes 300 × fPercent units from x 15, e.g. 0.25 gives 75 units; at full HP
		// it returns to the full 300.
		m_sprBossGagueBar_2.SetScale( (300.0f / m_sprBossGagueBar_2.contentSize.x * fPercent) , 2f);	
	}
	
	//-------------------------------------------------
	// 제작
	public static UILayerBossHPBar Create()
	{
		return GLUtil.CreateComponent<UILayerBossHPBar>();
	}
}
