/// <summary>
/// Wraps a sprite frame with a flag for a displayed event and arbitrary user data, plus a link back
/// to the owning animation and its position there. Instances come only from Create, which demands a
/// non-null sprite frame through the property setter. The animation fills in animation and
/// frameIndex when it adds the frame, and Clone copies only the content, producing a fresh frame
/// with no owner.
/// </summary>
public class GLSpriteAnimationFrame {

    #region Fields

    protected GLSpriteAnimation m_animation;
    /// <summary>
    /// Stays -1 until an animation adds the frame.
    /// </summary>
    protected int m_nFrameIndex = -1;
    protected GLSpriteFrame m_spriteFrame;
    protected bool m_bDisplayedEventEnabled;
    protected object m_userData;

    #endregion

    #region Constructors

    /// <summary>
    /// Protected, so outside code builds frames through Create.
    /// </summary>
    protected GLSpriteAnimationFrame() {}

    #endregion

    #region Properties

    /// <summary>
    /// Set by the animation's AddFrame; a non-null value makes any further AddFrame of this frame
    /// throw.
    /// </summary>
    public virtual GLSpriteAnimation animation {
        get {
            return m_animation;
        }
        set {
            m_animation = value;
        }
    }


    public virtual int frameIndex {
        get {
            return m_nFrameIndex;
        }
        set {
            m_nFrameIndex = value;
        }
    }

    public virtual GLSpriteFrame spriteFrame {
        get {
            return m_spriteFrame;
        }
        set {
            if (value == null) {
                throw new System.ArgumentNullException();
            }
            m_spriteFrame = value;
        }
    }

    public virtual bool displayedEventEnabled {
        get {
            return m_bDisplayedEventEnabled;
        }
        set {
            m_bDisplayedEventEnabled = value;
        }
    }

    public virtual object userData {
        get {
            return m_userData;
        }
        set {
            m_userData = value;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// The copy has no owner and an index of -1, so it can join any animation; the sprite frame and
    /// user data are shared references, not duplicated.
    /// </summary>
    public virtual GLSpriteAnimationFrame Clone() {
        return Create(m_spriteFrame, m_bDisplayedEventEnabled, m_userData);
    }

    #endregion

    #region Statics

    public static GLSpriteAnimationFrame Create(GLSpriteFrame spriteFrame) {
        return Create(spriteFrame, false);
    }

    public static GLSpriteAnimationFrame Create(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled) {
        return Create(spriteFrame, bDisplayedEventEnabled, null);
    }

    /// <summary>
    /// A null sprite frame makes the spriteFrame setter throw ArgumentNullException, so no frame
    /// without a sprite is returned.
    /// </summary>
    public static GLSpriteAnimationFrame Create(GLSpriteFrame spriteFrame, bool bDisplayedEventEnabled, object userData) {
        return new GLSpriteAnimationFrame() {
            spriteFrame = spriteFrame, displayedEventEnabled = bDisplayedEventEnabled, userData = userData
        };
    }

    #endregion
}
