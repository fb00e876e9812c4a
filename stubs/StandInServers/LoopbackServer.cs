// Shared plumbing of the loopback stand-ins in this folder: an HttpListener on a free 127.0.0.1 port
// that hands each request to the stand-in's own handler. It stands in for no server by itself.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StandInServers
{
    public abstract class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        protected LoopbackServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            BaseUrl = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            Task.Run(Listen);
        }

        public string BaseUrl { get; }

        protected abstract Reply Handle(Request request);

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                Reply reply;
                try
                {
                    using (var body = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(body);
                        reply = Handle(new Request(context.Request, body.ToArray()));
                    }
                }
                catch (Exception e)
                {
                    reply = new Reply(500, e.Message);
                }

                var bytes = Encoding.UTF8.GetBytes(reply.Body ?? string.Empty);
                context.Response.StatusCode = reply.Status;
                if (reply.Location != null)
                {
                    context.Response.RedirectLocation = reply.Location;
                }
                context.Response.ContentType = reply.ContentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        protected static bool Matches(Newtonsoft.Json.Linq.JObject row, string filter)
        {
            foreach (System.Text.RegularExpressions.Match condition in System.Text.RegularExpressions.Regex.Matches(filter ?? string.Empty, @"(\w+) eq '?((?:[^']|'')*?)'?(?: and |$)"))
            {
                var value = row.GetValue(condition.Groups[1].Value, StringComparison.OrdinalIgnoreCase);
                if (value != null && !string.Equals((string)value, condition.Groups[2].Value.Replace("''", "'"), StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        public class Request
        {
            public Request(HttpListenerRequest request, byte[] body)
            {
                Method = request.HttpMethod;
                Path = request.Url.AbsolutePath;
                Query = request.QueryString;
                Headers = request.Headers;
                Body = body;
            }

            public string Method { get; }
            public string Path { get; }
            public System.Collections.Specialized.NameValueCollection Query { get; }
            public System.Collections.Specialized.NameValueCollection Headers { get; }
            public byte[] Body { get; }
            public string Text => Encoding.UTF8.GetString(Body);
        }

        public class Reply
        {
            public Reply(int status, string body, string contentType = "application/json")
            {
                Status = status;
                Body = body;
                ContentType = contentType;
            }

            public int Status { get; }
            public string Body { get; }
            public string ContentType { get; }
            public string Location { get; set; }
        }
    }
}
