/*
 * Builds a 720 by 390 confirmation dialog over a full-screen backdrop sprite. It has a description
 * label and either two buttons (left and right) or one centred button; each button's text is a
 * separate label placed over it. OnAwake creates every piece once with the centre pair hidden.
 * SetText or SetOneButtonText fill in text, ViewOneButton and ViewTwoButton switch layouts, and
 * SetButtonEvent attaches click handlers by index. A null handler stands for OnVisiableFalse,
 * which hides the whole layer, so a button can simply close the dialog.
 */
using System;
using UnityEngine;

public class UILayerCommonConfirm : GLUILayer 
{
	//-------------------------------------------------
	// 멤버 변수 선언
	private GLUIButton	m_btnLeftButton;
	private GLUIButton	m_btnRightButton;
	private GLUIButton	m_btnCenterButton;

	private GLUILabel	m_labelLeft;
	private GLUILabel	m_labelRight;
	private GLUILabel	m_labelCenter;
	private GLUILabel	m_labelDescription;

	//-------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(720f,390f);

		
		// 배경
	     GLUISprite back = GLUISprite.Create();
        back.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        back.SetAnchor(0.5f, 0.5f);
        // Centred on the dialog's middle (360, 195) and stretched to 1920 by 1080, so it reaches
        // well past the panel on every side.
        back.SetPosition(contentSize.x/2f, contentSize.y/2f);
        back.SetScale( 1920f, 1080f);

        AddChild(back);

		GLUISprite sprCommonConfirmBG = GLUISprite.Create();
        sprCommonConfirmBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCBaner"),"board_common_paper_s");
        sprCommonConfirmBG.SetAnchor(0.5f, 0.5f);
        sprCommonConfirmBG.SetPosition(contentSize.x/2f, contentSize.y/2f);
        // Dividing the content size by the frame size makes the paper fill exactly 720 by 390,
        // whatever the frame's own size.
        sprCommonConfirmBG.SetScale(contentSize.x / sprCommonConfirmBG.contentSize.x, contentSize.y / sprCommonConfirmBG.contentSize.y);
		AddChild(sprCommonConfirmBG);

		if(m_btnLeftButton == null)
		{
		    m_btnLeftButton = GLUIButton.Create();
		    m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_normal");
		    m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_press");
		    m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_disable");
		    // Buttons are 310 by 130: the left spans x 40 to 350 and the right, at 370, spans to
		    // 680, leaving 40 units at each outer edge and 20 between them.
		    m_btnLeftButton.SetPosition(40f, 40f);
		    m_btnLeftButton.SetScale(310f / m_btnLeftButton.contentSize.x, 130f / m_btnLeftButton.contentSize.y);
		    AddChild(m_btnLeftButton);	
		}

		if(m_btnRightButton == null)
		{
		    m_btnRightButton = GLUIButton.Create();
		    m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_normal");
		    m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_press");
		    m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_disable");
			m_btnRightButton.SetPosition(370f, 40f);
		    m_btnRightButton.SetScale(310f / m_btnRightButton.contentSize.x, 130f / m_btnRightButton.contentSize.y);
		    AddChild(m_btnRightButton);
		}

		if(m_btnCenterButton == null)
		{
		    m_btnCenterButton = GLUIButton.Create();
		    m_btnCenterButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_normal");
		    m_btnCenterButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_press");
		    m_btnCenterButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_disable");
			// Anchored at its bottom centre, so x 360 centres it on the panel; it starts hidden
			// because the dialog opens with two buttons.
			m_btnCenterButton.SetPosition(contentSize.x/2f, 40f);
			m_btnCenterButton.SetAnchor(0.5f, 0f);
		    m_btnCenterButton.visible = false;
		    // Sized from the right button, which uses the same frames, so all three buttons come
		    // out the same size.
		    m_btnCenterButton.SetScale(310f / m_btnRightButton.contentSize.x, 130f / m_btnRightButton.contentSize.y);
		    AddChild(m_btnCenterButton);
		}
		
		if(m_labelLeft == null)
		{
		    m_labelLeft = GLUILabel.Create();
		    m_labelLeft.SetAnchor(0.5f, 0.5f);
		    // 195 is the left button's centre (40 + 155) and 525 the right's (370 + 155); y 100 is
		    // near the middle of the buttons' 40 to 170 height.
		    m_labelLeft.SetPosition(195.0f, 100.0f);
		    m_labelLeft.font = DGUTIL.CommonFont("LithosPro_Black");
		    m_labelLeft.fontSize = 60;
		    m_labelLeft.text = "NO";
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
		    m_labelRight.SetPosition(525.0f, 100.0f);
		    m_labelRight.font = DGUTIL.CommonFont("LithosPro_Black");
		    m_labelRight.fontSize = 60;
		    m_labelRight.text = "YES";
		    m_labelRight.color = DGUTIL.ToColor("FFFFFF");
		    m_labelRight.isOutline = true;
		    m_labelRight.outlineColor = DGUTIL.ToColor("2B612F");
		    m_labelRight.outlineOffset = 2f;
		    AddChild(m_labelRight);
		}

		if(m_labelCenter == null)
		{
		    m_labelCenter = GLUILabel.Create();
		    m_labelCenter.SetAnchor(0.5f, 0.5f);
		    m_labelCenter.SetPosition(contentSize.x/2,100.0f);
		    m_labelCenter.font = DGUTIL.CommonFont("LithosPro_Black");
		    m_labelCenter.fontSize = 60;
		    m_labelCenter.text = "YES";
		    m_labelCenter.color = DGUTIL.ToColor("FFFFFF");
		    m_labelCenter.isOutline = true;
		    m_labelCenter.outlineColor = DGUTIL.ToColor("2B612F");
		    m_labelCenter.outlineOffset = 2f;
		    m_labelCenter.visible = false;
		    AddChild(m_labelCenter);
		}

		if(m_labelDescription == null)
		{
		    m_labelDescription = GLUILabel.Create();
		    m_labelDescription.SetAnchor(0.5f, 0.5f);
		    m_labelDescription.SetPosition(360.0f,265.0f);
		    m_labelDescription.font = DGUTIL.CommonFont("ROCCB");
		    m_labelDescription.color = DGUTIL.ToColor("552B05");
		    m_labelDescription.alignment = TextAlignment.Center;
			m_labelDescription.fontSize = 35;
		    m_labelDescription.text = "Common Confirm Description";
			AddChild(m_labelDescription);
		}
	}

	public void SetText(string strDescription, string strLeftButton = "" , string strRightButton = "")
	{
		m_labelDescription.text = strDescription;
		DGUTIL.StringSetSize(m_labelDescription, 620);
		
		// Null or empty button text keeps what the label already shows, so the description can be
		// changed alone.
		if ( (strLeftButton != null) && (strLeftButton != string.Empty) )
			m_labelLeft.text = strLeftButton;
		
		if ( (strRightButton != null) && (strRightButton != string.Empty) )
			m_labelRight.text = strRightButton;
	}

	public void SetOneButtonText(string strDescription, string strCenterButton = "")
	{
		m_labelDescription.text = strDescription;
		DGUTIL.StringSetSize(m_labelDescription, 620);

		// Only a non-empty centre text switches to the one-button layout; otherwise just the
		// description changes and the current layout stays.
		if( (strCenterButton != string.Empty) && (strCenterButton != null) )
		{
			m_labelCenter.text = strCenterButton;
			m_labelCenter.visible = true;
			m_labelLeft.visible = false;
			m_labelRight.visible = false;
		    m_btnCenterButton.visible = true;
		    m_btnLeftButton.visible = false;
		    m_btnRightButton.visible = false;
		}
	}
	
	//버튼에 이벤트 핸들러 초기화
	public void SetButtonEvent(int nButtonIndex, EventHandler xEvent)
	{
		// A null handler is replaced by OnVisiableFalse, so clicking that button hides the dialog.
		if(xEvent == null)
		{
			xEvent = this.OnVisiableFalse;
		}

		// Index 1 is left, 2 right and 3 centre; any other index does nothing. Handlers
		// accumulate, so adding the same one twice makes it run twice per click.
		if(nButtonIndex == 1)
		{
			m_btnLeftButton.Clicked += xEvent;
		}
		else if( nButtonIndex == 2 )
		{
			m_btnRightButton.Clicked += xEvent;
		}
		else if(nButtonIndex == 3)
		{
		    m_btnCenterButton.Clicked += xEvent;
		}		
	}

	/// <summary>
	/// Null removes the hide handler.
	/// </summary>
	public void RemoveButtonEvent(int nButtonIndex, EventHandler xEvent)
	{
		if(xEvent == null)
		{
			// The method group makes a new delegate on each call, but delegates compare equal by
			// target and method, so this still removes one subscription that SetButtonEvent added.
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
		else if(nButtonIndex == 3)
		{
		    m_btnCenterButton.Clicked -= xEvent;
		}
	}

	public void ViewOneButton()
	{
		// Same visibility switch as SetOneButtonText, but every text is left unchanged.
		m_labelCenter.visible = true;
		m_labelLeft.visible = false;
		m_labelRight.visible = false;
	    m_btnCenterButton.visible = true;
	    m_btnLeftButton.visible = false;
	    m_btnRightButton.visible = false;
	}
	
	public void ViewTwoButton()
	{
		// Reverses ViewOneButton.
		m_labelCenter.visible = false;
		m_labelLeft.visible = true;
		m_labelRight.visible = true;
	    m_btnCenterButton.visible = false;
	    m_btnLeftButton.visible = true;
	    m_btnRightButton.visible = true;
	}
	
	//레이어 비지블 False
	private void OnVisiableFalse(object sender, EventArgs e)
	{
		// Hides the whole layer, not only the clicked button.
		this.visible = false;
	}

	//-------------------------------------------------
	// 제작
	public static UILayerCommonConfirm Create()
	{
		return GLUtil.CreateComponent<UILayerCommonConfirm>();
	}
}
