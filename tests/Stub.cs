using System.Net;
using System.Net.Sockets;
using System.Reflection;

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

    static int FreePort() {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
