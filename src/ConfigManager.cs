/// <summary>
/// The game's settings.
/// </summary>
public class ConfigManager : Singleton<ConfigManager>
{
	// [0] music, [1] sound effects.
	public bool[] bSoundFlag = new bool[] { true, true };

	// Column of the text table.
	public int nLanguage = 0;

	// Suffix of the voice files.
	public string strLanguage = "en";

	// Base address of the game server's commands.
	public string strServerAddress = string.Empty;
}
