using System;

/// <summary>
/// A screen or dialog that opens on top of the current scene's popup layer. It takes every touch
/// that reaches it, so nothing under it is touched, and closing it destroys it.
/// </summary>
public class GLUIPopup : GLUILayer
{
	protected int m_nResult;

	public event EventHandler Closed;

	public virtual int result
	{
		get { return m_nResult; }
	}

	public virtual void Open()
	{
		GLApplication.current.scene.popupLayer.AddChild(this);
	}

	public virtual void Close(int nResult)
	{
		m_nResult = nResult;
		if (m_parent != null)
		{
			m_parent.RemoveChild(this, true);
		}
		else
		{
			Destroy(gameObject);
		}
		if (Closed != null)
		{
			Closed(this, EventArgs.Empty);
		}
	}

	protected override bool OnTouchBegan(GLTouchInfo touchInfo)
	{
		base.OnTouchBegan(touchInfo);
		return true;
	}
}
