/*
 * Step fires the callback once for each interval that has passed, so a long frame can fire several
 * calls at once.
 */
using System;

/// <summary>
/// Calls back every interval seconds, nRepeatCount times (0: for ever), then finishes.
/// </summary>
public class GLTimer : GLIntervalAction
{
	protected Action<GLTimer> m_callback;
	protected float m_fInterval;
	protected int m_nRepeatCount;
	protected int m_nFiredCount;

	protected override void OnStart()
	{
		m_nFiredCount = 0;
	}

	protected override void Step(float fDelta)
	{
		m_fElapsed += fDelta;
		// The n-th call waits for n times the interval: with interval 0.5, a 1.2 s frame fires two
		// calls. m_bRunning is checked again because the callback can stop the timer.
		while (m_bRunning && m_fElapsed >= (m_nFiredCount + 1) * m_fInterval
		       && (m_nRepeatCount == 0 || m_nFiredCount < m_nRepeatCount))
		{
			m_nFiredCount++;
			m_callback(this);
		}
		if (m_bRunning && m_nRepeatCount > 0 && m_nFiredCount >= m_nRepeatCount)
		{
			Finish();
		}
	}

	public static GLTimer Create(Action<GLTimer> callback, float fInterval, int nRepeatCount)
	{
		// The duration is interval times count, 0 for an endless timer; this Step does not read
		// it.
		return new GLTimer() { m_callback = callback, m_fInterval = fInterval, m_nRepeatCount = nRepeatCount, m_fDuration = fInterval * nRepeatCount };
	}
}
