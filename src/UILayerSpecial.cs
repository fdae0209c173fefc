/*
 * Plays a two-sprite special move. StartSpecial shows a small sprite at the standard Y and a large
 * one at the top edge. Update lifts and spins the small one until it passes y 1400, then drops the
 * large one until it goes below the standard Y. It then hides both sprites and calls the selected
 * hero layer's end animation.
 */
using UnityEngine;

public class UILayerSpecial : GLUILayer 
{
	//-------------------------------------------------
	// 멤버 변수 선언
	private GLUISprite	m_sprSmall;
	private GLUISprite	m_sprLarge;
	private float		m_fRotete;
	private bool		m_bStartFlag;
	//-------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{		
		base.OnAwake();
		SetContentSize(1920f,1080f);
		m_fRotete = 0f;

		if(m_sprSmall == null)
		{
			m_sprSmall = GLUISprite.Create();
			m_sprSmall.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCHero"),"common_loop_6");
			// MainApp.instance.Game must already exist when the layer wakes, since its standard Y
			// is read here.
			m_sprSmall.SetPosition(contentSize.x/2f, MainApp.instance.Game.fStandardPositionY);
			m_sprSmall.SetAnchor(0.5f, 0f);
			m_sprSmall.SetScale(2f, 2f);
			m_sprSmall.visible = false;

			AddChild(m_sprSmall);
		}

		if(m_sprLarge == null)
		{
			m_sprLarge = GLUISprite.Create();
			m_sprLarge.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCHero"),"common_loop_5");
			m_sprLarge.SetPosition(contentSize.x/2f, 1080f);
			m_sprLarge.SetAnchor(0.5f, 0f);
			m_sprLarge.SetScale(2f, 2f);
			m_sprLarge.visible = false;
			AddChild(m_sprLarge);
		}
	}

	private void Update()
	{
		if(m_bStartFlag)
		{	

			m_fRotete+=1f;
			if(m_sprSmall.position.y < 1400.0f)
			{
				m_sprSmall.SetPosition(m_sprSmall.position.x, m_sprSmall.position.y+30f);
				// Transform.Rotate adds to the current rotation, and the added angle grows by one
				// degree each frame, so the spin speeds up; StartSpecial does not reset m_fRotete.
				m_sprSmall.transform.Rotate(new Vector3(0f,0f,m_fRotete%360));
			}
			else
			{
				// The large sprite falls 50 per frame from 1080, and the sequence ends on the
				// first frame it is below the standard Y.
				if(m_sprLarge.position.y < MainApp.instance.Game.fStandardPositionY)
				{					
					m_bStartFlag = false;
					m_sprSmall.visible = false;
					m_sprLarge.visible = false;
					MainApp.instance.GamePlayer.LayerHero[MainApp.instance.GamePlayer.tHero.nHeroSelectLayer].RunSpecialEndAnimation();
				}
				else
				{
					m_sprLarge.SetPosition(m_sprLarge.position.x, m_sprLarge.position.y-50.0f);
				}						
			}
		}
	}

	public void StartSpecial()
	{
		m_bStartFlag = true;
		m_sprSmall.SetPosition(contentSize.x/2f, MainApp.instance.Game.fStandardPositionY);
		m_sprLarge.SetPosition(contentSize.x/2f, 1080f);	
		m_sprSmall.visible = true;
		m_sprLarge.visible = true;
	}
	
	//-------------------------------------------------
	// 제작
	public static UILayerSpecial Create()
	{
		return GLUtil.CreateComponent<UILayerSpecial>();
	}
}
