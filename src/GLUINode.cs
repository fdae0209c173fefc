using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every GL UI node. A node has a content size with its origin at the bottom-left, an
/// anchor point given as a fraction of that size, a scale, and a position: where the anchor point
/// sits in the parent's content space. Children are drawn after their parent and offered touches
/// before it, the last added first. A node's game object follows these values at once; its
/// per-frame work runs in LateUpdate, since several nodes declare an Update of their own.
/// </summary>
public class GLUINode : GLMonoBehaviour
{
	protected Vector2 m_tPosition = Vector2.zero;
	protected float m_fPositionZ;
	protected Vector2 m_tAnchor = Vector2.zero;
	protected Vector2 m_tContentSize = Vector2.zero;
	protected Vector2 m_tScale = new Vector2(1f, 1f);
	protected bool m_bVisible = true;
	protected bool m_bClipped;
	protected bool m_bFinalClipped;
	protected Rect m_tFinalClipRect;
	protected float m_fNodeOpacity = 1f;
	protected Color m_tNodeFinalColor = Color.white;
	protected bool m_bTouchEnabled = true;
	protected int m_nUserTag;
	protected GLUINode m_parent;
	protected List<GLUINode> m_children = new List<GLUINode>();

	public event EventHandler BoundingSizeChanged;
	public event EventHandler ContentResize;

	#region Properties

	public virtual Vector2 anchor
	{
		get { return m_tAnchor; }
		set
		{
			m_tAnchor = value;
			UpdateTransform();
		}
	}

	/// <summary>
	/// The scaled content's rect in the parent's content space.
	/// </summary>
	public virtual Rect boundingRect
	{
		get
		{
			Vector2 tSize = boundingSize;
			return new Rect(m_tPosition.x - m_tAnchor.x * tSize.x, m_tPosition.y - m_tAnchor.y * tSize.y, tSize.x, tSize.y);
		}
	}

	public virtual Vector2 boundingSize
	{
		get { return Vector2.Scale(m_tContentSize, m_tScale); }
	}

	public virtual int childrenCount
	{
		get { return m_children.Count; }
	}

	/// <summary>
	/// A clipped node and everything under it are cut to the node's rect.
	/// </summary>
	public virtual bool clipped
	{
		get { return m_bClipped; }
		set
		{
			if (m_bClipped == value)
			{
				return;
			}
			m_bClipped = value;
			UpdateFinalClip();
		}
	}

	public virtual Vector2 contentSize
	{
		get { return m_tContentSize; }
		set
		{
			if (m_tContentSize == value)
			{
				return;
			}
			m_tContentSize = value;
			UpdateTransform();
			OnContentResize();
			if (ContentResize != null)
			{
				ContentResize(this, EventArgs.Empty);
			}
			RaiseBoundingSizeChanged();
		}
	}

	/// <summary>
	/// The clip rect in world (virtual screen) space, when finally clipped.
	/// </summary>
	public virtual Rect finalClipRect
	{
		get { return m_tFinalClipRect; }
	}

	/// <summary>
	/// White with the product of this node's and its ancestors' opacities as alpha.
	/// </summary>
	public virtual Color nodeFinalColor
	{
		get { return m_tNodeFinalColor; }
	}

	public virtual float nodeOpacity
	{
		get { return m_fNodeOpacity; }
		set
		{
			m_fNodeOpacity = value;
			UpdateFinalColor();
		}
	}

	public virtual GLUINode parent
	{
		get { return m_parent; }
	}

	public virtual Vector2 position
	{
		get { return m_tPosition; }
		set
		{
			m_tPosition = value;
			UpdateTransform();
		}
	}

	public virtual float positionZ
	{
		get { return m_fPositionZ; }
		set
		{
			m_fPositionZ = value;
			UpdateTransform();
		}
	}

	/// <summary>
	/// A node that does not take touches keeps them from its children too.
	/// </summary>
	public virtual bool touchEnabled
	{
		get { return m_bTouchEnabled; }
		set
		{
			if (m_bTouchEnabled == value)
			{
				return;
			}
			m_bTouchEnabled = value;
			OnTouchEnabledChanged();
		}
	}

	/// <summary>
	/// Where the game object's transform sits, from the content origin, in content units.
	/// </summary>
	protected virtual Vector2 transformOffset
	{
		get { return Vector2.zero; }
	}

	public virtual int userTag
	{
		get { return m_nUserTag; }
		set { m_nUserTag = value; }
	}

	/// <summary>
	/// A hidden node's game object is inactive: it is not drawn, touched or updated.
	/// </summary>
	public virtual bool visible
	{
		get { return m_bVisible; }
		set
		{
			m_bVisible = value;
			gameObject.SetActive(value);
		}
	}

	#endregion

	#region Methods

	public virtual void AddChild(GLUINode child)
	{
		if (child == null)
		{
			throw new ArgumentNullException();
		}
		if (child.m_parent != null)
		{
			child.m_parent.RemoveChild(child, false);
		}
		child.m_parent = this;
		m_children.Add(child);
		GLUtil.SetParentTransform(child.transform, transform);
		child.UpdateTransform();
		child.UpdateFinalColor();
	}

	public virtual void RemoveChild(GLUINode child, bool bDestroy)
	{
		if (child == null || child.m_parent != this)
		{
			return;
		}
		m_children.Remove(child);
		child.m_parent = null;
		child.transform.parent = null;
		if (bDestroy)
		{
			Destroy(child.gameObject);
		}
		else
		{
			child.UpdateTransform();
			child.UpdateFinalColor();
		}
	}

	public virtual void RunAction(GLIntervalAction action)
	{
		action.Run(this);
	}

	public virtual bool ContainsPoint(Vector2 localPoint)
	{
		return localPoint.x >= 0 && localPoint.y >= 0 && localPoint.x < m_tContentSize.x && localPoint.y < m_tContentSize.y;
	}

	public virtual Vector2 ConvertToWorldSpace(Vector2 localPoint)
	{
		Rect tBounds = boundingRect;
		Vector2 tInParent = new Vector2(tBounds.x + localPoint.x * m_tScale.x, tBounds.y + localPoint.y * m_tScale.y);
		return (m_parent == null) ? tInParent : m_parent.ConvertToWorldSpace(tInParent);
	}

	public virtual Vector2 ConvertToNodeSpace(Vector2 worldPoint)
	{
		Vector2 tInParent = (m_parent == null) ? worldPoint : m_parent.ConvertToNodeSpace(worldPoint);
		Rect tBounds = boundingRect;
		return new Vector2((tInParent.x - tBounds.x) / m_tScale.x, (tInParent.y - tBounds.y) / m_tScale.y);
	}

	public virtual void SetAnchor(float x, float y)
	{
		anchor = new Vector2(x, y);
	}

	public virtual void SetContentSize(float width, float height)
	{
		contentSize = new Vector2(width, height);
	}

	public virtual void SetPosition(float x, float y)
	{
		position = new Vector2(x, y);
	}

	public virtual void SetScale(float x, float y)
	{
		if (m_tScale.x == x && m_tScale.y == y)
		{
			return;
		}
		m_tScale = new Vector2(x, y);
		UpdateTransform();
		RaiseBoundingSizeChanged();
	}

	/// <summary>
	/// Places the game object again, and the children, whose offset depends on this node's.
	/// </summary>
	protected virtual void InvalidateTransform()
	{
		UpdateTransform();
		foreach (GLUINode child in m_children)
		{
			child.UpdateTransform();
		}
	}

	protected virtual void UpdateTransform()
	{
		Rect tBounds = boundingRect;
		Vector2 tOffset = Vector2.Scale(transformOffset, m_tScale);
		Vector2 tParentOffset = (m_parent != null) ? m_parent.transformOffset : Vector2.zero;
		transform.localPosition = new Vector3(tBounds.x + tOffset.x - tParentOffset.x, tBounds.y + tOffset.y - tParentOffset.y, m_fPositionZ);
		transform.localScale = new Vector3(m_tScale.x, m_tScale.y, 1f);
		UpdateFinalClip();
	}

	protected virtual void UpdateFinalClip()
	{
		bool bParentClipped = (m_parent != null) && m_parent.m_bFinalClipped;
		Rect tRect = GLRectUtil.zero;
		if (m_bClipped)
		{
			Vector2 tMin = ConvertToWorldSpace(Vector2.zero);
			Vector2 tMax = ConvertToWorldSpace(m_tContentSize);
			tRect = new Rect(tMin.x, tMin.y, tMax.x - tMin.x, tMax.y - tMin.y);
			if (bParentClipped)
			{
				tRect = GLRectUtil.Intersect(tRect, m_parent.m_tFinalClipRect);
			}
		}
		else if (bParentClipped)
		{
			tRect = m_parent.m_tFinalClipRect;
		}

		bool bClippedChanged = (m_bClipped || bParentClipped) != m_bFinalClipped;
		bool bRectChanged = tRect != m_tFinalClipRect;
		m_bFinalClipped = m_bClipped || bParentClipped;
		m_tFinalClipRect = tRect;
		if (bClippedChanged)
		{
			OnFinalClippedChanged();
		}
		if (bRectChanged)
		{
			OnFinalClipRectChanged();
		}
		if (bClippedChanged || bRectChanged)
		{
			foreach (GLUINode child in m_children)
			{
				child.UpdateFinalClip();
			}
		}
	}

	protected virtual void UpdateFinalColor()
	{
		Color tParentColor = (m_parent != null) ? m_parent.m_tNodeFinalColor : Color.white;
		Color tFinalColor = tParentColor * new Color(1f, 1f, 1f, m_fNodeOpacity);
		if (tFinalColor == m_tNodeFinalColor)
		{
			return;
		}
		m_tNodeFinalColor = tFinalColor;
		OnNodeFinalColorChanged();
		foreach (GLUINode child in m_children)
		{
			child.UpdateFinalColor();
		}
	}

	protected virtual void RaiseBoundingSizeChanged()
	{
		if (BoundingSizeChanged != null)
		{
			BoundingSizeChanged(this, EventArgs.Empty);
		}
	}

	#endregion

	#region Touches

	/// <summary>
	/// Offers a new touch to this node's visible, touch-enabled subtree, topmost first, and tells
	/// which layer took it. A popup takes every touch that reaches it; other layers only those
	/// inside their content.
	/// </summary>
	internal GLUINode DispatchTouchBegan(GLTouch tTouch)
	{
		if (!m_bVisible || !m_bTouchEnabled)
		{
			return null;
		}
		for (int i = m_children.Count - 1; i >= 0; i--)
		{
			GLUINode handler = m_children[i].DispatchTouchBegan(tTouch);
			if (handler != null)
			{
				return handler;
			}
		}
		if (!(this is GLUILayer))
		{
			return null;
		}
		GLTouchInfo touchInfo = new GLTouchInfo(tTouch, ConvertToNodeSpace(tTouch.position));
		if (!(this is GLUIPopup) && !ContainsPoint(touchInfo.localPosition))
		{
			return null;
		}
		return OnTouchBegan(touchInfo) ? this : null;
	}

	/// <summary>
	/// Hands a later phase of a touch that this node took.
	/// </summary>
	internal void DispatchTouch(GLTouch tTouch)
	{
		GLTouchInfo touchInfo = new GLTouchInfo(tTouch, ConvertToNodeSpace(tTouch.position));
		if (tTouch.phase == TouchPhase.Ended)
		{
			OnTouchEnded(touchInfo);
		}
		else if (tTouch.phase == TouchPhase.Canceled)
		{
			OnTouchCanceled(touchInfo);
		}
		else
		{
			OnTouchMoved(touchInfo);
		}
	}

	protected virtual bool OnTouchBegan(GLTouchInfo touchInfo)
	{
		return false;
	}

	protected virtual void OnTouchMoved(GLTouchInfo touchInfo)
	{
	}

	protected virtual void OnTouchEnded(GLTouchInfo touchInfo)
	{
	}

	protected virtual void OnTouchCanceled(GLTouchInfo touchInfo)
	{
	}

	#endregion

	#region Overridables

	protected virtual void OnContentResize()
	{
	}

	protected virtual void OnTouchEnabledChanged()
	{
	}

	protected virtual void OnFinalClippedChanged()
	{
	}

	protected virtual void OnFinalClipRectChanged()
	{
	}

	protected virtual void OnNodeFinalColorChanged()
	{
	}

	protected virtual void OnUpdate()
	{
	}

	protected virtual void OnLateUpdate()
	{
	}

	protected override void OnDestroyed()
	{
		if (m_parent != null)
		{
			m_parent.m_children.Remove(this);
			m_parent = null;
		}
		base.OnDestroyed();
	}

	void LateUpdate()
	{
		OnUpdate();
		OnLateUpdate();
	}

	#endregion
}
