/*
 * Wraps a TextMesh added in OnAwake. Changes to text, font size or character size resize the node
 * from the renderer's local bounds. The shown color is the label's color times the node's final
 * color, so an ancestor's opacity fades the text.
 */
using UnityEngine;

/// <summary>
/// A node that shows text through the engine's TextMesh. Its content size is the size of the
/// text.
/// </summary>
public class GLUILabel : GLUINode
{
	protected TextMesh m_textMesh;
	protected Color m_tColor = Color.white;
	protected bool m_bOutline;
	protected Color m_tOutlineColor = Color.black;
	protected float m_fOutlineOffset = 1f;

	public virtual TextAlignment alignment
	{
		get { return m_textMesh.alignment; }
		set { m_textMesh.alignment = value; }
	}

	public virtual float characterSize
	{
		get { return m_textMesh.characterSize; }
		set
		{
			m_textMesh.characterSize = value;
			UpdateContentSize();
		}
	}

	public virtual Color color
	{
		get { return m_tColor; }
		set
		{
			m_tColor = value;
			UpdateTextColor();
		}
	}

	public virtual Font font
	{
		get { return m_textMesh.font; }
		set { m_textMesh.font = value; }
	}

	public virtual int fontSize
	{
		get { return m_textMesh.fontSize; }
		set
		{
			m_textMesh.fontSize = value;
			UpdateContentSize();
		}
	}

	public virtual FontStyle fontStyle
	{
		get { return m_textMesh.fontStyle; }
		set { m_textMesh.fontStyle = value; }
	}

	public virtual bool isOutline
	{
		get { return m_bOutline; }
		set { m_bOutline = value; }
	}

	public virtual Color outlineColor
	{
		get { return m_tOutlineColor; }
		set { m_tOutlineColor = value; }
	}

	public virtual float outlineOffset
	{
		get { return m_fOutlineOffset; }
		set { m_fOutlineOffset = value; }
	}

	public virtual string text
	{
		get { return m_textMesh.text; }
		set
		{
			// Null is stored as empty text.
			m_textMesh.text = value ?? string.Empty;
			UpdateContentSize();
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		m_textMesh = gameObject.AddComponent<TextMesh>();
		m_textMesh.font = GLFontUtil.GetDefaultFont();
		// Applies the label's color times the current final color before the label has a parent.
		UpdateTextColor();
	}

	protected override void OnNodeFinalColorChanged()
	{
		UpdateTextColor();
	}

	protected virtual void UpdateContentSize()
	{
		// The content size follows the drawn text's bounds; DGUTIL.StringSetSize relies on this
		// when it sets candidate lines and reads contentSize.x.
		contentSize = GetComponent<Renderer>().localBounds.size;
	}

	protected virtual void UpdateTextColor()
	{
		// The multiplication is per channel: a white label under an ancestor with opacity 0.5 gets
		// alpha 0.5.
		m_textMesh.color = m_tColor * nodeFinalColor;
	}

	public static GLUILabel Create()
	{
		return GLUtil.CreateComponent<GLUILabel>();
	}
}
