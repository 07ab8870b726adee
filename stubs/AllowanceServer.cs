// Stand-in for the login whitelist server: an HTTP listener on 127.0.0.1 that answers "true" when the
// caller's address is on its list, else "false".
using System;
using System.Net;
using System.Text;

public static class AllowanceServer
{
    public static HttpListener Start(string prefix, params string[] allowed)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Serve(listener, allowed);
        return listener;
    }

    static async void Serve(HttpListener listener, string[] allowed)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            bool ok = Array.IndexOf(allowed, context.Request.RemoteEndPoint.Address.ToString()) >= 0;
            byte[] body = Encoding.UTF8.GetBytes(ok ? "true" : "false");
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
