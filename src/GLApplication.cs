using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the app's main behaviour. Each frame it hands the touches to its scene (a touch whose
/// beginning a layer took goes on to that layer), steps the running actions, and raises the
/// finished HTTP requests' Completed.
/// </summary>
public class GLApplication : GLMonoBehaviour
{
	static GLApplication s_current;

	protected GLUIScene m_scene;
	protected Dictionary<int, GLUINode> m_touchHandlers = new Dictionary<int, GLUINode>();

	public static GLApplication current
	{
		get { return s_current; }
	}

	public virtual GLUIScene scene
	{
		get { return m_scene; }
		set { m_scene = value; }
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		s_current = this;
	}

	protected virtual void Update()
	{
		DispatchTouches();
		GLIntervalAction.UpdateRunning(Time.deltaTime);
		GLHttpRequest.DispatchCompleted();
	}

	protected virtual void DispatchTouches()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			GLTouch tTouch = new GLTouch(Input.GetTouch(i));
			GLUINode handler;
			if (tTouch.phase == TouchPhase.Began)
			{
				handler = (m_scene != null) ? m_scene.DispatchTouchBegan(tTouch) : null;
				if (handler != null)
				{
					m_touchHandlers[tTouch.fingerId] = handler;
				}
			}
			else if (m_touchHandlers.TryGetValue(tTouch.fingerId, out handler))
			{
				if (tTouch.phase == TouchPhase.Ended || tTouch.phase == TouchPhase.Canceled)
				{
					m_touchHandlers.Remove(tTouch.fingerId);
				}
				if (handler != null)
				{
					handler.DispatchTouch(tTouch);
				}
			}
		}
	}
}
