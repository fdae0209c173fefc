using UnityEngine;


//! @cond Doxygen_Suppress
/// <summary>
/// Static utility class for font.
/// </summary>
public static class GLFontUtil
{
    /// <summary>
    /// Gets the default font.
    /// </summary>
    /// <returns>The default font.</returns>
    public static Font GetDefaultFont()
    {
        // Loads the font that Unity ships built in, so no font asset is needed.
        return Resources.GetBuiltinResource<Font>("Arial.ttf");
    }
}
//! @endcond
