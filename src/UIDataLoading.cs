/*
 * Shows a loading screen with a percentage gauge and drives a short startup sequence once the
 * player's user data exists. Update polls every frame: it starts push registration, then a
 * kill-data request, and finally closes itself and opens the main screen. Network results arrive
 * through the two completion callbacks, which move m_nLoadingState forward or to
 * LOADINGSTATE_FAILED. SetLoadingState maps each state to a gauge percentage. The *_SEND states
 * make each request go out once while Update waits for its callback.
 */
using UnityEngine;

using DG;


public class UIDataLoading : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	
	/// <summary>
	/// The state values are not in run order. The sequence is 0, 1, 3, 4, 2 and then 100, while -1
	/// marks failure.
	/// </summary>
	public const int LOADINGSTATE_FAILED = -1;
	public const int LOADINGSTATE_REGISTERGCM = 0;
	public const int LOADINGSTATE_REGISTERGCM_SEND = 1;
	public const int LOADINGSTATE_CREATEUI= 2;
	public const int LOADINGSTATE_KILLDATA = 3;
	public const int LOADINGSTATE_KILLDATA_SEND = 4;
	public const int LOADINGSTATE_END = 100;
	
	private GLUISprite m_sprLoadingBG;
	private GLUILabel m_labelLoadingText;
	
	private int m_nLoadingPercent;
	/// <summary>
	/// This field starts at 0 (LOADINGSTATE_REGISTERGCM) as an int default, so the first Update
	/// with user data begins push registration.
	/// </summary>
	private int m_nLoadingState;
	
	private GLUIGaugeBar m_xLoadingGauge;
	
	protected override void OnAwake ()
	{
		base.OnAwake ();
			
		SetContentSize (kContentWidth, kContentHeight);
		
		SetAnchor (0.5f, 0.5f);
		
		position = GLScreen.virtualSize * 0.5f;
		
		if(m_sprLoadingBG == null)
		{
			m_sprLoadingBG = GLUISprite.Create();
			m_sprLoadingBG.SetSpriteFrame(TK2DSCManager.Instance.GetData ("SCBackground"), "sprit_DGFightrer_loading");
			m_sprLoadingBG.SetPosition (960, 540);
			m_sprLoadingBG.SetAnchor (0.5f, 0.5f);
			AddChild(m_sprLoadingBG);
		}
		
		if(m_labelLoadingText == null)
		{
			m_labelLoadingText = GLUILabel.Create();
			m_labelLoadingText.position = position;
			m_labelLoadingText.SetAnchor (0.5f, 0.5f);
			m_labelLoadingText.fontSize = 100;
			AddChild (m_labelLoadingText);
		}
		
		GLUILabel xLabel = GLUILabel.Create ();
		xLabel.SetPosition (960, 540);
		xLabel.SetAnchor (0.5f, 0.5f);
		xLabel.fontSize = 50;
		xLabel.color = DGUTIL.ToColor("000000");
		xLabel.isOutline = true;
		xLabel.outlineColor = DGUTIL.ToColor("ffffff");
		AddChild (xLabel);
		
		// The color components are divided by 255 because Unity's Color takes values from 0 to 1.
		m_xLoadingGauge = GLUIGaugeBar.Create (new Vector2 (600, 60), new Color (205.0f/255.0f, 59.0f/255.0f, 47.0f/255.0f, 255.0f/255.0f), true);
		
		// With the anchor at the lower-left corner, x 660 makes the 600-wide bar span 660 to 1260,
		// centered on 960.
		m_xLoadingGauge.SetPosition (960 - 300, 200);
		m_xLoadingGauge.SetAnchor (0.0f, 0.0f);
		m_xLoadingGauge.label.isOutline = true;
		m_xLoadingGauge.label.outlineColor = Color.black;
		m_xLoadingGauge.label.fontSize = 40;
		m_xLoadingGauge.label.color = new Color (255.0f/255.0f, 255.0f/255.0f, 255.0f/255.0f);
		m_xLoadingGauge.label.text = "0 / 100";
		m_xLoadingGauge.SetRate (0, 100);
		
		AddChild (m_xLoadingGauge);
		
		AudioManager.instance.PlayBgm("music_lobby_1");
	}
	
	public void SetLoadingState(int nLoadingState)
	{
		
		// The states map to 0, 20, 40, 60, 80 and 100 percent. LOADINGSTATE_FAILED and any
		// unlisted value leave the percentage unchanged, though the state is still stored.
		switch(nLoadingState)
		{
		case LOADINGSTATE_FAILED:
			break;
		case LOADINGSTATE_REGISTERGCM:
			m_nLoadingPercent = 0;
			break;
		case LOADINGSTATE_REGISTERGCM_SEND:
			m_nLoadingPercent = 20;
			break;
		case LOADINGSTATE_KILLDATA:
			m_nLoadingPercent = 40;
			break;
		case LOADINGSTATE_KILLDATA_SEND:
			m_nLoadingPercent = 60;
			break;
		case LOADINGSTATE_CREATEUI:
			m_nLoadingPercent = 80;
			break;
		case LOADINGSTATE_END:
			m_nLoadingPercent = 100;
			break;
		}
		
		m_nLoadingState = nLoadingState;
		
		m_xLoadingGauge.SetRate (m_nLoadingPercent, 100);
		m_xLoadingGauge.label.text = string.Format("{0} / 100", m_nLoadingPercent);
	}
	
	public void Update()
	{
		// Every state below LOADINGSTATE_END passes this test, including LOADINGSTATE_FAILED. With
		// user data present, the failure branch further down is therefore not reached.
		if(MainApp.instance.GamePlayer.tUserData != null && m_nLoadingState < LOADINGSTATE_END)
		{
			if(m_nLoadingState == LOADINGSTATE_REGISTERGCM)
			{
				Singleton<InAppBillingManager>.Instance.RegisterGCM (OnRegisterGCM_Finished);
				// Moving to the *_SEND state right away stops the next frame from registering
				// again. Only the callback advances the state from there.
				SetLoadingState(LOADINGSTATE_REGISTERGCM_SEND);
			}
			
			else if(m_nLoadingState == LOADINGSTATE_KILLDATA)
			{
				FTUserKillDataListCommand xCommand = new FTUserKillDataListCommand ();
				xCommand.Completed += OnUserKillDataListCommand_Completed;
				xCommand.Send ();
				
				SetLoadingState(LOADINGSTATE_KILLDATA_SEND);
			}
			
			else if(m_nLoadingState == LOADINGSTATE_CREATEUI)
			{
				// LOADINGSTATE_CREATEUI passes straight on to LOADINGSTATE_END, so the close
				// happens on the following frame.
				SetLoadingState(LOADINGSTATE_END);
			}
		}
		else if(MainApp.instance.GamePlayer.tUserData != null && m_nLoadingState == LOADINGSTATE_END)
		{
			DGDEFINE.LOG("Loading End");
			Close (10);
			MainApp.instance.GamePlayer.OpenMain ();
		}
		else if(m_nLoadingState == LOADINGSTATE_FAILED)
		{DGDEFINE.LOG("Loading Failed");}
		
		// The gauge is redrawn every frame from m_nLoadingPercent, even when no state has changed.
		m_xLoadingGauge.SetRate (m_nLoadingPercent, 100);
		
		m_xLoadingGauge.label.text = string.Format("{0} / 100", m_nLoadingPercent);
	}
	
	public void OnGUI()
	{
	}
	

	void OnRegisterGCM_Finished (object sender, System.EventArgs e)
	{
		// The sender is cast directly to FTUserPushIDSetCommand. Success means the response's
		// strSuccess string equals "true"; in that case the returned push id is copied into the
		// user data before the state advances.
		FTUserPushIDSetCommand xSender = (FTUserPushIDSetCommand)sender;
		FTUserPushIDSetResponse xRecvData = xSender.response as FTUserPushIDSetResponse;
		
		if(xRecvData.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.tUserData.strUserPushID = xRecvData.tSNSUser.strUserPushID;
			SetLoadingState(LOADINGSTATE_KILLDATA);
		}
		else
		{
			SetLoadingState(LOADINGSTATE_FAILED);
		}
	}

	void OnUserKillDataListCommand_Completed (object sender, System.EventArgs e)
	{
		FTUserKillDataListCommand xSender = (FTUserKillDataListCommand)sender;
		FTUserKillDataListResponse xRecvData = xSender.response as FTUserKillDataListResponse;
		
		if(xRecvData.strSuccess == "true")
		{
			SetLoadingState(LOADINGSTATE_CREATEUI);
		}
		else
		{
			SetLoadingState(LOADINGSTATE_FAILED);
		}
	}

	void OnCloseAniFinished (object sender, System.EventArgs e)
	{
		Close (10);
	}

	void OnCloseButton_Clicked (object sender, System.EventArgs e)
	{
		// Slides the popup left by one full virtual screen width over 0.2 seconds. Close runs only
		// when the move's Finished event fires.
		GLMoveBy moveAni = GLMoveBy.Create (this, 0.2f, new Vector2 (-GLScreen.virtualSize.x, 0));
		moveAni.Finished += OnCloseAniFinished;
		RunAction (moveAni);
	}
	
	void OnSubPopup_Closed(object sender, System.EventArgs e)
	{
		// Shows this popup again when the sender of the close is any GLUIPopup.
		if(sender is GLUIPopup)
		{
			visible = true;
		}
	}
	
	public static UIDataLoading Create()
	{
		return GLUtil.CreateComponent<UIDataLoading>();
	}
}
