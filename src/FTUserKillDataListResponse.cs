/*
 * Loads the player's kill data from the server reply and adds each entry to GamePlayer, without
 * the achievement checks that the end-of-play reply makes.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTUserKillDataListResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	private int m_nKillDataCount = 0;
	private STRUCT_KILLDATA[] m_tKillData;

	//===============================================================
	public FTUserKillDataListResponse()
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
	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		
		if(m_strSuccess=="true") {
			// The declared count sizes the array; each index must exist in ft_user_killdata or the
			// indexer throws and Command records an error.
			m_nKillDataCount = int.Parse(m_json["ft_user_killdata_count"].ToString());
			m_tKillData = new STRUCT_KILLDATA[m_nKillDataCount];

			for(int n=0; n<m_tKillData.Length; ++n) {
				m_tKillData[n] = new STRUCT_KILLDATA();
				m_tKillData[n].nUserUID = int.Parse(m_json["ft_user_killdata"][n]["user_uid"].ToString());
				m_tKillData[n].nNPCID = int.Parse(m_json["ft_user_killdata"][n]["npc_id"].ToString());
				m_tKillData[n].nNPCCount = int.Parse(m_json["ft_user_killdata"][n]["npc_count"].ToString());

				// Entries are added in reply order; how repeated NPC ids combine is left to
				// AddKillData.
				MainApp.instance.GamePlayer.AddKillData(m_tKillData[n]);
			}
		}
		else {
			DGDEFINE.LOG("FTUserKillDataListResponse, HandleXml Value Error");
		}
	}
}
