/*
 * Builds the main lobby screen as a centered 1920 by 1080 popup. OnAwake lays out the background,
 * the title, the best-score and ranking bars, a start button, notice and setting buttons, and a
 * hidden exit-confirmation layer, then starts the lobby music. InitMain must run after OnAwake,
 * because it writes the player's best score and ranking into labels that OnAwake creates. Button
 * handlers play a click sound and then start the game, open the leaderboard or achievements, open
 * an external page, or open a settings popup whose closing sends an option-update command. Update
 * checks keys each frame to show the exit layer, whose two buttons hide it again or quit the
 * application.
 */
using System;
using UnityEngine;

public class UIMain : GLUIPopup
{

    //-------------------------------------------------------------
    // public constant
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
    /// <summary>
    /// Each widget field starts null and is filled once in OnAwake, where a null check guards its
    /// creation.
    /// </summary>
    private GLUISprite m_sprMainTitle = null;

    private GLUIButton m_btnBestScore = null;
    private GLUILabel m_labelBestScoreTitle = null;
    private GLUILabel m_labelBestScore = null;
    private GLUISprite m_sprBestScoreMark = null;
    private GLUISprite m_sprBestScoreShadow = null;

    private GLUIButton m_btnRanking = null;
    private GLUILabel m_labelRankingTitle = null;
    private GLUILabel m_labelRanking = null;
    private GLUISprite m_sprRankingMark = null;
    private GLUISprite m_sprRankingShadow = null;

    private GLUIButton m_btnStart = null;
    private GLUILabel m_labelStartTitle = null;
    private GLUISprite m_sprStartShadow = null;

    private GLUIButton m_btnNotice = null;
    private GLUIButton m_btnSetting = null;

    /// <summary>
    /// Confirmation popup shown by Update; its first button hides it and its second quits.
    /// </summary>
    private UILayerCommonConfirm m_xExitLayer = null;
    /// <summary>
    /// Vertical room kept clear at the top for the notice and setting buttons, set to 100 in
    /// OnAwake.
    /// </summary>
    private float m_fBannerSize;

    private int m_nTempFPS;
    private long m_n64OldTick;
    private int m_nFPSValue;



    //-------------------------------------------------------------
    // public method
    public UIMain()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // root setting
        this.SetContentSize(kContentWidth, kContentHeight);
        this.SetAnchor(0.5f, 0.5f);
        // Center anchor plus half the virtual size puts the popup in the middle of the screen, as
        // in UILogo.
        this.position = GLScreen.virtualSize * 0.5f;
        // Must be set before the notice and setting buttons are placed, since their Y is 920 minus
        // this value, which gives 820.
        m_fBannerSize = 100f;

        GLUISprite sprBackground = GLUISprite.Create();
        sprBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_type1_BG");
        AddChild(sprBackground);

        GLUISprite sprGround = GLUISprite.Create();
        sprGround.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_inplay_type1_ground");
        // The ground is added after the background so it draws over it.
        AddChild(sprGround);

        if (m_sprMainTitle == null)
        {
            m_sprMainTitle = GLUISprite.Create();
            m_sprMainTitle.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "sprit_main_title");
            m_sprMainTitle.SetPosition(395, 546);
            // Each scale factor is the target size divided by the frame's own size, so the title
            // fills 1230 by 428 whatever its source size; a frame 615 wide would get an X scale of
            // 2.
            m_sprMainTitle.SetScale(1230 / m_sprMainTitle.contentSize.x, 428 / m_sprMainTitle.contentSize.y);
            AddChild(m_sprMainTitle);
        }

        //베스트 스코어 


        float fRecordX = 260;
        // Anchor point for the best-score group. The labels and the mark are offset from it, so
        // moving the group only needs these two values.
        float fRecordY = 280;

        if (m_sprBestScoreShadow == null)
        {
            m_sprBestScoreShadow = GLUISprite.Create();
            m_sprBestScoreShadow.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprit_inplay_shadow");
            m_sprBestScoreShadow.SetPosition(250, 268);
            // Stretches the shared shadow frame to 380 by 26 and places it just below and left of
            // the bar at 260, 280. The ranking and start shadows reuse the same frame and size.
            m_sprBestScoreShadow.SetScale(380 / m_sprBestScoreShadow.contentSize.x, 26 / m_sprBestScoreShadow.contentSize.y);
            AddChild(m_sprBestScoreShadow);
        }

        if (m_btnBestScore == null)
        {
            m_btnBestScore = GLUIButton.Create();
            m_btnBestScore.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "butten_main_scorebar");
            m_btnBestScore.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "board_main_scorebar_press");
            m_btnBestScore.SetPosition(fRecordX, fRecordY);
            // A click on the best-score bar opens the achievements view, not a score list; see
            // OnBestScoreButton_Clicked.
            m_btnBestScore.Clicked += OnBestScoreButton_Clicked;
            AddChild(m_btnBestScore);
        }
        if (m_labelBestScoreTitle == null)
        {
            m_labelBestScoreTitle = GLUILabel.Create();
            m_labelBestScoreTitle.SetAnchor(0.5f, 0.5f);
            // Centered at 440, 430, which is 60 units above the score value.
            m_labelBestScoreTitle.SetPosition(fRecordX + 180, fRecordY + 150);
            m_labelBestScoreTitle.font = DGUTIL.CommonFont("LithosPro_Black");
            m_labelBestScoreTitle.fontSize = 25;
            m_labelBestScoreTitle.color = DGUTIL.ToColor("663A20");
            m_labelBestScoreTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_bestscore");
            AddChild(m_labelBestScoreTitle);
        }
        if (m_labelBestScore == null)
        {
            m_labelBestScore = GLUILabel.Create();
            m_labelBestScore.SetAnchor(0.5f, 0.5f);
            m_labelBestScore.SetPosition(fRecordX + 180, fRecordY + 90);
            m_labelBestScore.font = DGUTIL.CommonFont("ROCCB");
            m_labelBestScore.fontSize = 70;
            m_labelBestScore.color = DGUTIL.ToColor("FFFFFF");
            // Placeholder value shown until InitMain replaces it with the player's best score.
            m_labelBestScore.text = "999999999";
            m_labelBestScore.isOutline = true;
            m_labelBestScore.outlineOffset = 2;
            m_labelBestScore.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelBestScore);
        }
        if (m_sprBestScoreMark == null)
        {
            m_sprBestScoreMark = GLUISprite.Create();
            m_sprBestScoreMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "sprit_main_googleicon_score");
            // The icon sits to the right of the centered title and score, at 525, 400.
            m_sprBestScoreMark.SetPosition(fRecordX + 265, fRecordY + 120);
            AddChild(m_sprBestScoreMark);
        }


        //RANKING

        float fRankingX = 1300;
        // Same layout as the best-score group, shifted right to X 1300. Each child uses the same
        // offsets.
        float fRankingY = 280;

        if (m_sprRankingShadow == null)
        {
            m_sprRankingShadow = GLUISprite.Create();
            m_sprRankingShadow.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprit_inplay_shadow");
            m_sprRankingShadow.SetPosition(1290, 268);
            m_sprRankingShadow.SetScale(380 / m_sprRankingShadow.contentSize.x, 26 / m_sprRankingShadow.contentSize.y);
            AddChild(m_sprRankingShadow);
        }

        if (m_btnRanking == null)
        {
            m_btnRanking = GLUIButton.Create();
            m_btnRanking.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "butten_main_scorebar");
            m_btnRanking.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "board_main_scorebar_press");
            m_btnRanking.SetPosition(fRankingX, fRankingY);
            m_btnRanking.Clicked += OnRankingButton_Clicked;
            AddChild(m_btnRanking);
        }
        if (m_labelRankingTitle == null)
        {
            m_labelRankingTitle = GLUILabel.Create();
            m_labelRankingTitle.SetAnchor(0.5f, 0.5f);
            m_labelRankingTitle.SetPosition(fRankingX + 180, fRankingY + 150);
            m_labelRankingTitle.font = DGUTIL.CommonFont("LithosPro_Black");
            m_labelRankingTitle.fontSize = 25;
            m_labelRankingTitle.color = DGUTIL.ToColor("663A20");
            // The title text comes from the spec table by key, so it can be localized there.
            m_labelRankingTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_ranking");
            AddChild(m_labelRankingTitle);
        }
        if (m_labelRanking == null)
        {
            m_labelRanking = GLUILabel.Create();
            m_labelRanking.SetAnchor(0.5f, 0.5f);
            m_labelRanking.SetPosition(fRankingX + 180, fRankingY + 90);
            m_labelRanking.font = DGUTIL.CommonFont("ROCCB");
            m_labelRanking.fontSize = 70;
            m_labelRanking.color = DGUTIL.ToColor("FFFFFF");
            // Placeholder until InitMain copies in the player's ranking; it stays if no user data
            // is loaded.
            m_labelRanking.text = "999999999";
            m_labelRanking.isOutline = true;
            m_labelRanking.outlineOffset = 2;
            m_labelRanking.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelRanking);
        }
        if (m_sprRankingMark == null)
        {
            m_sprRankingMark = GLUISprite.Create();
            m_sprRankingMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "sprit_main_googleicon_raking");
            m_sprRankingMark.SetPosition(fRankingX + 265, fRankingY + 120);
            AddChild(m_sprRankingMark);
        }

        //START
        float fStartX = 760;
        // The start button sits 40 units higher than the two bars, but its shadow stays at the
        // same Y of 268.
        float fStartY = 320;

        if (m_sprStartShadow == null)
        {
            m_sprStartShadow = GLUISprite.Create();
            m_sprStartShadow.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprit_inplay_shadow");
            m_sprStartShadow.SetPosition(770, 268);
            m_sprStartShadow.SetScale(380 / m_sprStartShadow.contentSize.x, 26 / m_sprStartShadow.contentSize.y);
            AddChild(m_sprStartShadow);
        }
        if (m_btnStart == null)
        {
            m_btnStart = GLUIButton.Create();
            m_btnStart.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_normal");
            m_btnStart.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_press");
            // Only the start button gets a disabled frame; the bars and corner buttons define just
            // normal and pressed frames.
            m_btnStart.SetRegularSpriteFrame(GLUIButton.kState_Disabled, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_common_green_disable");
            m_btnStart.Clicked += OnStartButton_Clicked;
            m_btnStart.SetPosition(fStartX, fStartY);
            AddChild(m_btnStart);
        }
        if (m_labelStartTitle == null)
        {
            m_labelStartTitle = GLUILabel.Create();
            m_labelStartTitle.SetAnchor(0.5f, 0.5f);
            // The label is centered over the button at an offset of 200, 67, which is 960, 387,
            // and its 80-point text uses a green outline and no fill color.
            m_labelStartTitle.SetPosition(fStartX + 200, fStartY + 67);
            m_labelStartTitle.font = DGUTIL.CommonFont("LithosPro_Black");
            m_labelStartTitle.fontSize = 80;
            m_labelStartTitle.isOutline = true;
            m_labelStartTitle.outlineColor = DGUTIL.ToColor("2B612F");
            m_labelStartTitle.outlineOffset = 4;
            m_labelStartTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_start");
            AddChild(m_labelStartTitle);
        }
        if (m_btnNotice == null)
        {
            m_btnNotice = GLUIButton.Create();
            m_btnNotice.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "button_main_notice_normal");
            m_btnNotice.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "button_main_notice_press");
            // Sits near the top-left corner at 58, 820, pushed down by the banner size.
            m_btnNotice.SetPosition(58f, 920f - m_fBannerSize);
            m_btnNotice.Clicked += OnForumClicked;
            AddChild(m_btnNotice);
        }

        if (m_btnSetting == null)
        {
            m_btnSetting = GLUIButton.Create();
            m_btnSetting.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "button_main_seting_normal");
            m_btnSetting.SetRegularSpriteFrame(GLUIButton.kState_Pressed, Singleton<TK2DSCManager>.Instance.GetData("SCMain"), "button_main_seting_press");
            m_btnSetting.Clicked += OnSettingButtonClicked;
            // Mirrors the notice button at the top-right, at X 1758.
            m_btnSetting.SetPosition(1758f, 920f - m_fBannerSize);
            AddChild(m_btnSetting);
        }

        // lobby bgm start
        AudioManager.instance.PlayBgm("bgm_lobby_1");

        if (m_xExitLayer == null)
        {
            m_xExitLayer = UILayerCommonConfirm.Create();
            m_xExitLayer.SetText(
                Singleton<SpecManager>.Instance.GetText_Value("ui_exitgame_title"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_exitgame_no"), 
                Singleton<SpecManager>.Instance.GetText_Value("ui_exitgame_yes"));
            // 960, 540 is the center of this 1920 by 1080 content, and the center anchor centers
            // the dialog there.
            m_xExitLayer.SetPosition(960, 540);
            m_xExitLayer.SetAnchor(0.5f, 0.5f);
            // Button 1, labeled with the "no" text, hides the dialog; button 2, labeled "yes",
            // quits.
            m_xExitLayer.SetButtonEvent(1, OnResumeGame);
            m_xExitLayer.SetButtonEvent(2, OnExitGame);
            // Created hidden; only Update makes it visible.
            m_xExitLayer.visible = false;
            AddChild(m_xExitLayer);
        }


    }
    /// <summary>
    /// Hides the exit dialog and leaves the lobby as it was.
    /// </summary>
    public void OnResumeGame(object sender, EventArgs e)
    {
        m_xExitLayer.visible = false;
    }
    public void OnExitGame(object sender, EventArgs e)
    {
        // Ends the application immediately; no state is saved here.
        Application.Quit();
    }

    public void OnSettingButtonClicked(object sender, EventArgs e)
    {
        AudioManager.instance.PlaySfx("snd_btn_1");
        // A new setup popup is built on every click.
        UISetup xUISetup = UISetup.Create();
        xUISetup.SetPosition(960, 540);
        xUISetup.SetAnchor(0.5f, 0.5f);
        xUISetup.Open();
        // The Closed handler is attached after Open, so only the popup's later closing triggers
        // the option upload.
        xUISetup.Closed += OnSetupSend;
    }

    /// <summary>
    /// Runs when the setup popup closes and sends the option-update command. The result is handled
    /// in OnOptionUpdateCompleted through the Completed event.
    /// </summary>
    public void OnSetupSend(object sender, EventArgs e)
    {
        FTUserOptionUpdateCommand tFTUserOptionUpdateCommand = new FTUserOptionUpdateCommand();
        tFTUserOptionUpdateCommand.Completed += OnOptionUpdateCompleted;
        tFTUserOptionUpdateCommand.Send();
    }

    private void OnOptionUpdateCompleted(object sender, EventArgs e)
    {
        FTUserOptionUpdateCommand tFTUserOptionUpdateCommand = (FTUserOptionUpdateCommand)sender;
        // The sender is the command that raised Completed, and its response is read as the
        // option-update response type.
        FTUserOptionUpdateResponse tFTUserOptionUpdateResponse = tFTUserOptionUpdateCommand.response as FTUserOptionUpdateResponse;

        // Success is a string compare against "true"; any other value, including "True", leaves
        // the branch untaken, and nothing else is done.
        if (tFTUserOptionUpdateResponse.strSuccess == "true")
        {
            DGDEFINE.LOG(" OPTION SAVE OK ");           
        }
    }


    /// <summary>
    /// Must be called after OnAwake, because it writes into the score and ranking labels. If no
    /// user data is loaded, the placeholder digits stay; otherwise the best score and ranking are
    /// shown as plain integer text.
    /// </summary>
    public void InitMain()
    {
        if (MainApp.instance.GamePlayer.tUserData != null)
        {
            m_labelBestScore.text = MainApp.instance.GamePlayer.tUserData.nUserBestScore.ToString();
            m_labelRanking.text = MainApp.instance.GamePlayer.tUserData.nUserRanking.ToString();
        }
    }

    private void OnRankingButton_Clicked(object sender, EventArgs e)
    {
        AudioManager.instance.PlaySfx("snd_btn_1");
        // The ranking bar opens the platform leaderboard view through the manager singleton.
        Singleton<GooglePlayManager>.Instance.OpenLeaderBoard();
    }

    private void OnBestScoreButton_Clicked(object sender, EventArgs e)
    {
        AudioManager.instance.PlaySfx("snd_btn_1");
        Singleton<GooglePlayManager>.Instance.OpenAchievements();
    }
    /// <summary>
    /// Runs every frame. Escape shows the exit dialog only on Android, while the up arrow shows it
    /// on any platform. Both rely on the exit layer built in OnAwake, and pressing again while it
    /// is open changes nothing.
    /// </summary>
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android &&
            Input.GetKeyUp(KeyCode.Escape))
        {
            m_xExitLayer.visible = true;

        }

        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            m_xExitLayer.visible = true;
        }
    }
    private void OnStartButton_Clicked(object sender, EventArgs e)
    {
        // The game is opened before the click sound is played, the reverse of the other handlers.
        MainApp.instance.GamePlayer.OpenGame();
        AudioManager.instance.PlaySfx("snd_btn_1");
    }

    private void OnForumClicked(object sender, EventArgs e)
    {
        // Acts only when raised by a button, so a call with another sender plays no sound and
        // opens nothing.
        if(sender is GLUIButton)
        {
            AudioManager.instance.PlaySfx("snd_btn_1");
            // Hands off to the system browser with a fixed external address.
            Application.OpenURL("https://game.nanoo.so/DGFIGHTER");
        }
    }


    //-------------------------------------------------------------
    void OnCloseAniFinished(object sender, EventArgs e)
    {
        // Runs at the end of the slide-out started by OnCloseButton_Clicked.
        this.Close(10);
    }

    void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        // Slides the whole popup left by one virtual screen width over 0.2 seconds. Closing
        // happens only when the move's Finished event fires.
        GLMoveBy tAni = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        tAni.Finished += OnCloseAniFinished;
        RunAction(tAni);
    }

    void OnSubPopup_Closed(object sender, EventArgs e)
    {
        // Shows this screen again only when the closed sender is a popup.
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }
    //-------------------------------------------------------------
    // static
    public static UIMain Create()
    {
        // Builds the screen through the component helper, which is expected to trigger OnAwake
        // before InitMain is used.
        return GLUtil.CreateComponent<UIMain>();
    }
    //-------------------------------------------------------------
}
