/*
 * Builds the login request path from the three caller-set profile fields and the device's unique
 * identifier, and parses the reply with FTAuthLoginResponse.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTAuthLoginCommand : CertificationRequiredCommand
{
	public string strGoogleID = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;

	public FTAuthLoginCommand()
		: base("ft_authentication/login/")
	{
	}

	public override Response CreateResponse()
	{
		return new FTAuthLoginResponse();
	}

	protected override string MakeRequestXml()
	{
		string sXML = base.MakeRequestXml();

		// Each segment passes through DGUTIL.MakeCommandSendString, then the whole path,
		// separators included, is escaped once as UTF-8.
		sXML  = "ft_authentication/login/" + DGUTIL.MakeCommandSendString(strGoogleID) 
					+ "/" + DGUTIL.MakeCommandSendString(strGoogleNickname) 
					+ "/" + DGUTIL.MakeCommandSendString(strGoogleImageURL)
					+ "/" + DGUTIL.MakeCommandSendString(SystemInfo.deviceUniqueIdentifier);

		sXML = WWW.EscapeURL(sXML, System.Text.Encoding.UTF8);
		DGDEFINE.LOG(m_sCommand);
		return sXML;
	}
}
