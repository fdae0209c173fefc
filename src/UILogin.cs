using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The first screen, on the logo's backdrop. It asks the server for the game's current version (a
/// newer one than this build stops here with the update message), signs in through
/// GooglePlayManager, logs in to the server with the player's id, name and picture, keeps the user
/// data and the server time, then opens the loading screen. A failed sign-in or login says so and
/// shows the sign-in button, which starts over.
/// </summary>
public class UILogin : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// VERSION sends the version check in the next frame; the *_SEND and SIGNIN states wait for an
	/// answer; UPDATE and FAILED wait for the player; END has opened the loading screen.
	/// </summary>
	public const int LOGINSTATE_FAILED = -1;
	public const int LOGINSTATE_VERSION = 0;
	public const int LOGINSTATE_VERSION_SEND = 1;
	public const int LOGINSTATE_SIGNIN = 2;
	public const int LOGINSTATE_LOGIN_SEND = 3;
	public const int LOGINSTATE_UPDATE = 4;
	public const int LOGINSTATE_END = 100;

	private GLUILabel m_labelMessage;
	private GLUIButton m_btnSignIn;
	private int m_nLoginState;

	public int nLoginState
	{
		get { return m_nLoginState; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

		AddChild(UILogo.Create());

		GLUISprite sprTextBox = GLUISprite.Create();
		sprTextBox.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCDGCommon"), SCDGCommon.sprite_login_text_box);
		sprTextBox.SetAnchor(0.5f, 0.5f);
		sprTextBox.SetPosition(960, 540);
		AddChild(sprTextBox);

		m_labelMessage = GLUILabel.Create();
		m_labelMessage.SetAnchor(0.5f, 0.5f);
		m_labelMessage.SetPosition(960, 540);
		m_labelMessage.font = DGUTIL.CommonFont("ROCCB");
		m_labelMessage.fontSize = 32;
		m_labelMessage.color = DGUTIL.ToColor("552b05");
		AddChild(m_labelMessage);

		m_btnSignIn = GLUIButton.Create();
		m_btnSignIn.SetRegularSpriteFrame(GLUIButton.kState_Normal, TK2DSCManager.Instance.GetData("SCDGCommon"), SCDGCommon.Red_signin_Long_hover_44dp);
		m_btnSignIn.SetRegularSpriteFrame(GLUIButton.kState_Pressed, TK2DSCManager.Instance.GetData("SCDGCommon"), SCDGCommon.Red_signin_Long_press_44dp);
		m_btnSignIn.SetAnchor(0.5f, 0.5f);
		m_btnSignIn.SetPosition(960, 360);
		m_btnSignIn.Clicked += OnSignInButton_Clicked;
		m_btnSignIn.visible = false;
		AddChild(m_btnSignIn);

		SetLoginState(LOGINSTATE_VERSION);
	}

	void Update()
	{
		if (m_nLoginState == LOGINSTATE_VERSION)
		{
			FTAuthVersionCodeCommand xCommand = new FTAuthVersionCodeCommand();
			xCommand.Completed += OnVersionCodeCommand_Completed;
			xCommand.Send();
			SetLoginState(LOGINSTATE_VERSION_SEND);
		}
	}

	void SetLoginState(int nLoginState, string strTextID = "ui_login_connecting")
	{
		m_nLoginState = nLoginState;
		m_labelMessage.text = Singleton<SpecManager>.Instance.GetText_Value(strTextID);
		m_btnSignIn.visible = (nLoginState == LOGINSTATE_FAILED);
	}

	void OnVersionCodeCommand_Completed(object sender, EventArgs e)
	{
		FTAuthVersionCodeCommand xCommand = (FTAuthVersionCodeCommand)sender;
		FTAuthVersionCodeResponse xResponse = xCommand.response as FTAuthVersionCodeResponse;
		if (!xCommand.allOK || xResponse.strSuccess != "true")
		{
			SetLoginState(LOGINSTATE_FAILED, "ui_login_failed");
			return;
		}

		if (double.Parse(xResponse.strVersion, CultureInfo.InvariantCulture) > double.Parse(Application.version, CultureInfo.InvariantCulture))
		{
			SetLoginState(LOGINSTATE_UPDATE, "ui_login_update");
			return;
		}

		SetLoginState(LOGINSTATE_SIGNIN);
		if (Singleton<GooglePlayManager>.Instance.bLogin)
		{
			LoginResultCallback(true);
		}
		else
		{
			Singleton<GooglePlayManager>.Instance.GPGSLogin(this);
		}
	}

	/// <summary>
	/// The sign-in's answer: logs in to the server with the signed-in player.
	/// </summary>
	public void LoginResultCallback(bool bLogin)
	{
		if (!bLogin)
		{
			SetLoginState(LOGINSTATE_FAILED, "ui_login_signin_failed");
			return;
		}

		GooglePlayManager xGooglePlay = Singleton<GooglePlayManager>.Instance;
		FTAuthLoginCommand xCommand = new FTAuthLoginCommand();
		xCommand.strGoogleID = xGooglePlay.GetUserID();
		xCommand.strGoogleNickname = xGooglePlay.GetUserName();
		xCommand.strGoogleImageURL = xGooglePlay.GetUserImageURL();
		xCommand.Completed += OnLoginCommand_Completed;
		xCommand.Send();
		SetLoginState(LOGINSTATE_LOGIN_SEND);
	}

	void OnLoginCommand_Completed(object sender, EventArgs e)
	{
		FTAuthLoginCommand xCommand = (FTAuthLoginCommand)sender;
		FTAuthLoginResponse xResponse = xCommand.response as FTAuthLoginResponse;
		if (!xCommand.allOK || xResponse.strSuccess != "true")
		{
			SetLoginState(LOGINSTATE_FAILED, "ui_login_failed");
			return;
		}

		MainApp.instance.GamePlayer.tUserData = xResponse.tUserData;
		MainApp.instance.GamePlayer.SetServerTime(xResponse.nServerTime);
		// The options that the settings screen saved on the server.
		Singleton<ConfigManager>.Instance.bSoundFlag[0] = (xResponse.tUserData.nBgmOption != 0);
		Singleton<ConfigManager>.Instance.bSoundFlag[1] = (xResponse.tUserData.nSoundOption != 0);

		SetLoginState(LOGINSTATE_END);
		UIDataLoading.Create().Open();
	}

	void OnSignInButton_Clicked(object sender, EventArgs e)
	{
		AudioManager.instance.PlaySfx("snd_btn_1");
		SetLoginState(LOGINSTATE_VERSION);
	}

	public static UILogin Create()
	{
		return GLUtil.CreateComponent<UILogin>();
	}
}
