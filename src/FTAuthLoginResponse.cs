/*
 * Parses the login reply into a success flag, a user record and the server time.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTAuthLoginResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nServerTime = 0;
	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();

	//===============================================================
	public FTAuthLoginResponse()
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
	public int nServerTime
	{
		get { return m_nServerTime; }
	}

	//===============================================================
	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_tUserData = DGDEFINE.JsonToStructFTUser(m_json);
		// All three fields are read without checking issuccess, so a reply lacking server_time or
		// holding non-numeric text throws and Command records kResult_Error.
		m_nServerTime = int.Parse(m_json["server_time"].ToString());
	}
}
