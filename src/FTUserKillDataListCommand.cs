/*
 * Asks for the current player's kill data list, built from the stored session id and user id.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTUserKillDataListCommand : CertificationRequiredCommand
{
	public FTUserKillDataListCommand() 
		: base("ft_user/killdata_list")
	{
	}

	public override Response CreateResponse()
	{
		return new FTUserKillDataListResponse();
	}

	protected override string MakeRequestXml()
	{
		string sSession = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string sXML = base.MakeRequestXml();

		// Example: session abc and uid 7 give the path ft_user/killdata_list/abc/7.
		sXML  = "ft_user/killdata_list/" + sSession
			+ "/" + nUserUID
			;

		DGDEFINE.LOG(m_sCommand);
		return sXML;
	}
}
