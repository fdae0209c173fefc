using UnityEngine;
using System;


//! @cond Doxygen_Suppress
/// <summary>
/// Static utility class of GL.
/// </summary>
public static class GLUtil
{
    /// <summary>
    /// Creates the component out of new game object.
    /// </summary>
    /// <returns>The component.</returns>
    public static T CreateComponent<T>() where T : Component
    {
        // The new GameObject is named after the component type and has no parent.
        return new GameObject()
        {   
            name = typeof(T).Name,
        }.AddComponent<T>();
    }

    /// <summary>
    /// Gets the 'mainTextureScale' and 'mainTextureOffset' of the material in vector value format substituting for clip.
    /// </summary>
    /// <param name="tClipRect">Clipping rect.</param>
    /// <returns>The vector value that contains mainTextureScale and mainTextureOffset. xy: scale, zw: offset.</returns>
    public static Vector4 MakeMainTexSTForClip(Rect tClipRect)
    {
        // When the clip rect is empty this default is returned, with scale 0 and offset 10.
        Vector4 tMainTexST = new Vector4(0, 0, 10, 10);
        if (tClipRect.width > 0 && tClipRect.height > 0)
        {
            Vector2 tCenter = tClipRect.center;
            Vector2 tHalfWH = new Vector2(tClipRect.width * .5f, tClipRect.height * .5f);
            // This maps the clip rect to -1..1: for rect (0,0,100,50) the scale is (0.02,0.04) and
            // the offset is (-1,-1).
            tMainTexST.x = 1.0f / tHalfWH.x;
            tMainTexST.y = 1.0f / tHalfWH.y;
            tMainTexST.z = -tCenter.x / tHalfWH.x;
            tMainTexST.w = -tCenter.y / tHalfWH.y;
        }
        return tMainTexST;
    }

    /// <summary>
    /// Safely destroys the object.
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void SafeDestroy<T>(ref T obj) where T : UnityEngine.Object
    {
        // The Unity null check also treats already-destroyed objects as null.
        if (obj == null)
        {
            return;
        }

        // Destroy is deferred until the end of the frame; clearing the reference stops it from
        // being used in the meantime.
        UnityEngine.Object.Destroy(obj);
        obj = null;
    }

    /// <summary>
    /// Safely destroys the whole GameObject of the object.
    /// </summary>
    /// <param name="component">Component.</param>
    public static void SafeDestroyGameObjectOf<T>(ref T component) where T : Component
    {
        if (component == null)
        {
            return;
        }
        
        // Destroys the whole GameObject, not just the component, including its other components
        // and its children.
        UnityEngine.Object.Destroy(component.gameObject);
        component = null;
    }
    
    /// <summary>
    /// Sets the parent transform while preserving the child's transform.
    /// Uses local xform coordinates, so object position may change.
    /// </summary>
    /// <param name="child">Child.</param>
    /// <param name="parent">Parent.</param>
    public static void SetParentTransform(Transform child, Transform parent)
    {
        if (child == null)
        {
            throw new ArgumentNullException();
        }

        // The local values are saved before reparenting and reapplied afterwards, so the local
        // pose is kept and the world position can change.
        Vector3 tvPos = child.localPosition;
        Vector3 tvScale = child.localScale;
        Quaternion trRot = child.localRotation;
        child.parent = parent;
        child.localPosition = tvPos;
        child.localScale = tvScale;
        child.localRotation = trRot;
    }
}
//! @endcond
