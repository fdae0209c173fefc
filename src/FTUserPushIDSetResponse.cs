/*
 * Parses the push id reply into a success flag, an error code and, on success only, the returned
 * user record; nothing is copied to GamePlayer.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTUserPushIDSetResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	private STRUCT_USERDATA m_tSNSUser = new STRUCT_USERDATA();

	//===============================================================
	public FTUserPushIDSetResponse()
	{
	}

	public string strSuccess
	{
		get { return m_strSuccess; }
	}
	
	//===============================================================
	public int nErrorCode
	{
		get{ return m_nErrorCode; }
	}
	
	//===============================================================
	public STRUCT_USERDATA tSNSUser
	{
		get{ return m_tSNSUser; }
	}

	//===============================================================
	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		// error is read before the success check, so it must be present even on success.
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		// Any value but the exact string "true" logs and keeps the default record.
		if(m_strSuccess=="true") {
			m_tSNSUser = DGDEFINE.JsonToStructFTUser(m_json);
		}
		else {
			DGDEFINE.LOG("FTUserPushIDSetResponse, HandleXml Value Error");
		}
	}
}
