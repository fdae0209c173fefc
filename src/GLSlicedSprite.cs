/*
 * Replaces the sliced sprite's material update with a MaterialInvalidated notification to
 * subscribers, without calling the base update.
 */
using System;
using UnityEngine;

public class GLSlicedSprite : tk2dSlicedSprite {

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
