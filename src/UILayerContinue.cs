/*
 * Builds an 800 by 636 two-button prompt over a full-screen backdrop. It has a paper panel, a
 * light sprite, a looping three-frame animation in the middle, and title, caption and button texts
 * read from SpecManager by key. OnAwake assembles the prompt and starts the animation. SetText can
 * override the title and button texts, and SetButtonEvent wires clicks by index, with a null
 * handler standing for OnVisiableFalse, which hides the layer.
 */
using System;
using UnityEngine;

public class UILayerContinue : GLUILayer 
{
	//-------------------------------------------------
	// 멤버 변수 선언
	private GLUIButton	m_btnLeftButton;
	private GLUIButton	m_btnRightButton;

	private GLUILabel	m_labelLeft;
	private GLUILabel	m_labelRight;
	private GLUILabel	m_labelDescription;

	private GLSpriteAnimation	m_animationContinue;
	private GLSpriteAnimate		m_aniContinue;
	
	private GLUISprite			m_sprContinueTarget;

	//-------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(800f,636f);

		
		// 배경
	     GLUISprite back = GLUISprite.Create();
        back.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        back.SetAnchor(0.5f, 0.5f);
        back.SetPosition(contentSize.x/2f, contentSize.y/2f);
        back.SetScale( 1920f, 1080f);

        AddChild(back);

		GLUISprite sprCommonConfirmBG = GLUISprite.Create();
        sprCommonConfirmBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCBaner"),"board_common_paper_m");
        sprCommonConfirmBG.SetAnchor(0.5f, 0.5f);
        sprCommonConfirmBG.SetPosition(contentSize.x/2f, contentSize.y/2f);
        // Dividing the content size by the frame size makes the paper fill exactly 800 by 636.
        sprCommonConfirmBG.SetScale(contentSize.x / sprCommonConfirmBG.contentSize.x, contentSize.y / sprCommonConfirmBG.contentSize.y);
		AddChild(sprCommonConfirmBG);

		GLUISprite sprContinueLight = GLUISprite.Create();
        sprContinueLight.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCBaner"),"sprit_continue_light");
        sprContinueLight.SetAnchor(0.5f, 0f);
        sprContinueLight.SetPosition(contentSize.x/2f, 300f);
        // With a bottom-centre anchor at y 300 and a height of 560, the light reaches y 860, past
        // the panel's 636-unit top.
        sprContinueLight.SetScale(380f / sprContinueLight.contentSize.x, 560f / sprContinueLight.contentSize.y);
		AddChild(sprContinueLight);


		if(m_btnLeftButton == null)
		{
		    m_btnLeftButton = GLUIButton.Create();
		    m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_normal");
		    m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_press");
		    m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_disable");
		    // The left button spans x 54 to 364 and the right, 360 wide, x 386 to 746; both are
		    // 160 high from y 60.
		    m_btnLeftButton.SetPosition(54.0f, 60.0f);
		    m_btnLeftButton.SetScale(310f / m_btnLeftButton.contentSize.x, 160f / m_btnLeftButton.contentSize.y);
		    AddChild(m_btnLeftButton);	
		}

		if(m_btnRightButton == null)
		{
		    m_btnRightButton = GLUIButton.Create();
		    m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_normal");
		    m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_press");
		    m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_disable");
			m_btnRightButton.SetPosition(386.0f, 60f);
		    m_btnRightButton.SetScale(360.0f / m_btnRightButton.contentSize.x, 160f / m_btnRightButton.contentSize.y);
		    AddChild(m_btnRightButton);
		}

		if(m_labelLeft == null)
		{
		    m_labelLeft = GLUILabel.Create();
		    m_labelLeft.SetAnchor(0.5f, 0.5f);
		    // 210 sits near the left button's centre (54 + 155) and 566 at the right's (386 +
		    // 180); y 130 is a little below the buttons' middle at 140.
		    m_labelLeft.SetPosition(210.0f, 130f);
		    m_labelLeft.font = DGUTIL.CommonFont("LithosPro_Black");
		    m_labelLeft.fontSize = 60;
		    // The text is looked up once, here, so the label changes afterwards only through
		    // SetText.
		    m_labelLeft.text = Singleton<SpecManager>.Instance.GetText_Value("ui_adview_no");
		    m_labelLeft.color = DGUTIL.ToColor("FFFFFF");
		    m_labelLeft.isOutline = true;
		    m_labelLeft.outlineColor = DGUTIL.ToColor("2B612F");
		    m_labelLeft.outlineOffset = 2f;
			AddChild(m_labelLeft);
		}
		
		if(m_labelRight == null)
		{
		    m_labelRight = GLUILabel.Create();
		    m_labelRight.SetAnchor(0.5f, 0.5f);
		    m_labelRight.SetPosition(566.0f, 130f);
		    m_labelRight.font = DGUTIL.CommonFont("LithosPro_Black");
		    m_labelRight.fontSize = 60;
		    m_labelRight.text = Singleton<SpecManager>.Instance.GetText_Value("ui_adview_yes");
		    m_labelRight.color = DGUTIL.ToColor("FFFFFF");
		    m_labelRight.isOutline = true;
		    m_labelRight.outlineColor = DGUTIL.ToColor("2B612F");
		    m_labelRight.outlineOffset = 2f;
		    AddChild(m_labelRight);
		}

		if(m_labelDescription == null)
		{
		    m_labelDescription = GLUILabel.Create();
		    // The top-centre anchor at y 590 makes the description hang downward from there, so
		    // extra lines grow toward the buttons.
		    m_labelDescription.SetAnchor(0.5f, 1f);
		    m_labelDescription.SetPosition(contentSize.x/2f,590f);
		    m_labelDescription.font = DGUTIL.CommonFont("ROCCB");
		    m_labelDescription.color = DGUTIL.ToColor("552B05");
		    m_labelDescription.alignment = TextAlignment.Center;
			m_labelDescription.fontSize = 36;
		    m_labelDescription.text = Singleton<SpecManager>.Instance.GetText_Value("ui_adview_title");
			AddChild(m_labelDescription);
		}

		// Not kept in a field, so this caption cannot be changed after OnAwake.
		GLUILabel labelContinueTextInTextureButton = GLUILabel.Create();
		labelContinueTextInTextureButton.SetPosition(contentSize.x/2f,240);
		labelContinueTextInTextureButton.SetAnchor(0.5f, 0f);
		labelContinueTextInTextureButton.font = DGUTIL.CommonFont("ROCCB");
		labelContinueTextInTextureButton.color = DGUTIL.ToColor("0f799d");
		labelContinueTextInTextureButton.alignment= TextAlignment.Center;
		labelContinueTextInTextureButton.fontSize = 24;
		labelContinueTextInTextureButton.text = Singleton<SpecManager>.Instance.GetText_Value("ui_adview_des");
		AddChild(labelContinueTextInTextureButton);

		if(m_sprContinueTarget == null)
		{
			// Created with no frame; the animation below supplies its frames, drawn upward from
			// the panel's centre (400, 318) because of the bottom-centre anchor.
			m_sprContinueTarget = GLUISprite.Create();
			m_sprContinueTarget.SetAnchor(0.5f, 0f);
			m_sprContinueTarget.SetPosition(contentSize.x/2f, contentSize.y/2f);
			AddChild(m_sprContinueTarget);	
		}

		if(m_animationContinue == null)
		{
		    m_animationContinue = new GLSpriteAnimation();
		    m_animationContinue.AddFrame(new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), "sprit_continue_motion_1"));
		    m_animationContinue.AddFrame(new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), "sprit_continue_motion_2"));
		    m_animationContinue.AddFrame(new GLSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), "sprit_continue_motion_3"));
		    // Three frames at 8 fps show each frame for 0.125 s, a full cycle every 0.375 s.
		    m_animationContinue.loopCount = 0;
			m_animationContinue.fps = 8;
		}

		if(m_aniContinue == null)
		{
			// The target sprite must already exist here, which is why it is created first; the
			// action is kept in m_aniContinue so the null check stops it being run twice.
			m_aniContinue = GLSpriteAnimate.Create(m_sprContinueTarget, m_animationContinue);
			RunAction(m_aniContinue);
		}
	}

	public void SetText(string strDescription, string strLeftButton = "" , string strRightButton = "")
	{
		m_labelDescription.text = strDescription;
		DGUTIL.StringSetSize(m_labelDescription, 620);
		
		// Null or empty button text keeps the localised label set in OnAwake or by an earlier
		// call.
		if ( (strLeftButton != null) && (strLeftButton != string.Empty) )
			m_labelLeft.text = strLeftButton;
		
		if ( (strRightButton != null) && (strRightButton != string.Empty) )
			m_labelRight.text = strRightButton;
	}

	//버튼에 이벤트 핸들러 초기화
	public void SetButtonEvent(int nButtonIndex, EventHandler xEvent)
	{
		// A null handler becomes OnVisiableFalse, so clicking that button just hides the prompt.
		if(xEvent == null)
		{
			xEvent = this.OnVisiableFalse;
		}

		// Only 1 (left) and 2 (right) exist here; any other index, including the 3 the confirm
		// dialog accepts, does nothing.
		if(nButtonIndex == 1)
		{
			m_btnLeftButton.Clicked += xEvent;
		}
		else if( nButtonIndex == 2 )
		{
			m_btnRightButton.Clicked += xEvent;
		}
	}

	public void RemoveButtonEvent(int nButtonIndex, EventHandler xEvent)
	{
		if(xEvent == null)
		{
			// Because null is replaced in the same way, passing null here removes one subscription
			// of the hide handler.
			xEvent = this.OnVisiableFalse;
		}
		
		if(nButtonIndex == 1)
		{
			m_btnLeftButton.Clicked -= xEvent;
		}
		else if( nButtonIndex == 2 )
		{
			m_btnRightButton.Clicked -= xEvent;
		}
	}
	
	//레이어 비지블 False
	private void OnVisiableFalse(object sender, EventArgs e)
	{
		// Hides the whole layer, including the backdrop and the animated sprite.
		this.visible = false;
	}

	//-------------------------------------------------
	// 제작
	public static UILayerContinue Create()
	{
		return GLUtil.CreateComponent<UILayerContinue>();
	}
}
