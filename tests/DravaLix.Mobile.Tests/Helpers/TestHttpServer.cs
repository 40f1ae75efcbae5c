/*
 * Runs an HttpListener on a free loopback port and serves requests one at a time from a background
 * task. The handler sets status and headers on the response and returns the body text. Dispose
 * closes the listener, which makes the pending GetContextAsync throw and ends the loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace DravaLix.Mobile.Tests.Helpers
{
    /// <summary>A loopback HTTP listener that answers each request with the handler's status, body and headers.</summary>
    public sealed class TestHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public TestHttpServer(Func<HttpListenerRequest, HttpListenerResponse, string> handler)
        {
            Port = FreePort();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            // Requests are handled in turn: the next context is not accepted until the current
            // handler returns and its response is closed.
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // Once the listener is closed the pending accept throws, and the loop ends
                    // quietly instead of faulting the task.
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    // A null body from the handler is sent as an empty response.
                    var body = Encoding.UTF8.GetBytes(handler(context.Request, context.Response) ?? string.Empty);
                    // The length is set before writing, so the response goes out with a
                    // Content-Length header instead of chunked.
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public int Port { get; }

        public Uri BaseUri => new Uri($"http://127.0.0.1:{Port}/");

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port, which is read back from the
            // local endpoint before the socket is stopped.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }

        public void Dispose() => listener.Close();
    }
}
