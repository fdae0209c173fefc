using UnityEngine;

/// <summary>
/// A bar that fills its width by a rate, with an optional label over its middle.
/// </summary>
public class GLUIGaugeBar : GLUILayer
{
	protected GLUIColorLayer m_bar;
	protected GLUILabel m_label;

	public virtual GLUILabel label
	{
		get { return m_label; }
	}

	public virtual void SetRate(int nValue, int nMax)
	{
		float fRate = (nMax > 0) ? Mathf.Clamp01((float)nValue / nMax) : 0f;
		m_bar.SetContentSize(contentSize.x * fRate, contentSize.y);
	}

	public static GLUIGaugeBar Create(Vector2 size, Color barColor, bool bShowLabel)
	{
		GLUIGaugeBar gauge = GLUtil.CreateComponent<GLUIGaugeBar>();
		gauge.contentSize = size;

		gauge.m_bar = GLUIColorLayer.Create(new Vector2(0f, size.y), barColor);
		gauge.AddChild(gauge.m_bar);

		gauge.m_label = GLUILabel.Create();
		gauge.m_label.SetAnchor(0.5f, 0.5f);
		gauge.m_label.SetPosition(size.x / 2f, size.y / 2f);
		gauge.m_label.visible = bShowLabel;
		gauge.AddChild(gauge.m_label);
		return gauge;
	}
}
