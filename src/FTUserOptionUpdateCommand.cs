/*
 * Sends the current player's two sound options as 0 or 1 path segments after the session id and
 * user id.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTUserOptionUpdateCommand : CertificationRequiredCommand
{
	public string strGoogleID = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;

	public FTUserOptionUpdateCommand()
		: base("ft_authentication/option_update/")
	{
	}

	public override Response CreateResponse()
	{
		return new FTUserOptionUpdateResponse();
	}

	protected override string MakeRequestXml()
	{
		string sSession = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		int nBgmOption = 0;
		int nSoundOption = 0;
		// Each flag maps true to 1 and false to 0, so flags true and false end the path with /1/0;
		// bSoundFlag needs at least two entries.
		if(Singleton<ConfigManager>.Instance.bSoundFlag[0]) nBgmOption = 1;
		if(Singleton<ConfigManager>.Instance.bSoundFlag[1]) nSoundOption = 1;

		string sXML = base.MakeRequestXml();

		sXML  = "ft_user/option_update/" + sSession
			+ "/" + nUserUID
			+ "/" + nBgmOption
			+ "/" + nSoundOption
			;

		DGDEFINE.LOG(m_sCommand);
		return sXML;
	}
}
