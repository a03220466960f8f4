using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

/// <summary>
/// Starts the stand-in server once on a free loopback port and makes it the proxy of every request.
/// </summary>
static class Stub {
    static readonly int port = FreePort();

    static Stub() {
        var url = "http://127.0.0.1:" + port;
        new Thread(() => Assembly.Load("Stubs").EntryPoint.Invoke(null, new object[] { new[] { "--urls", url } })) { IsBackground = true }.Start();
        WebRequest.DefaultWebProxy = new WebProxy(url, true);
        for (var tries = 0; ; tries++) {
            try {
                new TcpClient("127.0.0.1", port).Dispose();
                return;
            } catch (SocketException) when (tries < 100) {
                Thread.Sleep(100);
            }
        }
    }

    public static void Start() { }

    /// <summary>
    /// Starts a server on a free loopback port that answers every request with a 500 and an HTML page that isn't XML; returns its URL.
    /// </summary>
    public static string ErrorPage() {
        var url = "http://127.0.0.1:" + FreePort() + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        new Thread(() => {
            while (true) {
                var response = listener.GetContext().Response;
                response.StatusCode = 500;
                response.ContentType = "text/html";
                response.OutputStream.Write(Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Error</title></head><body>Error<br></body></html>"));
                response.Close();
            }
        }) { IsBackground = true }.Start();
        return url;
    }

    static int FreePort() {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
