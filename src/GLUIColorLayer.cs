/*
 * Create builds the layer with GLUtil.CreateComponent, then sets its size and color. The color is
 * only stored, and defaults to transparent black.
 */
using UnityEngine;

/// <summary>
/// A layer filled with one color.
/// </summary>
public class GLUIColorLayer : GLUILayer
{
	protected Color m_tFillColor = new Color(0f, 0f, 0f, 0f);

	public virtual Color fillColor
	{
		get { return m_tFillColor; }
		set { m_tFillColor = value; }
	}

	public static GLUIColorLayer Create(Vector2 contentSize, Color fillColor)
	{
		GLUIColorLayer layer = GLUtil.CreateComponent<GLUIColorLayer>();
		layer.contentSize = contentSize;
		layer.fillColor = fillColor;
		return layer;
	}
}
