/*
 * Each step places the target at its start position plus delta times the progress factor; delta
 * (100,0) at factor 0.5 puts it 50 to the right.
 */
using UnityEngine;

/// <summary>
/// Moves a node by a distance over a duration.
/// </summary>
public class GLMoveBy : GLIntervalAction
{
	protected GLUINode m_target;
	protected Vector2 m_tDelta;
	protected Vector2 m_tStartPosition;

	protected override void OnStart()
	{
		// The start is read when the action runs, not at Create, so the move is relative to where
		// the node is then.
		m_tStartPosition = m_target.position;
	}

	protected override void OnUpdate(float fFactor)
	{
		m_target.position = m_tStartPosition + m_tDelta * fFactor;
	}

	public static GLMoveBy Create(GLUINode target, float fDuration, Vector2 delta)
	{
		return new GLMoveBy() { m_target = target, m_fDuration = fDuration, m_tDelta = delta };
	}
}
