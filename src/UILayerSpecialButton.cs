/*
 * Draws a special-skill button with a gauge overlay and a pulsing highlight. Each frame it
 * switches between them from the public flags bSpecialAble and bSpecialStart, which are set by
 * other code. SetButtonEvent attaches the click handler.
 */
using UnityEngine;
using DG;


using tk2dRuntime;

using System;

public class UILayerSpecialButton : GLUILayer
{
	private GLUIButton m_btnSpecial;
	
	private GLUISprite m_sprSpecialGague;
	private GLUISprite m_sprSpecialOn;
	
	public bool bSpecialAble;
	
	public bool bSpecialStart;
	
	/// <summary>
	/// This is the direction of the highlight pulse: true raises opacity and false lowers it.
	/// </summary>
	public bool bAddFlag = true;
	
	/// <summary>
	/// Called when initializing
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake ();
		
		SetContentSize (800, 200);
		
		if(m_btnSpecial == null)
		{
			m_btnSpecial = GLUIButton.Create();
			m_btnSpecial.SetRegularSpriteFrame (GLUIButton.kState_Normal, TK2DSCManager.Instance.GetData ("SCInplay"), "button_inplay_skill_active");
			m_btnSpecial.SetRegularSpriteFrame (GLUIButton.kState_Pressed, TK2DSCManager.Instance.GetData ("SCInplay"), "button_inplay_skill_active_press");
			m_btnSpecial.SetRegularSpriteFrame (GLUIButton.kState_Disabled, TK2DSCManager.Instance.GetData ("SCInplay"), "button_inplay_skill_disable");
			m_btnSpecial.SetPosition (400, 100);
			m_btnSpecial.SetScale (2, 2);
			m_btnSpecial.SetAnchor (0.5f, 0.5f);
			m_btnSpecial.nodeOpacity = 0.5f;
			AddChild(m_btnSpecial);
		}
		
		if(m_sprSpecialGague == null)
		{
			m_sprSpecialGague = GLUISprite.Create();
			// The gauge uses the same position, scale and anchor as the button, so it overlays the
			// button exactly.
			m_sprSpecialGague.SetPosition (400, 100);
			m_sprSpecialGague.SetScale (2, 2);
			m_sprSpecialGague.SetAnchor(0.5f, 0.5f);
			m_sprSpecialGague.nodeOpacity = 0.5f;
			m_sprSpecialGague.SetSpriteFrame(TK2DSCManager.Instance.GetData ("SCInplay"), "button_inplay_skill_gauge");
			AddChild(m_sprSpecialGague);
		}
		
		if(m_sprSpecialOn == null)
		{
			m_sprSpecialOn = GLUISprite.Create();
			m_sprSpecialOn.SetPosition (400, 100);
			m_sprSpecialOn.SetScale (2, 2);
			m_sprSpecialOn.SetAnchor(0.5f, 0.5f);
			m_sprSpecialOn.SetSpriteFrame(TK2DSCManager.Instance.GetData ("SCInplay"), "button_inplay_skill_animation");
			m_sprSpecialOn.visible = false;
			AddChild(m_sprSpecialOn);
		}
	}
	
	void Update()
	{
		// While the skill is not available, the button ignores touches and only the gauge is
		// shown.
		if(!bSpecialAble)
		{
			m_btnSpecial.touchEnabled = false;
			
			m_sprSpecialGague.visible = true;
			
			m_sprSpecialOn.visible = false;
			
			m_sprSpecialGague.positionZ = -200;
		}
		else
		{
			m_btnSpecial.touchEnabled = true;
			
			m_sprSpecialGague.visible = false;
			
			if(!bSpecialStart)
			{
				m_sprSpecialOn.visible = true;
				
				// Opacity moves by 0.02 per frame and reverses at 1 or 0, so one rise from 0 to 1
				// takes 50 frames.
				if(bAddFlag)
				{
					m_sprSpecialOn.nodeOpacity += 0.02f;
					
					if(m_sprSpecialOn.nodeOpacity >= 1)
						bAddFlag = false;
				}
				else
				{
					m_sprSpecialOn.nodeOpacity -= 0.02f;
					
					if(m_sprSpecialOn.nodeOpacity <= 0)
						bAddFlag = true;
				}
			}
			else
			{
				// Once the skill has started, the highlight is hidden but the button stays
				// touchable.
				m_sprSpecialOn.visible = false;
			}
		}
	}
	
	public void SetButtonEvent(EventHandler xEvent)
	{
		// A null handler is replaced by one that hides the whole layer on click. Each call adds
		// another handler, so calling this twice makes both handlers run on every click.
		if(xEvent == null)
			xEvent = new EventHandler(OnVisiableFalse);
		
		m_btnSpecial.Clicked += xEvent;
	}
	
	void OnVisiableFalse(object sender, EventArgs e)
	{
		visible = false;
	}

	/// <summary>
	/// To create a new UILayerSpecialButton object.
	/// </summary>
	public static UILayerSpecialButton Create()
	{
		return GLUtil.CreateComponent<UILayerSpecialButton>();
	}
}
