/*
 * Requests the version code over a fixed path with no parameters, parsed by
 * FTAuthVersionCodeResponse.
 */
using UnityEngine;
using LitJson;
using NetHelper;

public class FTAuthVersionCodeCommand : CertificationRequiredCommand
{
	//================================================================
	public FTAuthVersionCodeCommand()
		: base("ft_authentication/version_code/")
	{
	}

	//================================================================
	public override Response CreateResponse()
	{
		return new FTAuthVersionCodeResponse();
	}

	//================================================================
	protected override string MakeRequestXml()
	{
		string sXML = base.MakeRequestXml();

		// The path is constant and reads no player state, so it can be built before any user data
		// is loaded.
		sXML = "ft_authentication/version_code/";
			
		DGDEFINE.LOG(sXML);
		return sXML;
	}
}
