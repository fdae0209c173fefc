/*
 * A plain value holding a touch's phase, finger id and position. The Touch-based constructor
 * converts the position through GLScreen.PhysicalToVirtual, so it is stored in virtual rather than
 * physical screen coordinates.
 */
using UnityEngine;

public struct GLTouch {

    #region Constants

    public const int kMousePointerFingerId = 9999;

    #endregion

    #region Fields

    public TouchPhase phase;
    public int fingerId;
    public Vector2 position;

    #endregion

    #region Constructors

    public GLTouch(Touch tTouch) : this(
        tTouch.phase,
        tTouch.fingerId,
        GLScreen.PhysicalToVirtual(tTouch.position)
    ) {}

    public GLTouch(TouchPhase ePhase, int nFingerId, Vector2 tPosition) {
        this.phase = ePhase;
        this.fingerId = nFingerId;
        this.position = tPosition;
    }

    #endregion

    #region Methods

    public override string ToString() {
        return "phase : " + phase + ", fingerId : " + fingerId + ", position : " + position;
    }

    #endregion
}
