/*
 * Base for parsed replies: Handle rejects null text, parses it with LitJson into m_json, then
 * calls the HandleXml hook that subclasses override to read their fields.
 */
using System;
using LitJson;

public abstract class Response
{
	public const int kResult_OK = 0;
	public const int kResult_Error = 1;

	protected JsonData m_json;
	/// <summary>
	/// Stays 0, which is kResult_OK, unless a subclass assigns it, and ok reads only this value.
	/// </summary>
	protected int m_nResult;
	protected string m_sErrorMessage = string.Empty;

	protected Response()
	{

	}

	public virtual string errorMessage
	{
		get { return m_sErrorMessage; }
	}

	public virtual bool ok
	{
		get { return m_nResult == kResult_OK; }
	}

	public virtual int result
	{
		get { return m_nResult; }
	}
	public virtual JsonData json
	{
		get { return m_json; }
	}

	public virtual void Handle(string xeResponse)
	{
		if (xeResponse == null)
		{
			throw new System.ArgumentNullException();
		}

		m_json = JsonMapper.ToObject(xeResponse);
		HandleXml();
	}

	protected virtual void HandleXml()
	{

	}

	public virtual void TraceXml()
	{
		if (m_json == null)
		{
			DGDEFINE.LOG("json is null");
		}
		else
		{
			DGDEFINE.LOG(m_json);
		}
	}
}
