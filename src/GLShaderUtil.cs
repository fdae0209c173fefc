/*
 * Shader name strings kept as constants, so code that refers to these shaders by name shares one
 * spelling instead of repeating literals.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GLShaderUtil
{
	public const string kShader_tk2d_BlendVertexColor		= "tk2d/BlendVertexColor";
	public const string kShader_GL_UnlitTransparentColorHardClip = "GL/Unlit Transparent Color - HardClip";
	public const string kShader_GL_TextHardClip				= "GL/Text - HardClip";
	public const string kShader_GL_TextHardClip_OutLine		= "GL/Text - HardClip(OutLine)";
}
