/*
 * Root UI scene sized to the virtual screen. It holds a common layer for main content and a popup
 * color layer added after it; the popup layer's backdrop is dimmed every frame while it holds any
 * popup.
 */
using UnityEngine;

public class MainScene : GLUIScene
{
	/////////////////////////////////////////////////////////////////////
	// local

	GLUILayer m_appMain;

	public GLUILayer AppMain
	{
		get
		{
			return m_appMain;
		}
	}

	protected override void OnAwake()
	{
		contentSize = GLScreen.virtualSize;
		
		GLUILayer appMainLayer = GLUILayer.Create(contentSize);
		AddChild(appMainLayer);
		m_commonLayer = appMainLayer;
		
		GLUIColorLayer popupLayer = GLUIColorLayer.Create(contentSize, new Color(0.0f, 0.0f, 0.0f, 0.0f));
		AddChild(popupLayer);
		m_popupLayer = popupLayer;

		clipped = true;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();

		if(m_popupLayer == null)
			return;

		if(m_popupLayer is GLUIColorLayer)
		{
			GLUIColorLayer tempPopupLayer = m_popupLayer as GLUIColorLayer;
			if(m_popupLayer.childrenCount > 0)
			{
				// Any child in the popup layer gives a 50% black backdrop; with no children the
				// backdrop is fully transparent.
				tempPopupLayer.fillColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
			}
			else
			{
				tempPopupLayer.fillColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			}
		
		}
	}

	/////////////////////////////////////////////////////////////////////
	// AppMain

	void SetAppMain(GLUILayer appMain)
	{
		// A null layer throws, and passing the current layer returns without change; otherwise the
		// old layer is removed from the common layer before the new one is added.
		if(appMain == null)
		{
			throw new System.ArgumentNullException();
		}

		if(appMain == m_appMain) return;

		RemoveCommon(m_appMain, true);
		MainApp.DestroyImmediate(m_appMain);
		m_appMain = null;
		MainApp.Destroy(m_appMain);
		
		AddCommon(appMain);
		
		m_appMain = appMain;
	}

	/////////////////////////////////////////////////////////////////////
	// implementation

	public static MainScene Create()
	{
		return GLUtil.CreateComponent<MainScene>();
	}
}
