/*
 * Settings popup with on/off toggles for music and for sound effects, an exit button that quits
 * the application, and a close button. OnAwake builds a 1440 by 780 content area with backdrop,
 * board, row labels and four toggle buttons, all created with touch disabled. It then calls
 * InitButton to match them to ConfigManager's bSoundFlag, where index 0 holds the music setting
 * and index 1 the sound setting. In each toggle pair, the button for the state in force is
 * disabled and drawn with the green frame. Only the other button can be pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UISetup : GLUIPopup
{
	/// <summary>
	/// Width is scaled by 0.75 in OnAwake; the height is set there directly to 780.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// Toggle buttons: userTag 1 marks an On button and 2 an Off button, and both click handlers
	/// branch on that tag.
	/// </summary>
	private GLUIButton		m_btnMusicOn;
	private GLUIButton		m_btnMusicOff;
	private GLUIButton		m_btnSoundOn;
	private GLUIButton		m_btnSoundOff;

	/// <summary>
	/// Captions over the toggles; their colours swap between the two values used in InitButton to
	/// show which state is current.
	/// </summary>
	private GLUILabel		m_labelMusicOn;
	private GLUILabel		m_labelMusicOff;
	private GLUILabel		m_labelSoundOn;
	private GLUILabel		m_labelSoundOff;

	/// <summary>
	/// Caption drawn over the exit button.
	/// </summary>
	private GLUILabel		m_labelExit;


	protected override void OnAwake()
	{
		base.OnAwake();

		// 0.75 × 1920 = 1440, so the content is 1440 by 780 and contentSize / 2 below is (720,
		// 390), the centre used for backdrop and board.
		SetContentSize(kContentWidth * 0.75f, 780f);
		
		GLUISprite sprite = GLUISprite.Create();
		
		sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), SCDGCommon.BG_pause);
		sprite.SetAnchor(0.5f, 0.5f);
		sprite.SetPosition(contentSize.x / 2, contentSize.y / 2);
		sprite.SetScale(1920f, 1080f);
		AddChild(sprite);

		sprite = GLUISprite.Create();
		sprite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), SCBaner.board_common_paper_s);
		sprite.SetAnchor(0.5f, 0.5f);
		sprite.SetPosition(contentSize.x / 2, contentSize.y / 2);
		// Stretches the board to 720 by 390 units whatever its frame size.
		sprite.SetScale(720f/sprite.contentSize.x, 390f/sprite.contentSize.y);
		AddChild(sprite);

		GLUIButton button = GLUIButton.Create();
		// The close button sets only a normal frame and no scale, so it keeps its frame's own
		// size.
		button.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_close);
		button.SetPosition(1040, 530);
		button.Clicked += OnCloseButton_Clicked;
		AddChild(button);

		GLUILabel label = GLUILabel.Create();

		// The sound row label sits at y 470 and the music row label at y 375, lining up with their
		// toggles at y 435 and 340.
		label.SetPosition(490, 470);
		label.SetAnchor(0.5f, 0.5f);
		label.font = DGUTIL.CommonFont("ROCCB");
		label.fontSize = 35;
		label.color = DGUTIL.ToColor("552b05");
		label.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_sound");
		AddChild(label);

		label = GLUILabel.Create();
		label.SetPosition(490, 375);
		label.SetAnchor(0.5f, 0.5f);
		label.font = DGUTIL.CommonFont("ROCCB");
		label.fontSize = 35;
		label.color = DGUTIL.ToColor("552b05");
		label.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_music");
		AddChild(label);

		if (m_btnMusicOn == null) {
			m_btnMusicOn = GLUIButton.Create();
			m_btnMusicOn.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_normal);
			m_btnMusicOn.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_press);
			// The disabled frame is the green normal frame, so whichever button is disabled is the
			// one showing the active setting.
			m_btnMusicOn.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_normal);
			m_btnMusicOn.SetPosition(605, 340);
			// Scales the button to 190 by 80 units from its frame size.
			m_btnMusicOn.SetScale(190f / m_btnMusicOn.contentSize.x, 80f / m_btnMusicOn.contentSize.y);
			// Starts untouchable; InitButton decides which button of each pair accepts touches.
			m_btnMusicOn.touchEnabled = false;
			m_btnMusicOn.userTag = 1;
			m_btnMusicOn.Clicked += this.OnMusicButtonClicked;
			AddChild(m_btnMusicOn);
		}
		if (m_labelMusicOn == null) {
			m_labelMusicOn = GLUILabel.Create();
			m_labelMusicOn.SetAnchor(0.5f, 0.5f);
			m_labelMusicOn.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelMusicOn.fontSize = 35;
			m_labelMusicOn.isOutline = true;
			m_labelMusicOn.color = DGUTIL.ToColor("626262");
			m_labelMusicOn.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelMusicOn.SetPosition(700, 380);
			m_labelMusicOn.outlineOffset = 2;
			m_labelMusicOn.text = "ON";
			AddChild(m_labelMusicOn);
		}

		if (m_btnMusicOff == null) {
			m_btnMusicOff = GLUIButton.Create();
			m_btnMusicOff.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_normal);
			m_btnMusicOff.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_press);
			m_btnMusicOff.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_normal);
			m_btnMusicOff.SetScale(190f / m_btnMusicOn.contentSize.x, 80f / m_btnMusicOn.contentSize.y);
			m_btnMusicOff.touchEnabled = false;
			// Tag 2 sends OnMusicButtonClicked into its off branch.
			m_btnMusicOff.userTag = 2;
			m_btnMusicOff.SetPosition(800, 340);
			m_btnMusicOff.Clicked += this.OnMusicButtonClicked;
			AddChild(m_btnMusicOff);
		}
		if (m_labelMusicOff == null) {
			m_labelMusicOff = GLUILabel.Create();
			m_labelMusicOff.SetAnchor(0.5f, 0.5f);
			m_labelMusicOff.SetPosition(895, 380);
			m_labelMusicOff.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelMusicOff.fontSize = 35;
			m_labelMusicOff.isOutline = true;
			m_labelMusicOff.color = DGUTIL.ToColor("626262");
			m_labelMusicOff.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelMusicOff.outlineOffset = 2;
			m_labelMusicOff.text = "OFF";
			AddChild(m_labelMusicOff);
		}

		// The sound toggles reuse the music layout: same x positions 605 and 800, raised to y 435.
		if (m_btnSoundOff == null) {
			m_btnSoundOff = GLUIButton.Create();
			m_btnSoundOff.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_normal);
			m_btnSoundOff.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_press);
			m_btnSoundOff.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_normal);
			m_btnSoundOff.SetPosition(800, 435);
			m_btnSoundOff.SetScale(190f / m_btnMusicOn.contentSize.x, 80f / m_btnMusicOn.contentSize.y);
			m_btnSoundOff.touchEnabled = false;
			m_btnSoundOff.userTag = 2;
			m_btnSoundOff.Clicked += this.OnSoundButtonClicked;
			AddChild(m_btnSoundOff);
		}
		if (m_labelSoundOff == null) {
			m_labelSoundOff = GLUILabel.Create();
			m_labelSoundOff.SetAnchor(0.5f, 0.5f);
			m_labelSoundOff.SetPosition(895, 475);
			m_labelSoundOff.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelSoundOff.fontSize = 35;
			m_labelSoundOff.isOutline = true;
			m_labelSoundOff.color = DGUTIL.ToColor("626262");
			m_labelSoundOff.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelSoundOff.outlineOffset = 2;
			m_labelSoundOff.text = "OFF";
			AddChild(m_labelSoundOff);
		}

		if (m_btnSoundOn == null) {
			m_btnSoundOn = GLUIButton.Create();
			m_btnSoundOn.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_normal);
			m_btnSoundOn.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_gray_press);
			m_btnSoundOn.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.button_common_green_normal);
			m_btnSoundOn.SetPosition(605, 435);
			m_btnSoundOn.SetScale(190f / m_btnMusicOn.contentSize.x, 80f / m_btnMusicOn.contentSize.y);
			m_btnSoundOn.touchEnabled = false;
			// Tag 1 sends OnSoundButtonClicked into its on branch.
			m_btnSoundOn.userTag = 1;
			m_btnSoundOn.Clicked += this.OnSoundButtonClicked;
			AddChild(m_btnSoundOn);
		}
		if (m_labelSoundOn == null) {
			m_labelSoundOn = GLUILabel.Create();
			m_labelSoundOn.SetAnchor(0.5f, 0.5f);
			m_labelSoundOn.SetPosition(700, 475);
			m_labelSoundOn.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelSoundOn.fontSize = 35;
			m_labelSoundOn.isOutline = true;
			m_labelSoundOn.color = DGUTIL.ToColor("626262");
			m_labelSoundOn.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelSoundOn.outlineOffset = 2;
			m_labelSoundOn.text = "ON";
			AddChild(m_labelSoundOn);
		}


		button = GLUIButton.Create();
		button.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), SCBaner.button_seting_logout_normal);
		button.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCBaner"), SCBaner.button_seting_logout_press);
		button.SetPosition(485, 222);
		button.Clicked += OnExitClicked;
		// Scaled to 470 by 90 units, so it spans x 485 to 955; the EXIT caption at 725 sits near
		// that span's middle.
		button.SetScale(470f / button.contentSize.x, 90f / button.contentSize.y);
		AddChild(button);


		if (m_labelExit == null) {
			m_labelExit = GLUILabel.Create();
			m_labelExit.SetAnchor(0.5f, 0.5f);
			m_labelExit.SetPosition(725, 260);
			m_labelExit.font = DGUTIL.CommonFont("LithosPro_Black");
			m_labelExit.fontSize = 35;
			m_labelExit.isOutline = true;
			m_labelExit.color = DGUTIL.ToColor("ffffff");
			m_labelExit.outlineColor = DGUTIL.ToColor("2B612F");
			m_labelExit.outlineOffset = 2;
			m_labelExit.text = "EXIT";
			AddChild(m_labelExit);
		}


		// Runs last because it touches all four toggle buttons and their labels, which are null
		// until created above.
		this.InitButton();
	}

	/// <summary>
	/// Syncs the toggles with ConfigManager. A false flag makes the On button touchable and the OFF
	/// label white; a true flag does the reverse. With bSoundFlag[0] true, Music On is disabled in
	/// its green frame with a white ON label, and Music Off is touchable. Public, so it can be run
	/// again to resync after the flags change.
	/// </summary>
	public void InitButton()
	{
		if (!Singleton<ConfigManager>.Instance.bSoundFlag[0]) {
			m_btnMusicOn.touchEnabled = true;
			m_btnMusicOff.touchEnabled = false;

			m_labelMusicOff.color = DGUTIL.ToColor("ffffff");
			m_labelMusicOn.color = DGUTIL.ToColor("323232");
		} else {
			m_btnMusicOff.touchEnabled = true;
			m_btnMusicOn.touchEnabled = false;
			m_labelMusicOn.color = DGUTIL.ToColor("ffffff");
			m_labelMusicOff.color = DGUTIL.ToColor("323232");
		}

		if (!Singleton<ConfigManager>.Instance.bSoundFlag[1]) {
			m_btnSoundOn.touchEnabled = true;
			m_btnSoundOff.touchEnabled = false;
			m_labelSoundOff.color = DGUTIL.ToColor("ffffff");
			m_labelSoundOn.color = DGUTIL.ToColor("323232");
		} else {
			m_btnSoundOn.touchEnabled = false;
			m_btnSoundOff.touchEnabled = true;
			m_labelSoundOn.color = DGUTIL.ToColor("ffffff");
			m_labelSoundOff.color = DGUTIL.ToColor("323232");
		}
	}

	#region UIEvent
	/// <summary>
	/// Plays the click sound first, then applies the pressed button's state: tag 1 turns music on,
	/// any other tag turns it off. Senders that are not a GLUIButton are ignored.
	/// </summary>
	public void OnMusicButtonClicked(object sender, System.EventArgs e)
	{
		AudioManager.instance.PlaySfx("snd_btn_1");
		if (sender is GLUIButton) {
			int nTag = (sender as GLUIButton).userTag;

			if (nTag == 1) {
				m_btnMusicOff.touchEnabled = true;
				m_btnMusicOn.touchEnabled = false;

				m_labelMusicOn.color = DGUTIL.ToColor("ffffff");
				m_labelMusicOff.color = DGUTIL.ToColor("323232");

				Singleton<ConfigManager>.Instance.bSoundFlag[0] = true;
				// Turning music on always starts the bgm_lobby_1 track, whatever screen is
				// showing.
				AudioManager.instance.PlayBgm("bgm_lobby_1");
			} else {
				m_btnMusicOn.touchEnabled = true;
				m_btnMusicOff.touchEnabled = false;

				m_labelMusicOff.color = DGUTIL.ToColor("ffffff");
				m_labelMusicOn.color = DGUTIL.ToColor("323232");

				Singleton<ConfigManager>.Instance.bSoundFlag[0] = false;
				AudioManager.instance.StopBgm();
			}
		}
	}

	/// <summary>
	/// Same toggle logic as music, for flag index 1, but it starts or stops no audio; the click
	/// sound plays only after the flag is written.
	/// </summary>
	public void OnSoundButtonClicked(object sender, System.EventArgs e)
	{
		if (sender is GLUIButton) {
			int nTag = (sender as GLUIButton).userTag;
			if (nTag == 1) {
				m_btnSoundOn.touchEnabled = false;
				m_btnSoundOff.touchEnabled = true;

				m_labelSoundOn.color = DGUTIL.ToColor("ffffff");
				m_labelSoundOff.color = DGUTIL.ToColor("323232");

				Singleton<ConfigManager>.Instance.bSoundFlag[1] = true;
			} else {
				m_btnSoundOn.touchEnabled = true;
				m_btnSoundOff.touchEnabled = false;

				m_labelSoundOff.color = DGUTIL.ToColor("ffffff");
				m_labelSoundOn.color = DGUTIL.ToColor("323232");

				Singleton<ConfigManager>.Instance.bSoundFlag[1] = false;
			}
			AudioManager.instance.PlaySfx("snd_btn_1");
		}
	}


	/// <summary>
	/// Application.Quit ends the player; in the Unity editor the call does nothing.
	/// </summary>
	private void OnExitClicked(object sender, System.EventArgs e)
	{
		Application.Quit();
	}


	/// <summary>
	/// Closes with the same argument, 10, that the result popup's buttons pass.
	/// </summary>
	private void OnCloseButton_Clicked(object sender, System.EventArgs e)
	{
		Close(10);
	}
	#endregion

	/// <summary>
	/// Factory going through GLUtil.CreateComponent, as UIResult does.
	/// </summary>
	public static UISetup Create()
	{
		return GLUtil.CreateComponent<UISetup>();
	}
}
