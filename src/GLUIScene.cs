/// <summary>
/// The root layer of a screen: a common layer for the app's main layers, and a popup layer on top
/// of it where popups open.
/// </summary>
public class GLUIScene : GLUILayer
{
	protected GLUILayer m_commonLayer;
	protected GLUILayer m_popupLayer;

	public virtual GLUILayer popupLayer
	{
		get { return m_popupLayer; }
	}

	public virtual void AddCommon(GLUILayer layer)
	{
		m_commonLayer.AddChild(layer);
	}

	public virtual void RemoveCommon(GLUILayer layer, bool bDestroy)
	{
		m_commonLayer.RemoveChild(layer, bDestroy);
	}
}
