/*
 * Wraps Google Play Games sign-in, profile lookups, leaderboards and achievements behind Unity's
 * Social API. InitializeGPGS must run first because PlayGamesPlatform.Activate installs Play Games
 * as Social.Active, which later methods cast to PlayGamesPlatform. GPGSLogin remembers the calling
 * popup and reports the sign-in result back to it through GPGSLoginCallBack, with bLogin holding
 * that result. The other calls check Social.localUser.authenticated first and do nothing, or
 * return null or an empty string, when the user is not signed in.
 */
using System;

using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using UnityEngine.SocialPlatforms;


public class GooglePlayManager : Singleton<GooglePlayManager>
{
    /// <summary>
    /// Set only by InitializeGPGS, GPGSLoginCallBack and GPGSLogout, so it holds the last result
    /// those methods saw rather than a fresh platform query.
    /// </summary>
    public  bool bLogin { get; set; }
    /// <summary>
    /// The popup to notify when sign-in finishes; replaced on every GPGSLogin call.
    /// </summary>
    private GLUIPopup m_popupReturnUI = null;

    #region method PlayGameService
    // =================================================================================
    /// <summary>
    /// 플레이게임즈 초기화(다른 함수들보다 먼저 실행되야함)
    /// </summary>
    public void InitializeGPGS()
    {
        bLogin = false;
        PlayGamesPlatform.Activate();
    }

    // =================================================================================
    /// <summary>
    /// 로그인
    /// </summary>
    public void GPGSLogin(GLUIPopup popupReturnUI)
    {
        m_popupReturnUI = popupReturnUI;

        if (!Social.localUser.authenticated)
        {
            // Authentication finishes asynchronously and then calls GPGSLoginCallBack with the
            // outcome.
            Social.localUser.Authenticate(GPGSLoginCallBack);
        }
        else
        {
            // Already signed in: success is reported at once so the popup goes through the same
            // callback path.
            GPGSLoginCallBack(true);
        }
    }
    public void GPGSLoginCallBack(bool result)
    {
        bLogin = result;

        // Only UILogin popups are notified; for any other popup, or null, just bLogin is updated.
        if (m_popupReturnUI is UILogin)
        {
            UILogin popupLogin = m_popupReturnUI as UILogin;
            popupLogin.LoginResultCallback(bLogin);
        }
    }


    // =================================================================================
    /// <summary>
    /// 로그아웃
    /// </summary>
    public void GPGSLogout()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            // bLogin is cleared only when a signed-in user was actually signed out.
            bLogin = false;
        }
    }
    #endregion


    #region method GetUserImage
    // =================================================================================
    /// <summary>
    /// 유저 이미지 얻기
    /// </summary>
    public Texture2D GetUserImage()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }

        return null;
    }

    public string GetUserName()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }

        return String.Empty;
    }

    public string GetUserImageURL()
    {
        if (Social.localUser.authenticated)
        {
            // The URL comes from the Play Games instance rather than from Social.localUser.
            return PlayGamesPlatform.Instance.GetUserImageUrl();
        }

        return String.Empty;
    }

    public string GetUserID()
    {
        if (Social.localUser.authenticated)
        {
            return PlayGamesPlatform.Instance.GetUserId();
        }

        return String.Empty;
    }
    #endregion


    #region method Leaderboard
    // =================================================================================
    /// <summary>
    /// 리더보드 점수 등록(최고점수, 최대콤보, 플레이횟수, 킬수, 총킬수)
    /// </summary>
    public void RegisterLeaderBoard(string strID, int nScore)
    {
        // Zero scores are never submitted.
        if (0 == nScore)
        {
            return;
        }

        if (Social.localUser.authenticated)
        {
            // Each known stat ID maps to one leaderboard ID; any other strID is ignored, and the
            // empty callbacks discard whether the report succeeded.
            if ("USER_BESTSCORE" == strID)
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "LEADERBOARD_ID_BEST_SCORE",
                    (bool success) =>
                    {

                    });
            }
            else if ("USER_MAXCOMBO" == strID)
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "LEADERBOARD_ID_MAX_COMBO",
                    (bool success) =>
                    {

                    });
            }
            else if ("USER_PLAYCOUNT" == strID)
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "LEADERBOARD_ID_PLAY_COUNT",
                    (bool success) =>
                    {

                    });
            }
            else if ("USER_KILLCOUNT" == strID)
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "LEADERBOARD_ID_KILL_COUNT",
                    (bool success) =>
                    {

                    });
            }
            else if ("USER_TOTALKILLCOUNT" == strID)
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "LEADERBOARD_ID_TOTAL_KILL_COUNT",
                    (bool success) =>
                    {

                    });
            }
        }
    }

    // =================================================================================
    /// <summary>
    /// 리더보드 보여주기
    /// </summary>
    public void OpenLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
        }
    }
    
    #endregion


    #region method Achievements
    // =================================================================================
    /// <summary>
    /// 업적 등록하기
    /// </summary>
    public void RegisterAchievements(string strAchievementsID, float fProgressPercent)
    {
        // Progress is passed through unchanged and the result of the report is ignored.
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ReportProgress(strAchievementsID, fProgressPercent,
                (bool success) =>
                {

                });
        }
    }

    // =================================================================================
    /// <summary>
    /// 업적 보여주기
    /// </summary>
    public void OpenAchievements()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
    }

    #endregion
}
