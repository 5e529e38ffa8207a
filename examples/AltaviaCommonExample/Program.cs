// Example for 008_AltaviaUtilityFwkCommon: Serializer<T>.Serialize of a small object, then ServletHelper.SendRequest
// posting that XML to a local endpoint (an HttpListener on 127.0.0.1 started here, which answers what it received).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Altavia.Utility.Fwk.Common;

/// <summary>
/// A small object for Serializer&lt;Pedido&gt; to turn into XML.
/// </summary>
public class Pedido
{
    public int Numero { get; set; }
    public string Cliente { get; set; }
    public decimal Importe { get; set; }
}

class Program
{
    static void Main(string[] args)
    {
        // The port comes from the first argument, defaulting to 8096. The trailing slash matters
        // because HttpListener requires every prefix to end in "/".
        string url = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8096") + "/pedidos/";

        string xml = Serializer<Pedido>.Serialize(new Pedido { Numero = 7, Cliente = "Ana Diaz", Importe = 1500.50m });
        Console.WriteLine("Serializer<Pedido>.Serialize:\n" + xml + "\n");

        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // The thread answers exactly one request and ends. IsBackground keeps it from holding the
        // process open.
        new Thread(() =>
        {
            var ctx = listener.GetContext();
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            // body == xml checks that SendRequest posted the serialized text unchanged.
            byte[] answer = Encoding.UTF8.GetBytes(string.Format("{0} {1} ({2}), {3} bytes received; body equals the serialized XML: {4}",
                ctx.Request.HttpMethod, ctx.Request.Url.AbsolutePath, ctx.Request.ContentType,
                ctx.Request.ContentLength64, body == xml));
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
            ctx.Response.Close();
        }) { IsBackground = true }.Start();

        // SendRequest returns only after the listener thread has written its answer and closed the
        // response.
        Console.WriteLine("ServletHelper.SendRequest(" + url + ") answered:\n" + ServletHelper.SendRequest(url, xml));
        listener.Close();
    }
}
