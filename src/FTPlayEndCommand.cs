/*
 * Reports the end of a play by sending the session id, user id, total score, max combo and kill
 * data of the current GamePlayer as path segments.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTPlayEndCommand : CertificationRequiredCommand
{
	public FTPlayEndCommand() 
		: base("ft_play/play_end")
	{
	}

	public override Response CreateResponse()
	{
		return new FTPlayEndResponse();
	}

	protected override string MakeRequestXml()
	{
		string sSession = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		int nFinalScore = MainApp.instance.GamePlayer.tPlayData.GetTotalScore();
		int nFinalCombo = MainApp.instance.GamePlayer.tPlayData.GetMaxCombo();

		string sKillData = MainApp.instance.GamePlayer.tPlayData.GetKillDataString();
		// Only the kill data string is URL-escaped; the other segments are the session id and
		// plain numbers.
		sKillData = WWW.EscapeURL(sKillData, System.Text.Encoding.UTF8);

		string sXML = base.MakeRequestXml();

		sXML  = "ft_play/play_end/" + sSession
			+ "/" + nUserUID
			+ "/" + nFinalScore
			+ "/" + nFinalCombo
			+ "/" + sKillData
		;

		DGDEFINE.LOG(m_sCommand);
		return sXML;
	}
}
