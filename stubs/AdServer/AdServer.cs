// Stand-in for the ad server the ad code asks: an HTTP listener on 127.0.0.1. A POST to a path
// ending videoad_unity_*.pl answers the ranked list of ad networks; one to a path ending
// adnw_unity.pl (an ad was played) answers the wait in seconds before the next list. Each request's
// path and form fields are printed. The engine stand-in's WWW reaches it when STUB_WEB_HOST is set
// to 127.0.0.1:Port.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public class AdServer
{
    readonly HttpListener listener = new HttpListener();

    string list, wait;

    public int Port { get; private set; }

    /// <summary>Port 0 takes a free one.</summary>
    public static AdServer Start(int port, string list, string wait)
    {
        if (0 == port)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        AdServer server = new AdServer { Port = port, list = list, wait = wait };
        server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.listener.Start();
        new Thread(server.Serve) { IsBackground = true }.Start();
        return server;
    }

    public void Stop() { listener.Close(); }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string path = context.Request.Url.AbsolutePath;
            string form = new StreamReader(context.Request.InputStream).ReadToEnd();
            Console.WriteLine("[ad server] " + path + " " + WebUtility.UrlDecode(form.Replace("&", " ")));
            string answer = Regex.IsMatch(path, @"videoad_unity_[^/]*\.pl$") ? list : path.EndsWith("adnw_unity.pl") ? wait : null;
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
