using System.Net;

/// <summary>
/// The answer to a GLHttpRequest: its status, and whatever a subclass reads from its body.
/// </summary>
public class GLHttpResponse
{
	protected HttpStatusCode m_eStatusCode;
	protected string m_sStatusDescription = string.Empty;

	public HttpStatusCode statusCode
	{
		get { return m_eStatusCode; }
	}

	public string statusDescription
	{
		get { return m_sStatusDescription; }
	}

	public virtual void Handle(HttpWebResponse response)
	{
		m_eStatusCode = response.StatusCode;
		m_sStatusDescription = response.StatusDescription;
	}
}
