using System;
using System.IO;
using System.Net;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.ValteFen.API.Http
{
    /// <summary>
    /// What the server answered: its status and the body read with the client's encoding.
    /// </summary>
    public class HttpData
    {
        public HttpStatusCode StatusCode { get; set; }
        public string RecvString { get; set; }
    }

    public class HttpCommEventArgs : EventArgs
    {
        public HttpData Data { get; set; }
        public Exception InnerException { get; set; }
    }

    /// <summary>
    /// One HTTP request over the framework's HttpWebRequest. Send blocks and raises OnHttpCommCompleted
    /// when the server answered (error statuses included) or OnHttpCommError when it could not be reached,
    /// both before it returns.
    /// </summary>
    public class HttpClient
    {
        public const string WEB_METHOD_GET = "GET";
        public const string WEB_METHOD_POST = "POST";
        public const string CONTENT_TYPE_JSON = "application/json";

        public string RemoteHost { get; set; }
        public string ContentType { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }
        public Encoding EncodingType { get; set; }
        public WebHeaderCollection Headers { get; private set; }

        public event EventHandler<HttpCommEventArgs> OnHttpCommCompleted;
        public event EventHandler<HttpCommEventArgs> OnHttpCommError;

        public HttpClient()
        {
            EncodingType = Encoding.UTF8;
            Timeout = 30000;
            Headers = new WebHeaderCollection();
        }

        public void Send(string data, string method)
        {
            HttpData recv = new HttpData();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RemoteHost);
                request.Method = method;
                request.ContentType = ContentType;
                request.Timeout = Timeout;
                request.ReadWriteTimeout = Timeout;
                request.Headers.Add(Headers);
                if (method != WEB_METHOD_GET)
                {
                    byte[] body = EncodingType.GetBytes(data ?? "");
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }

                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    // The server answered with an error status: that is an answer, not a failed communication.
                    response = (HttpWebResponse)ex.Response;
                }

                using (response)
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), EncodingType))
                {
                    recv.StatusCode = response.StatusCode;
                    recv.RecvString = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                OnHttpCommError?.Invoke(this, new HttpCommEventArgs { Data = recv, InnerException = ex });
                return;
            }

            OnHttpCommCompleted?.Invoke(this, new HttpCommEventArgs { Data = recv });
        }
    }
}
