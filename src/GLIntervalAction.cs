using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An action that a node runs over time. Running actions are stepped once a frame by the
/// application; an action stops with the node that ran it. Finished is raised when it ends by
/// itself, not when it is stopped.
/// </summary>
public class GLIntervalAction
{
	static readonly List<GLIntervalAction> s_listRunning = new List<GLIntervalAction>();

	protected GLUINode m_owner;
	protected float m_fDuration;
	protected float m_fElapsed;
	protected bool m_bRunning;
	protected int m_nUserTag;

	public event EventHandler Finished;

	public virtual float duration
	{
		get { return m_fDuration; }
	}

	public virtual bool running
	{
		get { return m_bRunning; }
	}

	public virtual int userTag
	{
		get { return m_nUserTag; }
		set { m_nUserTag = value; }
	}

	/// <summary>
	/// Starts the action again from its beginning.
	/// </summary>
	internal void Run(GLUINode owner)
	{
		Stop();
		m_owner = owner;
		m_fElapsed = 0f;
		m_bRunning = true;
		s_listRunning.Add(this);
		OnStart();
	}

	public virtual void Stop()
	{
		m_bRunning = false;
		s_listRunning.Remove(this);
	}

	protected virtual void OnStart()
	{
	}

	/// <summary>
	/// Advances the action; the factor goes from 0 to 1 over the duration.
	/// </summary>
	protected virtual void Step(float fDelta)
	{
		m_fElapsed += fDelta;
		float fFactor = (m_fDuration > 0f) ? Mathf.Clamp01(m_fElapsed / m_fDuration) : 1f;
		OnUpdate(fFactor);
		if (fFactor >= 1f)
		{
			Finish();
		}
	}

	protected virtual void OnUpdate(float fFactor)
	{
	}

	protected virtual void Finish()
	{
		Stop();
		if (Finished != null)
		{
			Finished(this, EventArgs.Empty);
		}
	}

	internal static void UpdateRunning(float fDelta)
	{
		foreach (GLIntervalAction action in s_listRunning.ToArray())
		{
			if (!action.m_bRunning)
			{
				continue;
			}
			if (action.m_owner == null)
			{
				action.Stop();
				continue;
			}
			action.Step(fDelta);
		}
	}
}
