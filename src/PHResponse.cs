/*
 * Reads the whole HTTP reply body as text into content after GLHttpResponse has handled the
 * response.
 */
using System.IO;
using System.Net;

public class PHResponse : GLHttpResponse
{
    private string m_content = string.Empty;

    public PHResponse()
    {
    }

    public string content
    {
        get { return m_content; }
    }

    public override void Handle(HttpWebResponse response)
    {
        base.Handle(response);

        StreamReader sr = null;
        try
        {
            sr = new StreamReader(response.GetResponseStream());
            m_content = sr.ReadToEnd();
            DGDEFINE.LOG("response length = " + (m_content != null ? m_content.Length : 0));
        }
        finally
        {
            // Closing the reader also closes the response stream, so the body can be read only
            // once.
            if (sr != null)
            {
                sr.Close();
                sr = null;
            }
        }
    }
}
