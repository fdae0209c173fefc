#region SPEC_TEXT
//---------------------------------------------------------------------
public class SPEC_TEXT
{
	public string strTextID;
	public string[] strTextValue;

	public SPEC_TEXT() {
		strTextID = string.Empty;
		// Allocates exactly two entries, both null until a caller fills them.
		strTextValue = new string[2];
	}
}
#endregion
