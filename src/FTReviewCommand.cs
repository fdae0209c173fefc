/*
 * Sends the review-flag update for the current player, using the stored session id and user id as
 * the two path segments.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTReviewCommand : CertificationRequiredCommand
{
	public FTReviewCommand() 
		: base("ft_user/app_review_flag_update/")
	{
	}

	public override Response CreateResponse()
	{
		return new FTReviewResponse();
	}

	protected override string MakeRequestXml()
	{
		string sSession = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string sXML = base.MakeRequestXml();

		sXML  = "ft_user/app_review_flag_update/" + sSession
			+ "/" + nUserUID
			;

		DGDEFINE.LOG(m_sCommand);
		return sXML;
	}
}
