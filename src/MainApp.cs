/*
 * Application root. On awake it publishes itself as MainApp.instance, creates the shared game
 * player and game objects, and chooses a text encoding. It then creates the listed singletons and
 * loads spec, sprite, effect and config data. After that it starts Google Play Games and billing,
 * creates the MainScene and begins the first login, in that order. Each frame it forces a
 * landscape screen orientation based on the device orientation.
 */
using UnityEngine;
using System.Text;

// MainApp: 어플리케이션 전체를 담당하여 사용한다.
public class MainApp : GLApplication
{
	/////////////////////////////////////////////////////////////////////
	// global

	static MainApp s_AppInstance = null;
	
	// MainApp singleton instance
	public static MainApp instance
	{
		get
		{
			// The instance is not created lazily: it is null until OnAwake has run.
			return s_AppInstance;
		}
	}

	/////////////////////////////////////////////////////////////////////
	// local
	int m_nBingoPointChargeSecond;

	public int nBingoPointChargeSecond
	{
		get
		{
			return m_nBingoPointChargeSecond;
		}
	}

	public void SetBingoPointChargeSecond(int nSecond)
	{
		m_nBingoPointChargeSecond = nSecond;
	}

	DGGamePlayer m_xGamePlayer;
	public DGGamePlayer GamePlayer
	{
		get
		{
			return m_xGamePlayer;
		}
	}

	DGGame m_xGame;
	public DGGame Game
	{
		get
		{
			return m_xGame;
		}
	}

	public Encoding xEncoding;
	public GameObject xMaskLayer;

	protected override void OnAwake()
	{
		base.OnAwake();

		s_AppInstance = this;
		m_xGamePlayer = new DGGamePlayer();
		m_xGame = new DGGame();

		xMaskLayer = null;

		// Handheld devices use ASCII; other platforms use code page 949.
		if(SystemInfo.deviceType == DeviceType.Handheld)
		{
			xEncoding = Encoding.ASCII;
		}
		else
		{
			xEncoding = Encoding.GetEncoding("cp949");
		}

		// The singletons are created before any of the loaders below use them.
		InitializeSingleton();

		// Spec 파일 로드.
		Singleton<SpecLoader>.Instance.Spec_LoadAll();
		
		//스프라이트 콜렉션 로드.
		Singleton<TK2DSCManager>.Instance.LoadAllSpriteCollection();
		
		//FX 로드.
		Singleton<DGFXManager>.Instance.LoadAllFXObject();

		// Config 파일 로드.
		Singleton<ConfigLoader>.Instance.Config_Load ();

		// GooglePlayGame Load
		Singleton<GooglePlayManager>.Instance.InitializeGPGS();

		// Init Billing
		Singleton<InAppBillingManager>.Instance.InAppBillingInit(false);

		scene = MainScene.Create();

		// 첫 구글로그인 시도.
		m_xGamePlayer.OpenLogin();

	}

	protected override void Update()
	{
		base.Update();

		switch (Input.deviceOrientation)
		{
		case DeviceOrientation.LandscapeLeft:
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			break;
		case DeviceOrientation.LandscapeRight:
			Screen.orientation = ScreenOrientation.LandscapeRight;
			break;
		case DeviceOrientation.Portrait:
			// Portrait orientations are mapped to landscape, so the screen never turns portrait;
			// face-up, face-down and unknown orientations keep the current orientation.
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			break;
		case DeviceOrientation.PortraitUpsideDown:
			Screen.orientation = ScreenOrientation.LandscapeRight;
			break;
		default:
			break;
		}
	}

	protected override void OnDestroyed()
	{
	}

	/////////////////////////////////////////////////////////////////////
	// implementation

	void InitializeSingleton()
	{
		Singleton<SpecManager>.GetInstance();
		Singleton<SpecLoader>.GetInstance();
		Singleton<ConfigLoader>.GetInstance();
		Singleton<ConfigManager>.GetInstance();
		Singleton<GooglePlayManager>.GetInstance();
		Singleton<InAppBillingManager>.GetInstance();
		Singleton<GoogleAdMobManager>.GetInstance();
		Singleton<DGUserImageDataManager>.GetInstance();
		Singleton<TK2DSCManager>.GetInstance();
		Singleton<DGFXManager>.GetInstance();

		// OnAwake sets xMaskLayer to null just before this call, so the lookup always runs;
		// GameObject.Find returns null when no active object named MaskLayer exists.
		if(xMaskLayer == null)
		{
			xMaskLayer = GameObject.Find("MaskLayer");
		}
	}
}
