using System;

/// <summary>
/// Shows the frames of a sprite animation on a sprite at the animation's fps, loopCount times
/// (0: for ever), and finishes on the last frame.
/// </summary>
public class GLSpriteAnimate : GLIntervalAction
{
	protected GLUISprite m_target;
	protected GLSpriteAnimation m_animation;
	protected int m_nFrame;

	public virtual GLSpriteAnimation animation
	{
		get { return m_animation; }
	}

	public virtual int currentFrameIndex
	{
		get { return (m_animation.frameCount > 0) ? m_nFrame % m_animation.frameCount : 0; }
	}

	protected override void OnStart()
	{
		m_nFrame = 0;
		ShowFrame();
	}

	protected override void Step(float fDelta)
	{
		m_fElapsed += fDelta;
		int nTotal = m_animation.frameCount * m_animation.loopCount;
		int nFrame = (int)(m_fElapsed * m_animation.fps);
		if (m_animation.loopCount > 0 && nFrame >= nTotal)
		{
			m_nFrame = Math.Max(nTotal - 1, 0);
			ShowFrame();
			Finish();
			return;
		}
		if (nFrame != m_nFrame)
		{
			m_nFrame = nFrame;
			ShowFrame();
		}
	}

	protected virtual void ShowFrame()
	{
		if (m_animation.frameCount > 0 && m_target != null)
		{
			m_target.spriteFrame = m_animation.FrameAt(currentFrameIndex).spriteFrame;
		}
	}

	public static GLSpriteAnimate Create(GLUISprite target, GLSpriteAnimation animation)
	{
		return new GLSpriteAnimate() { m_target = target, m_animation = animation };
	}
}
