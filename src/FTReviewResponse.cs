/*
 * Parses the review flag reply and, on success, stores the returned user record both here and as
 * the player's current user data.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTReviewResponse : Response
{
	private string m_strSuccess = string.Empty;
	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();

	//===============================================================
	public FTReviewResponse()
	{
	}

	public string strSuccess
	{
		get { return m_strSuccess; }
	}

	//===============================================================
	public STRUCT_USERDATA tUserData
	{
		get{ return m_tUserData; }
	}

	//===============================================================
	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		// Only the exact string "true" updates GamePlayer; any other value leaves the stored
		// record unchanged.
		if(m_strSuccess=="true") {
			m_tUserData = DGDEFINE.JsonToStructFTUser(m_json);
			MainApp.instance.GamePlayer.tUserData = m_tUserData;
		}
	}
}
