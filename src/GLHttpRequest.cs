using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading.Tasks;

/// <summary>
/// Sends an HttpWebRequest in the background. Completed is raised on the main thread by the frame
/// of the application that sent it; result is 0 when an answer came (whatever its HTTP status), and
/// 1 with the exception when none did.
/// </summary>
public class GLHttpRequest
{
	static readonly ConcurrentQueue<GLHttpRequest> s_queueCompleted = new ConcurrentQueue<GLHttpRequest>();

	protected HttpWebRequest m_httpWebRequest;
	protected GLApplication m_application;
	protected bool m_bRunning;
	protected int m_nResult;
	protected Exception m_exception;
	protected GLHttpResponse m_response;

	public event EventHandler Completed;

	public GLHttpRequest()
	{
	}

	public GLHttpRequest(HttpWebRequest httpWebRequest)
	{
		m_httpWebRequest = httpWebRequest;
	}

	public HttpWebRequest httpWebRequest
	{
		get { return m_httpWebRequest; }
		set
		{
			if (m_bRunning)
			{
				throw new InvalidOperationException();
			}
			m_httpWebRequest = value;
		}
	}

	public bool running
	{
		get { return m_bRunning; }
	}

	public int result
	{
		get { return m_nResult; }
	}

	public Exception exception
	{
		get { return m_exception; }
	}

	public GLHttpResponse response
	{
		get { return m_response; }
	}

	protected virtual GLHttpResponse CreateResponse()
	{
		return new GLHttpResponse();
	}

	protected virtual void OnRequestStreamReady(Stream stream)
	{
	}

	public virtual void Begin()
	{
		if (m_bRunning)
		{
			throw new InvalidOperationException();
		}
		m_bRunning = true;
		m_application = GLApplication.current;
		Task.Run(() =>
		{
			try
			{
				if (m_httpWebRequest.Method != "GET")
				{
					using (Stream stream = m_httpWebRequest.GetRequestStream())
					{
						OnRequestStreamReady(stream);
					}
				}
				HttpWebResponse httpResponse;
				try
				{
					httpResponse = (HttpWebResponse)m_httpWebRequest.GetResponse();
				}
				catch (WebException e) when (e.Response is HttpWebResponse)
				{
					httpResponse = (HttpWebResponse)e.Response;
				}
				using (httpResponse)
				{
					GLHttpResponse response = CreateResponse();
					response.Handle(httpResponse);
					m_response = response;
				}
				m_nResult = 0;
			}
			catch (Exception e)
			{
				m_nResult = 1;
				m_exception = e;
			}
			s_queueCompleted.Enqueue(this);
		});
	}

	/// <summary>
	/// Raises Completed for the current application's requests that finished since the last call;
	/// those of an application that has gone are dropped.
	/// </summary>
	internal static void DispatchCompleted()
	{
		GLHttpRequest request;
		while (s_queueCompleted.TryDequeue(out request))
		{
			request.m_bRunning = false;
			if (request.m_application == GLApplication.current && request.Completed != null)
			{
				request.Completed(request, EventArgs.Empty);
			}
		}
	}
}
