/*
 * Holds an ordered list of animation frames plus a frame rate and loop count, and builds copies of
 * itself. Every frame enters through the single-frame AddFrame, which binds the frame to this
 * animation and gives it its list position, so a frame can belong to only one animation at a time.
 * Clone and reverse therefore add fresh frame copies, since reusing the originals would be
 * rejected as already owned. The static Create methods add the frames first and then set fps and
 * loop count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GLSpriteAnimation {

    #region Fields

    /// <summary>
    /// Each frame's frameIndex equals its position here, because frames are only ever appended.
    /// </summary>
    protected List<GLSpriteAnimationFrame> m_frames = new List<GLSpriteAnimationFrame>();
    /// <summary>
    /// Starts at 1; the setter accepts any value from 0 upward.
    /// </summary>
    protected int m_nLoopCount = 1;
    protected float m_fFps;

    #endregion

    #region Properties

    /// <summary>
    /// Negative rates throw; zero is accepted.
    /// </summary>
    public virtual float fps {
        get {
            return m_fFps;
        }
        set {
            if (value < 0f) {
                throw new ArgumentOutOfRangeException();
            }
            m_fFps = value;
        }
    }

    public virtual int frameCount {
        get {
            return m_frames.Count;
        }
    }

    public virtual int loopCount {
        get {
            return m_nLoopCount;
        }
        set {
            if (value < 0) {
                throw new ArgumentOutOfRangeException();
            }
            m_nLoopCount = value;
        }
    }

    /// <summary>
    /// Builds a new animation with cloned frames in back-to-front order: for frames A, B, C the
    /// copy holds C, B, A with indices 0, 1, 2. This animation is left unchanged.
    /// </summary>
    public virtual GLSpriteAnimation reverse {
        get {
            GLSpriteAnimation tReverse = new GLSpriteAnimation();
            tReverse.fps = m_fFps;
            tReverse.loopCount = m_nLoopCount;
            for (int i = m_frames.Count - 1; i >= 0; --i) {
                tReverse.AddFrame(m_frames[i].Clone());
            }
            return tReverse;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Throws if the frame already has an owner, this animation included, so one instance cannot
    /// appear twice. The index is the count before adding, so the first frame gets 0.
    /// </summary>
    public virtual void AddFrame(GLSpriteAnimationFrame frame) {
        if (frame == null) {
            throw new ArgumentNullException();
        }
        if (frame.animation != null) {
            throw new ArgumentException();
        }
        frame.animation = this;
        frame.frameIndex = m_frames.Count;
        m_frames.Add(frame);
    }

    public virtual void AddFrame(GLSpriteFrame spriteFrame) {
        AddFrame(spriteFrame, false);
    }

    public virtual void AddFrame(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled) {
        AddFrame(spriteFrame, bDisplayedEventEnabled, null);
    }

    public virtual void AddFrame(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled, object userData) {
        AddFrame(GLSpriteAnimationFrame.Create(spriteFrame, bDisplayedEventEnabled, userData));
    }

    /// <summary>
    /// Frames are added one by one, so a null or already-owned frame throws midway, leaving the
    /// earlier ones added and skipping the rest.
    /// </summary>
    public virtual void AddFrames(IEnumerable<GLSpriteAnimationFrame> frames) {
        if (frames == null) {
            throw new ArgumentNullException();
        }
        foreach (GLSpriteAnimationFrame frame in frames) {
            AddFrame(frame);
        }
    }

    public virtual void AddFrames(IEnumerable<GLSpriteFrame> spriteFrames) {
        if (spriteFrames == null) {
            throw new ArgumentNullException();
        }
        foreach (GLSpriteFrame spriteFrame in spriteFrames) {
            AddFrame(spriteFrame);
        }
    }

    public virtual GLSpriteAnimation Clone() {
        GLSpriteAnimation tClone = new GLSpriteAnimation();
        tClone.fps = m_fFps;
        tClone.loopCount = m_nLoopCount;
        foreach (GLSpriteAnimationFrame frame in m_frames) {
            tClone.AddFrame(frame.Clone());
        }
        return tClone;
    }

    /// <summary>
    /// Has no bounds check of its own; an index outside 0 to frameCount-1 throws from the list.
    /// </summary>
    public virtual GLSpriteAnimationFrame FrameAt(int nIndex) {
        return m_frames[nIndex];
    }

    #endregion

    #region Statics

    public static GLSpriteAnimation Create(IEnumerable<GLSpriteAnimationFrame> frames, float fFps) {
        return Create(frames, fFps, 1);
    }

    /// <summary>
    /// A null sequence throws first; fps and loop count are checked only after the frames have been
    /// bound.
    /// </summary>
    public static GLSpriteAnimation Create(IEnumerable<GLSpriteAnimationFrame> frames, float fFps, int nLoopCount) {
        GLSpriteAnimation tAnimation = new GLSpriteAnimation();
        tAnimation.AddFrames(frames);
        tAnimation.fps = fFps;
        tAnimation.loopCount = nLoopCount;
        return tAnimation;
    }

    public static GLSpriteAnimation Create(IEnumerable<GLSpriteFrame> spriteFrames, float fFps) {
        return Create(spriteFrames, fFps, 1);
    }

    public static GLSpriteAnimation Create(IEnumerable<GLSpriteFrame> spriteFrames, float fFps, int nLoopCount) {
        GLSpriteAnimation tAnimation = new GLSpriteAnimation();
        tAnimation.AddFrames(spriteFrames);
        tAnimation.fps = fFps;
        tAnimation.loopCount = nLoopCount;
        return tAnimation;
    }

    #endregion
}
