/// <summary>
/// [내용] 인증키가 필요한 Command
/// </summary>
public abstract class CertificationRequiredCommand : Command
{
	#region Fields
	/// <summary>
	/// Stays 0 until a caller assigns userId; both fields are read and written through virtual
	/// properties that subclasses may override.
	/// </summary>
	protected long m_lnUserId = 0;
	protected string m_sUserCertKey;
	#endregion
	
	#region Constructors
	
	public CertificationRequiredCommand( string sCommand ) 
		: base( sCommand )
	{

	}
	#endregion
	
	#region Properties
	public virtual long userId
	{
		get { return m_lnUserId; }
		set { m_lnUserId = value; }
	}
	
	public virtual string userCertKey
	{
		get { return m_sUserCertKey; }
		set { m_sUserCertKey = value; }
	}
	#endregion
	
	#region Methods
	/// <summary>
	/// Returns an empty request body; a subclass overrides this to send its own XML.
	/// </summary>
	protected override string MakeRequestXml()
	{
		return string.Empty;
	}
	#endregion
}
