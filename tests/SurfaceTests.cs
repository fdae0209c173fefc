/*
 * Exercises screens and managers outside the normal menu and game flow, each test on its own. The
 * continue dialog test uses a GameSession; the others call EngineHost.Reset first and last around
 * the stub flags they change. Managers are taken from Singleton<T>.Instance, and the Android, ad
 * and Google Play stubs expose flags and recorded values that the asserts read.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// The parts of the game's surface that no screen of the way in or of a game uses.
public class SurfaceTests
{
	[Fact]
	public void ContinueShowsTheScoresHomeGoesToTheMenuRestartStartsAGame()
	{
		using (GameSession game = new GameSession())
		{
			game.ReachMainMenu();
			UIContinue xContinue = UIContinue.Create();
			// The score given here shows at x 520; the 0 and 1 beside it are the same numbers the
			// main menu shows.
			xContinue.InitResult(250);
			xContinue.Open();
			EngineHost.Frame();
			Assert.True(game.Shows("text \"250\" 520 610"));
			Assert.True(game.Shows("text \"0\" 960 610"));
			Assert.True(game.Shows("text \"1\" 1400 610"));
			// This tap closes the dialog and returns to MAIN; the tap at 1129 405 below instead
			// starts a game.
			game.Tap(769, 385);
			Assert.Null(GameObject.Find("UIContinue"));
			Assert.Equal((int)GameState.MAIN, GameSession.player.GetPlayerState());

			UIContinue.Create().Open();
			game.Tap(1129, 405);
			Assert.Null(GameObject.Find("UIContinue"));
			Assert.Equal((int)GameState.GAME, GameSession.player.GetPlayerState());
		}
	}

	[Fact]
	public void AUserImageIsDownloadedIntoASpriteCollection()
	{
		EngineHost.Reset();
		// Binding to port 0 lets the system choose a free port, and stopping the probe leaves that
		// port for the HttpListener.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string strUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/avatar.png";
		probe.Stop();
		HttpListener listener = new HttpListener();
		// HttpListener prefixes must end with a slash, so removing the file name leaves the bare
		// host and port.
		listener.Prefixes.Add(strUrl.Replace("avatar.png", ""));
		listener.Start();
		// A 3x2 PNG.
		byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAYAAACddGYaAAAAEElEQVR4nGNgYGD4j4QRHABE1QX7fwpwkQAAAABJRU5ErkJggg==");
		// GetContext blocks until the image request arrives and answers that one request only.
		Task.Run(() =>
		{
			HttpListenerContext context = listener.GetContext();
			context.Response.OutputStream.Write(png, 0, png.Length);
			context.Response.Close();
		});

		DGUserImageDataManager xManager = Singleton<DGUserImageDataManager>.Instance;
		xManager.AddUserImageData(7, "Friend", strUrl);
		DGUserImageData xData = xManager.GetUserImageData(7);
		Assert.Equal("Friend", xData.strUserName);
		// The download runs while the engine is stepped, for at most five seconds.
		Assert.True(EngineHost.RunUntil(() => xData.IsLoadImage(), 5f));
		listener.Stop();
		// The sprite frame takes its size from the image, 3 wide and 2 high.
		Assert.Equal(new Vector2(3, 2), xData.GetSpriteFrame().size);
		Assert.Same(xData.GetSpriteCollection(), xData.GetSpriteFrame().spriteCollectionData);
		Assert.Equal(strUrl, xData.GetSpriteFrame().material.mainTexture.name);
		// An id that was never added gives null.
		Assert.Null(xManager.GetUserImageData(8));
		EngineHost.Reset();
	}

	[Fact]
	public void BillingBadgesNotificationsAndExitGoThroughTheAndroidSide()
	{
		EngineHost.Reset();
		InAppBillingManager xBilling = Singleton<InAppBillingManager>.Instance;
		xBilling.InAppBillingInit(false);
		xBilling.SetBadgeCount(3);
		EngineHost.Frame();
		// The init result reaches strLog only after a frame, and reads unpaid while billingPaid is
		// still false.
		Assert.Equal("InAppInitResult_J unpaid", xBilling.strLog);
		Assert.Equal(3, AndroidJavaObject.badgeCount);

		xBilling.InAppBuyItem("gem_10");
		EngineHost.Frame();
		Assert.Equal("unpaid;gem_10", xBilling.strLog);
		// Setting the stub flag turns the same purchase from unpaid into paid.
		AndroidJavaObject.billingPaid = true;
		xBilling.InAppBuyItem("gem_10");
		EngineHost.Frame();
		Assert.Equal("paid;gem_10", xBilling.strLog);

		// The notification is a command and an argument split by a semicolon; only the command is
		// checked in the log.
		xBilling.JTOU_RecvNotification("open_event;12");
		Assert.Contains("strCommnad : open_event", EngineHost.log);
		xBilling.Exit();
		Assert.True(EngineHost.quitRequested);
		EngineHost.Reset();
	}

	[Fact]
	public void APaidPurchaseInAnAdReachesTheHandlerAnUnpaidOneDoesNot()
	{
		EngineHost.Reset();
		GoogleAdMobManager xManager = Singleton<GoogleAdMobManager>.Instance;
		GoogleAdMobHandler xHandler = new GoogleAdMobHandler();
		Assert.True(xHandler.IsValidPurchase("android.test.purchased"));
		Assert.False(xHandler.IsValidPurchase("gem_10"));

		// While purchasesPaid is false even the valid product leaves no message and no finished
		// purchase.
		InterstitialAd.BuyFromOffer("android.test.purchased");
		Assert.Null(xManager.OutputMessage);
		Assert.Empty(InterstitialAd.finishedPurchases);

		InterstitialAd.purchasesPaid = true;
		// Paid but not accepted by IsValidPurchase still gives no message.
		InterstitialAd.BuyFromOffer("gem_10");
		Assert.Null(xManager.OutputMessage);
		InterstitialAd.BuyFromOffer("android.test.purchased");
		Assert.Equal(new[] { "android.test.purchased" }, InterstitialAd.finishedPurchases);
		Assert.Equal("Purchase Succeeded! Credit user here.", xManager.OutputMessage);
		EngineHost.Reset();
	}

	[Fact]
	public void GooglePlayGivesTheUserImageWhileSignedInAndLogsOut()
	{
		EngineHost.Reset();
		GooglePlayManager xGooglePlay = Singleton<GooglePlayManager>.Instance;
		xGooglePlay.InitializeGPGS();
		Assert.Null(xGooglePlay.GetUserImage());
		// The login completes only after a frame is run.
		xGooglePlay.GPGSLogin(null);
		EngineHost.Frame();
		Assert.True(xGooglePlay.bLogin);
		Assert.Equal(EngineHost.localPlayerName, xGooglePlay.GetUserImage().name);
		Assert.Equal(EngineHost.localPlayerId, xGooglePlay.GetUserID());

		xGooglePlay.GPGSLogout();
		Assert.False(xGooglePlay.bLogin);
		Assert.Null(xGooglePlay.GetUserImage());
		Assert.Equal(string.Empty, xGooglePlay.GetUserName());
		// After logout a leaderboard score is not reported.
		xGooglePlay.RegisterLeaderBoard("USER_BESTSCORE", 10);
		Assert.Empty(GooglePlayGames.PlayGamesPlatform.reportedScores);
		EngineHost.Reset();
	}
}
