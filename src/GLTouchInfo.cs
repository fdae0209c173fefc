/*
 * A mutable carrier for a touch, a second position that button handlers test with ContainsPoint,
 * and a layer reference kept under childToClaimTouch. All three are plain settable values with no
 * checks.
 */
using UnityEngine;

public class GLTouchInfo {

    #region Fields

    protected GLTouch m_tTouch = new GLTouch();
    protected Vector2 m_tLocalPosition = Vector2.zero;
    protected GLUILayer m_childToClaimTouch;

    #endregion

    #region Constructors

    /// <summary>
    /// A default GLTouch holds zero for phase, finger id and position.
    /// </summary>
    public GLTouchInfo() : this(new GLTouch(), Vector2.zero) {}

    public GLTouchInfo(GLTouch tTouch) : this(tTouch, Vector2.zero) {}

    public GLTouchInfo(GLTouch tTouch, Vector2 tLocalPosition) {
        m_tTouch = tTouch;
        m_tLocalPosition = tLocalPosition;
    }

    #endregion

    #region Properties
    
    public virtual GLUILayer childToClaimTouch {
        get {
            return m_childToClaimTouch;
        }
        set {
            m_childToClaimTouch = value;
        }
    }

    public virtual Vector2 localPosition {
        get {
            return m_tLocalPosition;
        }
        set {
            m_tLocalPosition = value;
        }
    }

    public virtual GLTouch touch {
        get {
            return m_tTouch;
        }
        set {
            m_tTouch = value;
        }
    }

    #endregion
}
