/*
 * Parses the version check reply: a success flag, an error code and, on success only, the version
 * string.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTAuthVersionCodeResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;
	private string m_strVersion = "0.000";

	//===============================================================
	public FTAuthVersionCodeResponse()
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
	public string strVersion
	{
		get { return m_strVersion; }
	}

	//===============================================================
	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		// error is parsed before the success check, so the key must be present on every reply or
		// the lookup or int.Parse throws.
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		
		// Only the exact string "true" counts as success; otherwise m_strVersion keeps its default
		// "0.000".
		if(m_strSuccess=="true") {
			m_strVersion = m_json["version_code"].ToString();
		}
	}
}
