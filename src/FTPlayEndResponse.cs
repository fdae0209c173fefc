/*
 * Applies the server's end-of-play result to the local player. On success it compares the returned
 * user record with the stored one to pick which achievements and leaderboard entries to submit,
 * then replaces the stored record. It then walks the returned kill data, checking each NPC against
 * the player's stored entry before adding it. The comparisons run before the stored values change,
 * since they need the old values.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTPlayEndResponse : Response
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode = 0;

	private int m_nCurrentScore = 0;

	private int m_nKillDataCount = 0;
	private STRUCT_KILLDATA[] m_tKillData;

	private STRUCT_USERDATA m_tUserData = new STRUCT_USERDATA();

	//===============================================================
	public FTPlayEndResponse()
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
	public int nCurrentScore
	{
		get { return m_nCurrentScore; }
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
		m_nErrorCode = int.Parse(m_json["error"].ToString());
		
		if(m_strSuccess=="true") {
			m_tUserData = DGDEFINE.JsonToStructFTUser(m_json);
			
			// Only a record for the signed-in player is applied: a zero uid or another user's uid
			// leaves GamePlayer untouched, though the kill data below is still processed.
			if(m_tUserData.nUserUID>0 && m_tUserData.nUserUID==MainApp.instance.GamePlayer.tUserData.nUserUID) {
				// Example: stored best 900, returned 1200, so achievement 5 and the best-score
				// board get 1200; a returned 900 skips both.
				if(m_tUserData.nUserBestScore>MainApp.instance.GamePlayer.tUserData.nUserBestScore) {
					Singleton<SpecManager>.Instance.CheckAchievement(5, 0, m_tUserData.nUserBestScore);
					Singleton<GooglePlayManager>.Instance.RegisterLeaderBoard("USER_BESTSCORE", m_tUserData.nUserBestScore);	// Best score
				}

				if(m_tUserData.nUserCombo>MainApp.instance.GamePlayer.tUserData.nUserCombo) {
					Singleton<SpecManager>.Instance.CheckAchievement(4, 0, m_tUserData.nUserCombo);
					Singleton<GooglePlayManager>.Instance.RegisterLeaderBoard("USER_MAXCOMBO", m_tUserData.nUserCombo);				// Max Combo
				}

				// Play count is submitted on every matching reply, with no comparison.
				Singleton<SpecManager>.Instance.CheckAchievement(3, 0, m_tUserData.nPlayCount);
				Singleton<GooglePlayManager>.Instance.RegisterLeaderBoard("USER_PLAYCOUNT", m_tUserData.nPlayCount);					// Play count

				// Replaced last so the comparisons above see the previous values.
				MainApp.instance.GamePlayer.tUserData = m_tUserData;
			}
			m_nCurrentScore = int.Parse(m_json["current_score"].ToString());

			m_nKillDataCount = int.Parse(m_json["ft_user_killdata_count"].ToString());
			m_tKillData = new STRUCT_KILLDATA[m_nKillDataCount];

			bool bRegisterKillCount = false;
			// A count of 0 gives an empty array and no submissions; a count larger than the
			// ft_user_killdata list makes the indexer throw, which Command reports as an error.
			for(int n=0; n<m_tKillData.Length; ++n) {
				m_tKillData[n] = new STRUCT_KILLDATA();
				m_tKillData[n].nUserUID = int.Parse(m_json["ft_user_killdata"][n]["user_uid"].ToString());
				m_tKillData[n].nNPCID = int.Parse(m_json["ft_user_killdata"][n]["npc_id"].ToString());
				m_tKillData[n].nNPCCount = int.Parse(m_json["ft_user_killdata"][n]["npc_count"].ToString());

				// Looked up before AddKillData below. Example: stored 10 kills of NPC 3, returned
				// 14, so achievement 2 is checked for NPC 3 and the flag is set; returned 10 does
				// nothing.
				STRUCT_KILLDATA pastKilldata = MainApp.instance.GamePlayer.GetKillData(m_tKillData[n].nNPCID);
				if(pastKilldata==null) {
					Singleton<SpecManager>.Instance.CheckAchievement(2, m_tKillData[n].nNPCID, m_tKillData[n].nNPCCount);
					bRegisterKillCount = true;
				}
				else if(pastKilldata!=null && pastKilldata.nNPCID>0 && pastKilldata.nNPCID==m_tKillData[n].nNPCID
				&& m_tKillData[n].nNPCCount>pastKilldata.nNPCCount) {
					Singleton<SpecManager>.Instance.CheckAchievement(2, m_tKillData[n].nNPCID, m_tKillData[n].nNPCCount);
					bRegisterKillCount = true;
				}

				MainApp.instance.GamePlayer.AddKillData(m_tKillData[n]);
			}

			// Set if any NPC was new or increased; the play's kill count and the new total are
			// then submitted once.
			if(bRegisterKillCount==true) {
				Singleton<GooglePlayManager>.Instance.RegisterLeaderBoard("USER_KILLCOUNT", MainApp.instance.GamePlayer.tPlayData.GetKillCont());		// Kill count in this play
				Singleton<SpecManager>.Instance.CheckAchievement(2, 0, MainApp.instance.GamePlayer.GetTotalKillCount());
				Singleton<GooglePlayManager>.Instance.RegisterLeaderBoard("USER_TOTALKILLCOUNT", MainApp.instance.GamePlayer.GetTotalKillCount());	// Kill count all
			}
		}
		else {
			DGDEFINE.LOG("FTPlayEndResponse, HandleXml Value Error");
		}
	}
}
