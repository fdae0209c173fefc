using UnityEngine;

/// <summary>
/// A node that holds other nodes and can take touches.
/// </summary>
public class GLUILayer : GLUINode
{
	public static GLUILayer Create(Vector2 contentSize)
	{
		GLUILayer layer = GLUtil.CreateComponent<GLUILayer>();
		layer.contentSize = contentSize;
		return layer;
	}
}
