/*
 * Keeps a running combo count and shows it in a large outlined label beside a hit sprite.
 * OnAddCombo adds to the count and enlarges the text, OnGUI shrinks the text back, and
 * OnComboReset clears the count and hides both.
 */
using UnityEngine;

public class UILayerComboLabel : GLUILayer
{
	//-----------------------------------------------------------------
	// 멤버 변수 선언
	private GLUILabel	m_labelCombo;
	private int			m_nCombo;
	private GLUISprite	m_sprHit;
	//-----------------------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{		
		base.OnAwake();
		SetContentSize(1920f,1080f);
		m_nCombo = 0;
		
		if(m_sprHit == null)
		{
			m_sprHit = GLUISprite.Create();
			m_sprHit.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"sprit_inplay_hit");
			m_sprHit.SetPosition(0,0);
			m_sprHit.visible = false;
			m_sprHit.SetScale(2f, 2f);
			AddChild(m_sprHit);
		}

		if(m_labelCombo == null)
		{
	        m_labelCombo = GLUILabel.Create();
	        m_labelCombo.text = string.Empty;
			m_labelCombo.font = DGUTIL.CommonFont("njnaruto");
	        m_labelCombo.fontSize = 200;
			m_labelCombo.SetPosition(70f,30f);
			m_labelCombo.SetAnchor(0.5f, 0.5f);
			m_labelCombo.color = DGUTIL.ToColor("fa351e");
			m_labelCombo.isOutline = true;
			m_labelCombo.outlineColor = DGUTIL.ToColor("87190d");
	        AddChild(m_labelCombo);
		}
	}
	
	void OnGUI()
	{	
		// Each OnGUI call takes 2 off the size until it is back to 200, so the 250 set by
		// OnAddCombo settles after 25 calls; Unity can call OnGUI more than once a frame, so this
		// is not a fixed number of frames.
		if(m_labelCombo.fontSize > 200)
		{
			m_labelCombo.fontSize -= 2;
		}
	}

	public void OnAddCombo(int nValue)
	{
		m_nCombo += nValue;
		// The label shows the running total, not the amount just added.
		m_labelCombo.text = m_nCombo.ToString();
		m_sprHit.visible = true;
		m_labelCombo.fontSize = 250;
	}
	
	public void OnComboReset()
	{
		m_labelCombo.text = string.Empty;
		m_sprHit.visible = false;
		m_nCombo = 0;
	}

	public int GetCombo()
	{
		return m_nCombo;
	}
	
	//-----------------------------------------------------------------
	// 제작
	public static UILayerComboLabel Create()
	{
		return GLUtil.CreateComponent<UILayerComboLabel>();
	}
}
