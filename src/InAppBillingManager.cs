/*
 * Bridges to the Android activity for billing, badge counts, push registration and quitting by
 * calling Java methods by name through AndroidJavaObject. The string handlers ending in _J or
 * starting with JTOU_ take results back, and most of them only store the text in strLog or
 * strLog2. Push registration takes two steps: RegisterGCM subscribes the callback and asks Java to
 * register, and JTOU_RegisterGCM puts the returned push ID into m_cmdUserPushIDSet and sends it.
 */
using System;
using UnityEngine;

public class InAppBillingManager : Singleton<InAppBillingManager>
{
    public int m_nTestCount;
    public AndroidJavaObject activity;

    public String strLog = "strLog";
    public String strLog2 = "strLog2";

    public FTUserPushIDSetCommand m_cmdUserPushIDSet = new FTUserPushIDSetCommand();

    // ==============================================
    // 초기화
    public InAppBillingManager()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Requires the Unity Android player; every call below goes through this activity object.
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    // ==============================================
    void OnGUI()
    {}

    // ==============================================
    // 초기화
    public void InAppBillingInit(bool bDebug)
    {
        String sPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
        // The two values are passed by position, key first and debug flag second, to InAppInit_U.
        activity.Call("InAppInit_U", new object[2] { sPublicKey, bDebug });
    }

    void InAppInitResult_J(String strResult)
    {
        strLog = "InAppInitResult_J " + strResult;
    }

    // ==============================================
    // Badge
    public void SetBadgeCount(Int32 nBadgeCount)
    {
        activity.Call("UTOJ_SetBadgeCount", new object[1] { nBadgeCount });
    }

    // ==============================================
    // 결재
    public void InAppBuyItem(String strItemId)
    {
        activity.Call("InAppBuyItem_U", new object[1] { strItemId });
    }

    // ==============================================
    // RegisterGCM
    public void RegisterGCM(EventHandler xCallBackEvent)
    {
        // Each call adds another subscription, so passing the same handler twice makes it run
        // twice when the command completes.
        m_cmdUserPushIDSet.Completed += xCallBackEvent;
        activity.Call("UTOJ_RegisterGCM");
    }
    public void JTOU_RegisterGCM(String strPushID)
    {
        m_cmdUserPushIDSet.strUserPushID = strPushID;
        m_cmdUserPushIDSet.Send();
    }

    // ==============================================
    // Notification
    public void JTOU_RecvNotification(String strTestMsg)
    {
        // An empty message is skipped; otherwise only the field before the first ';' is logged, so
        // A;B logs A.
        if (strTestMsg != String.Empty)
        {
            char[] delimitter = { ';' };
            string[] split = strTestMsg.Split(delimitter);

            string strCommnad = split[0];
            Debug.Log("strCommnad : " + strCommnad);
        }
    }

    // ==============================================
    // 결재 결과
    void InAppBuyItemResult_J(String strResult)
    {
        strLog = strResult;
    }

    // ==============================================
    // 결재 결과
    void InAppConsumeResult_J(String strResult)
    {
        strLog2 = strResult;
    }

    // ==============================================
    // 종료
    public void Exit()
    {
        activity.Call("quitApplication");
    }

    void ApplicationQuit(String message)
    {
    }

    void LabelLog(String message)
    {
        strLog2 = message;
    }
}
