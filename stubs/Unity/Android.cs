// Stand-in for the Unity engine's Android bridge and for the game's Java side on the device.
// The activity (UnityPlayer.currentActivity) answers as the device would, by sending messages
// back to the game object named InAppBillingManager: a push id for UTOJ_RegisterGCM, and
// "unpaid" from billing (InAppInit_U, InAppBuyItem_U) unless a test's own call sets billingPaid.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		const string kReceiver = "InAppBillingManager";
		protected readonly string m_className;

		// Stand-in state.
		public static int badgeCount;
		public static bool billingPaid;

		public AndroidJavaObject(string className) { m_className = className; }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (m_className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (FieldType)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
			}
			return default(FieldType);
		}

		public void Call(string methodName, params object[] args)
		{
			string sPaid = billingPaid ? "paid" : "unpaid";
			switch (methodName)
			{
			case "UTOJ_RegisterGCM":
				EngineHost.SendMessage(kReceiver, "JTOU_RegisterGCM", "push-" + Guid.NewGuid().ToString("N"));
				break;
			case "InAppInit_U":
				EngineHost.SendMessage(kReceiver, "InAppInitResult_J", sPaid);
				break;
			case "InAppBuyItem_U":
				EngineHost.SendMessage(kReceiver, "InAppBuyItemResult_J", sPaid + ";" + args[0]);
				break;
			case "UTOJ_SetBadgeCount":
				badgeCount = Convert.ToInt32(args[0]);
				break;
			case "quitApplication":
				Application.Quit();
				break;
			default:
				Debug.Log("AndroidJavaObject.Call " + methodName);
				break;
			}
		}

		internal static void ResetStandIn()
		{
			badgeCount = 0;
			billingPaid = false;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}
	}
}
