/*
 * Tracks a running score. OnAddScore adds to a stored total and shows both the new total and the
 * last gain, and ReSetScore clears them. GetTotalScore returns the stored total, while
 * GetCurrentScore reads the gain back from its label.
 */
using UnityEngine;

public class UILayerScore : GLUILayer
{
	//-----------------------------------------------------------------
	// 멤버 변수 선언
	private GLUISprite	m_sprScoreBG;
	private GLUILabel	m_labelTotalScore;
	private GLUILabel	m_labelScore;
	private int			m_nTotalScore;
	//-----------------------------------------------------------------
	// 초기화
	protected override void OnAwake()
	{		
		base.OnAwake();
		m_nTotalScore = 0;
		
		if(m_sprScoreBG == null)
		{
			m_sprScoreBG = GLUISprite.Create();
			m_sprScoreBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"),"board_inplay_scorebar");
			m_sprScoreBG.SetPosition(0,70);
			AddChild(m_sprScoreBG);
		}

		if(m_labelTotalScore == null)
		{
	        m_labelTotalScore = GLUILabel.Create();
	        m_labelTotalScore.text = string.Empty;
	        m_labelTotalScore.fontSize = 70;
			// Right-bottom anchors at x 340 make both numbers grow leftward, keeping their last
			// digits lined up.
			m_labelTotalScore.SetAnchor(1f, 0f);
			m_labelTotalScore.SetPosition(340f,85f);
			// Replaces the empty text set above so the total shows zero from the start.
			m_labelTotalScore.text = "0";
	        AddChild(m_labelTotalScore);
		}

		if(m_labelScore == null)
		{
	        m_labelScore = GLUILabel.Create();
	        m_labelScore.text = string.Empty;
	        m_labelScore.fontSize = 60;
			m_labelScore.SetPosition(340f,0f);
			m_labelScore.SetAnchor(1f, 0f);
			m_labelScore.color = DGUTIL.ToColor("ffdc4e");
	        AddChild(m_labelScore);
		}
	}

	public int GetTotalScore()
	{
		return m_nTotalScore;
	}

	public void OnAddScore(int nValue)
	{
		m_nTotalScore += nValue;
		// E.g. a total of 120 plus 30 shows "+30" here and "150" below; a negative gain shows as
		// "+-5".
		m_labelScore.text = string.Format("+{0}",nValue);
		m_labelTotalScore.text = m_nTotalScore.ToString();
	}
	
	public void ReSetScore()
	{
		m_nTotalScore = 0;
		m_labelScore.text = string.Empty;
		m_labelTotalScore.text = "0";
	}

	/// <summary>
	/// Parses the label text, leading plus included; an empty label, before any score or after
	/// ReSetScore, gives 0.
	/// </summary>
	public int GetCurrentScore()
	{
		int nScore;
		// A gain shown as "+-5" does not parse, so the result is 0, not -5.
		int.TryParse(m_labelScore.text, out nScore);
		return nScore;
	}
	
	//-----------------------------------------------------------------
	// 제작
	public static UILayerScore Create()
	{
		return GLUtil.CreateComponent<UILayerScore>();
	}
}
