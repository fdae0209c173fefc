/*
 * Copies the ServerAddress, Language and LanguageCode keys into the ConfigManager singleton; any
 * other key is ignored.
 */
using UnityEngine;

/// <summary>
/// Reads the settings file Config/config ("key=value" lines, '#' starts a comment) into the
/// ConfigManager.
/// </summary>
public class ConfigLoader : Singleton<ConfigLoader>
{
	public void Config_Load()
	{
		TextAsset pTA = ResourceUtil.LoadConfig("config");
		if (pTA == null)
		{
			Debug.LogError("[ConfigLoader::Config_Load] File Load Failed : [Config/config]");
			return;
		}

		ConfigManager xConfig = Singleton<ConfigManager>.Instance;
		foreach (string strLine in pTA.text.Split('\n'))
		{
			int nSeparator = strLine.IndexOf('=');
			if (strLine.TrimStart().StartsWith("#") || nSeparator < 0)
			{
				continue;
			}

			// Only the first '=' splits, so "a=b=c" gives key "a" and value "b=c"; Trim also drops
			// the '\r' that a Windows line ending leaves after Split('\n').
			string strKey = strLine.Substring(0, nSeparator).Trim();
			string strValue = strLine.Substring(nSeparator + 1).Trim();
			if (strKey == "ServerAddress")
			{
				xConfig.strServerAddress = strValue;
			}
			else if (strKey == "Language")
			{
				// A value that is not an integer throws here, leaving the keys read before it
				// already set.
				xConfig.nLanguage = int.Parse(strValue);
			}
			else if (strKey == "LanguageCode")
			{
				xConfig.strLanguage = strValue;
			}
		}
	}
}
