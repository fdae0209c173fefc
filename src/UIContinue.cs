/*
 * Builds a centered 1920×1080 result popup that shows the score, the best score and the rank, with
 * HOME and RESTART buttons. OnAwake lays out every sprite, label and button as children of the
 * popup. InitResult then fills the three value labels from the given score and from the player's
 * user data. Each button handler asks the game player to open the next screen, plays a click sound
 * and closes the popup.
 */
using UnityEngine;
using DG;


using tk2dRuntime;

using System;

public class UIContinue : GLUIPopup
{
	/// <summary>
	/// This is the design-space size of the popup. OnAwake passes it to SetContentSize and also
	/// uses it as the scale of the full-screen background.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	
	/// <summary>
	/// These are the home and restart buttons. Their captions are the separate labels m_labelLeft
	/// and m_labelRight, which are drawn over the buttons rather than parented to them.
	/// </summary>
	private GLUIButton m_btnHome;
	private GLUIButton m_btnRestart;
	
	private GLUILabel m_labelScore;
	private GLUILabel m_labelBest;
	private GLUILabel m_labelRank;
	
	private GLUIButton m_btnLeftButton;
	private GLUIButton m_btnRightButton;
	
	private GLUILabel m_labelLeft;
	private GLUILabel m_labelRight;
	
	/// <summary>
	/// Called when initializing
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake ();
		
		// The content size must be set before the children are placed, because the background is
		// positioned from contentSize.
		SetContentSize (kContentWidth, kContentHeight);
		
		SetAnchor (0.5f, 0.5f);
		
		// Anchoring at the middle and placing at half the virtual screen size centers the popup on
		// screen.
		position = GLScreen.virtualSize * 0.5f;
		
		GLUISprite background = GLUISprite.Create ();
		background.SetSpriteFrame(TK2DSCManager.Instance.GetData ("SCDGCommon"), "BG_pause");
		background.SetAnchor (0.5f, 0.5f);
		background.SetPosition (contentSize.x / 2, contentSize.y / 2);
		// Unlike the panel below, the scale factors here are the full content dimensions, not a
		// target-over-frame ratio. The frame's own size is therefore multiplied by 1920 and 1080.
		background.SetScale (kContentWidth, kContentHeight);
		AddChild (background);
		
		GLUISprite panel = GLUISprite.Create ();
		panel.SetSpriteFrame(TK2DSCManager.Instance.GetData ("SCBaner"), "board_common_paper_m");
		panel.SetPosition (800.0f - 240.0f, 900.0f - 640.0f);
		// Dividing the target size by the frame's own size makes the panel 800×636 whatever the
		// source frame measures. For example, a 400×318 frame gets a scale of 2 on both axes.
		panel.SetScale (800.0f/panel.contentSize.x, 636.0f/panel.contentSize.y);
		AddChild (panel);
		
		GLUISprite sprContinueLight = GLUISprite.Create ();
		sprContinueLight.SetSpriteFrame(TK2DSCManager.Instance.GetData ("SCBaner"), "sprit_continue_light");
		sprContinueLight.SetAnchor(0.5f, 0.5f);
		sprContinueLight.SetPosition (800.0f - 30.0f, 900.0f- 340.0f);
		sprContinueLight.SetScale (770.0f/sprContinueLight.contentSize.x, 560.0f/sprContinueLight.contentSize.y);
		AddChild (sprContinueLight);
		
		// The three title labels share one row at y 690 and three columns at x 520, 960 and 1400.
		// The value labels below reuse those columns at y 610.
		GLUILabel labelScoreTitle = GLUILabel.Create ();
		labelScoreTitle.SetAnchor (0.5f, 0.5f);
		labelScoreTitle.SetPosition (520.0f, 900.0f-210.0f);
		labelScoreTitle.font = DGUTIL.CommonFont("LithosPro_Black");
		labelScoreTitle.fontSize = 30;
		labelScoreTitle.text = "SCORE";
		labelScoreTitle.color = DGUTIL.ToColor("E3081D");
		AddChild(labelScoreTitle);
		
		GLUILabel labelBestTitle = GLUILabel.Create ();
		labelBestTitle.SetAnchor (0.5f, 0.5f);
		labelBestTitle.SetPosition (960.0f, 900.0f-210.0f);
		labelBestTitle.font = DGUTIL.CommonFont("LithosPro_Black");
		labelBestTitle.fontSize = 30;
		labelBestTitle.text = "BEST";
		labelBestTitle.color = DGUTIL.ToColor("E3081D");
		AddChild(labelBestTitle);
		
		GLUILabel labelRankTitle = GLUILabel.Create ();
		labelRankTitle.SetAnchor (0.5f, 0.5f);
		labelRankTitle.SetPosition (1400.0f, 900.0f-210.0f);
		labelRankTitle.font = DGUTIL.CommonFont("LithosPro_Black");
		labelRankTitle.fontSize = 30;
		labelRankTitle.text = "RANK";
		labelRankTitle.color = DGUTIL.ToColor("E3081D");
		AddChild(labelRankTitle);
		
		
		// The value labels are kept in fields so that InitResult can rewrite their text after
		// creation.
		m_labelScore = GLUILabel.Create();
		m_labelScore.SetAnchor (0.5f, 0.5f);
		m_labelScore.SetPosition (520.0f, 900.0f-290.0f);
		m_labelScore.font = DGUTIL.CommonFont("ROCCB");
		m_labelScore.fontSize = 100;
		m_labelScore.text = "99999999";
		m_labelScore.color = DGUTIL.ToColor("FFFFFF");
		AddChild(m_labelScore);
		
		m_labelBest = GLUILabel.Create();
		m_labelBest.SetAnchor (0.5f, 0.5f);
		m_labelBest.SetPosition (960.0f, 900.0f-290.0f);
		m_labelBest.font = DGUTIL.CommonFont("ROCCB");
		m_labelBest.fontSize = 100;
		m_labelBest.text = "88888888";
		m_labelBest.color = DGUTIL.ToColor("FFFFFF");
		AddChild(m_labelBest);
		
		m_labelRank = GLUILabel.Create();
		m_labelRank.SetAnchor (0.5f, 0.5f);
		m_labelRank.SetPosition (1400.0f, 900.0f-290.0f);
		m_labelRank.font = DGUTIL.CommonFont("ROCCB");
		m_labelRank.fontSize = 100;
		m_labelRank.text = "77777777";
		m_labelRank.color = DGUTIL.ToColor("FFFFFF");
		AddChild(m_labelRank);
		
		// 버튼
		if(m_btnHome == null)
		{
			// The button is created only while the field is still null, so running OnAwake again
			// would not add a second button.
			m_btnHome = GLUIButton.Create();
			m_btnHome.SetRegularSpriteFrame (GLUIButton.kState_Normal, TK2DSCManager.Instance.GetData ("SCCommon"), "button_common_green_normal");
			m_btnHome.SetRegularSpriteFrame (GLUIButton.kState_Pressed, TK2DSCManager.Instance.GetData ("SCCommon"), "button_common_green_press");
			m_btnHome.SetRegularSpriteFrame (GLUIButton.kState_Disabled, TK2DSCManager.Instance.GetData ("SCCommon"), "button_common_green_disable");
			m_btnHome.SetPosition (800.0f - 186.0f, 1080.0f-760.0f);
			m_btnHome.SetScale (310.0f/m_btnHome.contentSize.x, 130.0f/m_btnHome.contentSize.y);
			// Clicking Home runs OnLeftButton_Clicked, which opens the main screen.
			m_btnHome.Clicked += OnLeftButton_Clicked;
			AddChild(m_btnHome);
		}
		
		if(m_btnRestart == null)
		{
			m_btnRestart = GLUIButton.Create();
			m_btnRestart.SetRegularSpriteFrame (GLUIButton.kState_Normal, TK2DSCManager.Instance.GetData ("SCCommon"), "button_common_green_normal");
			m_btnRestart.SetRegularSpriteFrame (GLUIButton.kState_Pressed, TK2DSCManager.Instance.GetData ("SCCommon"), "button_common_green_press");
			m_btnRestart.SetRegularSpriteFrame (GLUIButton.kState_Disabled, TK2DSCManager.Instance.GetData ("SCCommon"), "button_common_green_disable");
			m_btnRestart.SetPosition (800.0f + 174.0f, 1080.0f-740.0f);
			m_btnRestart.SetScale (310.0f/m_btnRestart.contentSize.x, 130.0f/m_btnRestart.contentSize.y);
			m_btnRestart.Clicked += OnRightButton_Clicked;
			AddChild(m_btnRestart);
		}
		
		if(m_labelLeft == null)
		{
			m_labelLeft = GLUILabel.Create();
			m_labelLeft.SetAnchor (0.5f, 0.5f);
			// The caption is centered on its own coordinates and is not tied to the button, so
			// moving a button means moving its label as well.
			m_labelLeft.SetPosition (791.0f, 1080.0f-685.0f);
			m_labelLeft.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelLeft.fontSize = 60;
			m_labelLeft.text = "HOME";
			m_labelLeft.color = DGUTIL.ToColor("FFFFFF");
			m_labelLeft.isOutline = true;
			m_labelLeft.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelLeft.outlineOffset = 2.0f;
			AddChild(m_labelLeft);
		}
		
		if(m_labelRight == null)
		{
			m_labelRight = GLUILabel.Create();
			m_labelRight.SetAnchor (0.5f, 0.5f);
			m_labelRight.SetPosition (1129.0f, 1080.0f-685.0f);
			m_labelRight.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelRight.fontSize = 60;
			m_labelRight.text = "RESTART";
			m_labelRight.color = DGUTIL.ToColor("FFFFFF");
			m_labelRight.isOutline = true;
			m_labelRight.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelRight.outlineOffset = 2.0f;
			AddChild(m_labelRight);
		}
	}
	
	/// <summary>
	/// Shows nCurrent as the score. Best score and rank come from the player's user data; when that
	/// data is null, those two labels keep the text set in OnAwake.
	/// </summary>
	public void InitResult(int nCurrent)
	{
		m_labelScore.text = nCurrent.ToString();

		if(MainApp.instance.GamePlayer.tUserData != null)
		{
			m_labelBest.text = MainApp.instance.GamePlayer.tUserData.nUserBestScore.ToString();
			m_labelRank.text = MainApp.instance.GamePlayer.tUserData.nUserRanking.ToString();
		}
	}
	
	void OnLeftButton_Clicked (object sender, EventArgs e)
	{
		// Opens the main screen first, then plays the click sound and closes this popup.
		MainApp.instance.GamePlayer.OpenMain();
		
		AudioManager.instance.PlaySfx("snd_btn_1");
		
		Close (10);
	}
	
	void OnRightButton_Clicked (object sender, EventArgs e)
	{
		// Follows the same sequence as the Home handler, but reopens the game instead of the main
		// screen.
		MainApp.instance.GamePlayer.OpenGame();

		AudioManager.instance.PlaySfx("snd_btn_1");
		
		Close (10);
	}
	
	/// <summary>
	/// To create a new UIContinue object.
	/// </summary>
	public static UIContinue Create()
	{
		return GLUtil.CreateComponent<UIContinue>();
	}
}
