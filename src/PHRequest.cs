/*
 * Specializes GLHttpRequest to create PHResponse objects, which Command.OnRequestCompleted casts
 * to, and to write an optional XML body into the request stream.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;

public class PHRequest : GLHttpRequest
{
    private XElement m_data;

    public PHRequest()
    {
    }

    public PHRequest(HttpWebRequest httpWebRequest)
        : base(httpWebRequest)
    {
    }

    public XElement data
    {
        get { return m_data; }
        set
        {
            // data can change only while no request is running, so it must be set before the
            // request begins.
            if (m_bRunning)
            {
                throw new System.InvalidOperationException();
            }
            m_data = value;
        }
    }

    protected override GLHttpResponse CreateResponse()
    {
        return new PHResponse();
    }

    protected override void OnRequestStreamReady(Stream stream)
    {
        // With no data, as when Command.Send starts a request, no body is written.
        if (m_data == null)
        {
            return;
        }

        StreamWriter sw = null;
        try
        {
            sw = new StreamWriter(stream);
            m_data.Save(sw, SaveOptions.None);
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
                sw = null;
            }
        }
    }
}
