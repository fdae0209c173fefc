/*
 * Shows the end-of-game result popup: score, best and rank values, buttons to the main screen or a
 * new game, and a hidden review prompt. OnAwake builds the whole layout in a 1920 by 1080 content
 * area. InitResult then fills in the values from the player's user data and may reveal the prompt.
 * While the prompt is up, both main buttons ignore touches until OnReviewClose restores them.
 * OnReviewClicked instead swaps the prompt to a one-button notice and sends an FTReviewCommand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class UIResult : GLUIPopup
{
	/// <summary>
	/// Size of the popup's own content area; child positions below are given in this space, so x
	/// 960 is its horizontal middle.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// Value columns under the SCORE, BEST and RANK headers, written by InitResult.
	/// </summary>
	private GLUILabel		m_labelScore;
	private GLUILabel		m_labelBest;
	private GLUILabel		m_labelRank;

	/// <summary>
	/// Kept in fields so InitResult and OnReviewClose can switch touchEnabled while the review
	/// prompt is shown.
	/// </summary>
	private GLUIButton		m_btnLeftButton;
	private GLUIButton		m_btnRightButton;

	private GLUILabel		m_labelLeft;
	private GLUILabel		m_labelRight;

	/// <summary>
	/// Confirmation layer used as the review prompt; it stays hidden until InitResult decides to
	/// show it.
	/// </summary>
	private UILayerCommonConfirm m_layerReview;


	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);
		// A centre anchor plus a position of half the virtual screen size puts the popup's middle
		// at the screen's middle.
		SetAnchor(0.5f, 0.5f);

		position = GLScreen.virtualSize * 0.5f;

		GLUISprite sprite = GLUISprite.Create();
		
		// The backdrop is scaled by the absolute factors 1920 and 1080, not by dividing by its
		// frame size like the sprites after it.
		sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), SCDGCommon.BG_pause);
		sprite.SetAnchor(0.5f, 0.5f);
		sprite.SetPosition(contentSize.x / 2, contentSize.y / 2);
		sprite.SetScale(1920, 1080);
		AddChild(sprite);

		sprite = GLUISprite.Create();
		
		sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), SCBaner.borad_result_mainpan);
		sprite.SetPosition(0, 300);
		// Dividing each target size by the frame's own size yields a 1920 by 784 unit sprite from
		// any frame; a 960-wide frame gets an x scale of 2.
		sprite.SetScale(1920f / sprite.contentSize.x, 784f / sprite.contentSize.y);
		AddChild(sprite);

		sprite = GLUISprite.Create();	
		sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), SCBaner.sprit_result_title);
		sprite.SetAnchor(0.5f, 0.5f);
		sprite.SetPosition(960, 860);
		sprite.SetScale(544f / sprite.contentSize.x, 162f / sprite.contentSize.y);
		AddChild(sprite);

		// The three header labels sit at x 520, 960 and 1400, the same columns as the value labels
		// at y 610 below them.
		GLUILabel label = GLUILabel.Create();
		label.SetAnchor(0.5f, 0.5f);
		label.SetPosition(520, 690);
		label.font = DGUTIL.CommonFont("LithosPro_Black");
		label.fontSize = 30;
		label.text = "SCORE";
		label.color = DGUTIL.ToColor("E3081D");
		AddChild(label);

		label = GLUILabel.Create();
		label.SetAnchor(0.5f, 0.5f);
		label.SetPosition(960, 690);
		label.font = DGUTIL.CommonFont("LithosPro_Black");
		label.fontSize = 30;
		label.text = "BEST";
		label.color = DGUTIL.ToColor("E3081D");
		AddChild(label);

		label = GLUILabel.Create();
		label.SetAnchor(0.5f, 0.5f);
		label.SetPosition(1400, 690);
		label.font = DGUTIL.CommonFont("LithosPro_Black");
		label.fontSize = 30;
		label.text = "RANK";
		label.color = DGUTIL.ToColor("E3081D");
		AddChild(label);

		// InitResult replaces this text: the score always, best and rank only when user data
		// exists.
		m_labelScore = GLUILabel.Create();
		m_labelScore.SetAnchor(0.5f, 0.5f);
		m_labelScore.SetPosition(520, 610);
		m_labelScore.font = DGUTIL.CommonFont("ROCCB");
		m_labelScore.fontSize = 100;
		m_labelScore.text = "99999999";
		m_labelScore.color = DGUTIL.ToColor("FFFFFF");
		AddChild(m_labelScore);

		m_labelBest = GLUILabel.Create();
		m_labelBest.SetAnchor(0.5f, 0.5f);
		m_labelBest.SetPosition(960, 610);
		m_labelBest.font = DGUTIL.CommonFont("ROCCB");
		m_labelBest.fontSize = 100;
		m_labelBest.text = "88888888";
		m_labelBest.color = DGUTIL.ToColor("FFFFFF");
		AddChild(m_labelBest);

		m_labelRank = GLUILabel.Create();
		m_labelRank.SetAnchor(0.5f, 0.5f);
		m_labelRank.SetPosition(1400, 610);
		m_labelRank.font = DGUTIL.CommonFont("ROCCB");
		m_labelRank.fontSize = 100;
		m_labelRank.text = "77777777";
		m_labelRank.color = DGUTIL.ToColor("FFFFFF");
		AddChild(m_labelRank);

		// Each interactive control is created only while its field is still null.
		if (m_btnLeftButton == null) {
			m_btnLeftButton = GLUIButton.Create();
			m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_normal);
			m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_press);
			m_btnLeftButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_disable);
			m_btnLeftButton.SetPosition(636, 340);
			// Scales the button to 310 by 130 units from whatever size its normal frame has.
			m_btnLeftButton.SetScale(310f / m_btnLeftButton.contentSize.x, 130f / m_btnLeftButton.contentSize.y);
			m_btnLeftButton.Clicked += OnLeftButton_Clicked;
			AddChild(m_btnLeftButton);
		}

		if (m_btnRightButton == null) {
			m_btnRightButton = GLUIButton.Create();
			m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_normal);
			m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_press);
			m_btnRightButton.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_disable);
			// 974 is 1284 minus the 310-unit width. The labels at x 791 and 1129 are the midpoints
			// of 636 to 946 and 974 to 1284, symmetric about 960.
			m_btnRightButton.SetPosition(1284-310, 340);
			m_btnRightButton.SetScale(310f / m_btnRightButton.contentSize.x, 130f / m_btnRightButton.contentSize.y);
			m_btnRightButton.Clicked += OnRightButton_Clicked;
			AddChild(m_btnRightButton);
		}

		if (m_labelLeft == null) {
			m_labelLeft = GLUILabel.Create();
			m_labelLeft.SetAnchor(0.5f, 0.5f);
			m_labelLeft.SetPosition(791, 395);
			m_labelLeft.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelLeft.fontSize = 60;
			// Button captions come from SpecManager text keys, not fixed strings.
			m_labelLeft.text = Singleton<SpecManager>.Instance.GetText_Value("ui_result_home");
			m_labelLeft.color = DGUTIL.ToColor("FFFFFF");
			m_labelLeft.isOutline = true;
			m_labelLeft.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelLeft.outlineOffset = 2;
			AddChild(m_labelLeft);
		}
		if (m_labelRight == null) {
			m_labelRight = GLUILabel.Create();
			m_labelRight.SetAnchor(0.5f, 0.5f);
			m_labelRight.SetPosition(1129, 395);
			m_labelRight.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelRight.fontSize = 60;
			m_labelRight.text = Singleton<SpecManager>.Instance.GetText_Value("ui_result_resstart");
			m_labelRight.color = DGUTIL.ToColor("FFFFFF");
			m_labelRight.isOutline = true;
			m_labelRight.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelRight.outlineOffset = 2;
			AddChild(m_labelRight);
		}

		// Created hidden and centred on the content area; added last among the controls shown
		// here.
		if (m_layerReview == null) {
			m_layerReview = UILayerCommonConfirm.Create();
			m_layerReview.visible = false;
			m_layerReview.SetAnchor(0.5f, 0.5f);
			m_layerReview.SetPosition(contentSize.x / 2, contentSize.y / 2);
			m_layerReview.SetText(Singleton<SpecManager>.Instance.GetText_Value("ui_review_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_review_no"), Singleton<SpecManager>.Instance.GetText_Value("ui_review_yes"));
			// Slots 1 and 3 both close the prompt and slot 2 opens the review; the numbers are the
			// layer's own button indices.
			m_layerReview.SetButtonEvent(1, this.OnReviewClose);
			m_layerReview.SetButtonEvent(2, this.OnReviewClicked);
			m_layerReview.SetButtonEvent(3, this.OnReviewClose);
			AddChild(m_layerReview);
		}
	}

	/// <summary>
	/// Call after OnAwake has run, since it writes to labels and buttons created there. If
	/// tUserData is null, only the score is updated.
	/// </summary>
	public void InitResult(int nCurrent)
	{
		m_labelScore.text = nCurrent.ToString();
		if (MainApp.instance.GamePlayer.tUserData != null) {
			m_labelBest.text = MainApp.instance.GamePlayer.tUserData.nUserBestScore.ToString();
			m_labelRank.text = MainApp.instance.GamePlayer.tUserData.nUserRanking.ToString();
			// The prompt appears only on a positive multiple of five plays while the review flag
			// is 0: a count of 10 shows it, 0 or 7 does not.
			if (MainApp.instance.GamePlayer.tUserData.nPlayCount % 5 == 0 && MainApp.instance.GamePlayer.tUserData.nPlayCount > 0) {
				if (MainApp.instance.GamePlayer.tUserData.nAPPReviewFlag == 0) {
					m_layerReview.visible = true;
					// With both buttons off, the prompt is the only thing that accepts touches
					// until OnReviewClose turns them back on.
					m_btnLeftButton.touchEnabled = false;
					m_btnRightButton.touchEnabled = false;
				}
			}
		}
	}

	#region UIEvent
	/// <summary>
	/// Opens the app's store page, then replaces the two-button prompt with a one-button notice. It
	/// then sends an FTReviewCommand whose reply arrives in OnReviewCompleted. The main buttons
	/// stay disabled here.
	/// </summary>
	private void OnReviewClicked(object sender, System.EventArgs e)
	{
		AudioManager.instance.PlaySfx("snd_btn_1");

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.LanviTec.DGFighter");

		m_layerReview.SetOneButtonText(Singleton<SpecManager>.Instance.GetText_Value("ui_review_notice_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_review_notice_yes"));
		m_layerReview.ViewOneButton();

		FTReviewCommand tCommand = new FTReviewCommand();
		tCommand.Completed += OnReviewCompleted;
		tCommand.Send();
	}

	/// <summary>
	/// Casts the sender back to the command it subscribed on. strSuccess is compared with the
	/// string "true", and any other value is left without action.
	/// </summary>
	void OnReviewCompleted(object sender, System.EventArgs e)
	{
		FTReviewCommand tCommand = (FTReviewCommand)sender;
		FTReviewResponse response = tCommand.response as FTReviewResponse;
		if (response.strSuccess == "true") {
			DGDEFINE.LOG(" OPTION SAVE OK ");
		}
	}

	/// <summary>
	/// Hides the prompt and restores both main buttons; wired to slots 1 and 3 of the prompt.
	/// </summary>
	private void OnReviewClose(object sender, System.EventArgs e)
	{
		AudioManager.instance.PlaySfx("snd_btn_1");

		m_layerReview.visible = false;
		m_btnLeftButton.touchEnabled = true;
		m_btnRightButton.touchEnabled = true;
	}

	/// <summary>
	/// Asks the game player to open the main screen, plays the click sound, then closes the popup.
	/// </summary>
	private void OnLeftButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenMain();
		AudioManager.instance.PlaySfx("snd_btn_1");

		Close(10);
	}

	/// <summary>
	/// Same order as the left button, but opens a new game instead of the main screen.
	/// </summary>
	private void OnRightButton_Clicked(object sender, System.EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenGame();
		AudioManager.instance.PlaySfx("snd_btn_1");
		Close(10);
	}
	#endregion

	/// <summary>
	/// Factory that builds the popup through GLUtil.CreateComponent for this type.
	/// </summary>
	public static UIResult Create()
	{
		return GLUtil.CreateComponent<UIResult>();
	}
}
