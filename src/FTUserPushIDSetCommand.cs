/*
 * Registers strUserPushID, set by the caller before Send, for the current player as the third path
 * segment after session id and user id.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTUserPushIDSetCommand : CertificationRequiredCommand
{
	public string strUserPushID = string.Empty;

	public FTUserPushIDSetCommand()
		: base("ft_user/pushid_set")
	{
	}

	public override Response CreateResponse()
	{
		return new FTUserPushIDSetResponse();
	}

	protected override string MakeRequestXml()
	{
		string sSession = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string sXML = base.MakeRequestXml();

		// The push id is appended as given, with no escaping.
		sXML  = "ft_user/pushid_set/" + sSession
			+ "/" + nUserUID
			+ "/" + strUserPushID
			;

		DGDEFINE.LOG(m_sCommand);
		return sXML;
	}
}
