/*
 * Sends game log lines to Unity's Debug.Log and turns the user record of a server answer into a
 * STRUCT_USERDATA. Every numeric field goes through ToInt, which parses the JSON value's text.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Game-wide helpers: the log, and the user record in the game server's answers.
/// </summary>
public static class DGDEFINE
{
	public static void LOG(object message)
	{
		// A JsonData message is logged as its JSON text rather than as the object itself; any
		// other message goes to Debug.Log unchanged.
		Debug.Log((message is JsonData) ? (message as JsonData).ToJson() : message);
	}

	/// <summary>
	/// Reads the answer's "ft_user" record; an answer without one gives empty user data.
	/// </summary>
	public static STRUCT_USERDATA JsonToStructFTUser(JsonData json)
	{
		STRUCT_USERDATA tUserData = new STRUCT_USERDATA();
		if (!json.ContainsKey("ft_user"))
		{
			return tUserData;
		}

		JsonData xUser = json["ft_user"];
		tUserData.nUserUID = ToInt(xUser, "user_uid");
		tUserData.nLoginDate = ToInt(xUser, "login_date");
		tUserData.nLogoutDate = ToInt(xUser, "logout_date");
		tUserData.nRegisterDate = ToInt(xUser, "register_date");
		tUserData.nLanguageCode = ToInt(xUser, "language_code");
		tUserData.nUserBestScore = ToInt(xUser, "best_score");
		tUserData.nUserRanking = ToInt(xUser, "ranking");
		tUserData.nUserCombo = ToInt(xUser, "best_combo");
		tUserData.nLoginCount = ToInt(xUser, "login_count");
		tUserData.nPlayCount = ToInt(xUser, "play_count");
		tUserData.nBgmOption = ToInt(xUser, "bgm_option");
		tUserData.nSoundOption = ToInt(xUser, "sound_option");
		tUserData.nAPPReviewFlag = ToInt(xUser, "app_review_flag");
		// Only "ft_user" is checked with ContainsKey; the keys inside the record are read without
		// one.
		tUserData.strGoogleID = xUser["google_id"].ToString();
		tUserData.strGoogleNickname = xUser["google_nickname"].ToString();
		tUserData.strGoogleImageURL = xUser["google_image_url"].ToString();
		tUserData.strSessionID = xUser["session_id"].ToString();
		tUserData.strDeviceID = xUser["device_id"].ToString();
		tUserData.strUserPushID = xUser["user_push_id"].ToString();
		return tUserData;
	}

	static int ToInt(JsonData json, string strKey)
	{
		// Parsing the value's text accepts a number sent as a JSON string ("42") as well as one
		// sent as a number (42). Text that is not an integer throws FormatException, and a value
		// beyond the int range throws OverflowException.
		return int.Parse(json[strKey].ToString());
	}
}
