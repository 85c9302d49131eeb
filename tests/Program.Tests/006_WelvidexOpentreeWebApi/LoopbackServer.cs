using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Program.Tests.WebApi
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 at a free port; each request is answered by the test's handler.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        public delegate (int Status, string ContentType, byte[] Body) Handler(HttpListenerRequest request, byte[] body);

        private readonly HttpListener _listener = new HttpListener();

        public string BaseAddress { get; }

        public LoopbackServer(Handler handler)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            BaseAddress = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(BaseAddress);
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }

                    var body = new MemoryStream();
                    await context.Request.InputStream.CopyToAsync(body);
                    var (status, contentType, reply) = handler(context.Request, body.ToArray());
                    context.Response.StatusCode = status;
                    if (contentType != null) context.Response.ContentType = contentType;
                    await context.Response.OutputStream.WriteAsync(reply ?? Array.Empty<byte>());
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => _listener.Close();
    }
}
