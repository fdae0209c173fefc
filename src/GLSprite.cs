/*
 * For a plain sprite, UpdateMaterial only raises MaterialInvalidated, if anyone subscribes, and
 * never runs the base update.
 */
using System;

public class GLSprite : tk2dSprite {

    #region Events

    public event EventHandler MaterialInvalidated;

    #endregion

    #region Overridings

    protected override void UpdateMaterial() {
        if (MaterialInvalidated != null) {
            MaterialInvalidated(this, EventArgs.Empty);
        }
    }

    #endregion
}
