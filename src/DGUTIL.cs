using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers of the game's screens and commands.
/// </summary>
public static class DGUTIL
{
	public static Font CommonFont(string strFontName)
	{
		return ResourceUtil.LoadFont(strFontName);
	}

	/// <summary>
	/// Escapes a value that goes into a command's path, so that a '/' in it stays inside it.
	/// </summary>
	public static string MakeCommandSendString(string str)
	{
		return WWW.EscapeURL(str ?? string.Empty, Encoding.UTF8);
	}

	/// <summary>
	/// Breaks the label's text between words onto lines no wider than nWidth; a longer word keeps
	/// a line of its own.
	/// </summary>
	public static void StringSetSize(GLUILabel label, int nWidth)
	{
		StringBuilder xResult = new StringBuilder();
		string[] arrParagraph = label.text.Split('\n');
		for (int i = 0; i < arrParagraph.Length; i++)
		{
			string strLine = string.Empty;
			foreach (string strWord in arrParagraph[i].Split(' '))
			{
				string strCandidate = (strLine.Length == 0) ? strWord : strLine + " " + strWord;
				label.text = strCandidate;
				if (strLine.Length > 0 && label.contentSize.x > nWidth)
				{
					xResult.Append(strLine).Append('\n');
					strLine = strWord;
				}
				else
				{
					strLine = strCandidate;
				}
			}
			xResult.Append(strLine);
			if (i < arrParagraph.Length - 1)
			{
				xResult.Append('\n');
			}
		}
		label.text = xResult.ToString();
	}

	/// <summary>
	/// "RRGGBB" or "RRGGBBAA" in hexadecimal.
	/// </summary>
	public static Color ToColor(string strHex)
	{
		uint nValue = Convert.ToUInt32(strHex, 16);
		if (strHex.Length == 8)
		{
			return new Color((nValue >> 24) / 255f, ((nValue >> 16) & 0xff) / 255f, ((nValue >> 8) & 0xff) / 255f, (nValue & 0xff) / 255f);
		}
		return new Color((nValue >> 16) / 255f, ((nValue >> 8) & 0xff) / 255f, (nValue & 0xff) / 255f, 1f);
	}

	/// <summary>
	/// A sprite collection with one sprite, id 0, that shows the whole texture (a user's picture).
	/// </summary>
	public static tk2dSpriteCollectionData UserImageSpriteCollectionDataOther(Texture2D texture)
	{
		tk2dSpriteCollectionData xData = new GameObject("UserImageSpriteCollection").AddComponent<tk2dSpriteCollectionData>();
		xData.name = texture.name;

		Material xMaterial = new Material(Shader.Find(GLShaderUtil.kShader_tk2d_BlendVertexColor));
		xMaterial.mainTexture = texture;

		tk2dSpriteDefinition xDefinition = new tk2dSpriteDefinition();
		xDefinition.name = "UserImage";
		xDefinition.boundsData = new Vector3[] { Vector3.zero, new Vector3(texture.width, texture.height, 0f) };
		xDefinition.materialInst = xMaterial;
		xData.spriteDefinitions = new tk2dSpriteDefinition[] { xDefinition };
		return xData;
	}
}
