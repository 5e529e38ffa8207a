/*
 * Checks that XML produced by Serializer can be posted with ServletHelper.SendRequest to a local
 * HttpListener, and that the answer comes back. A background thread serves exactly two requests,
 * recording the method and body of each and answering "<ok/>". The test thread makes the calls in
 * order and then checks what the server recorded. A second call that expects a status other than
 * the one received must throw.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Altavia.Utility.Fwk.Common;
using Xunit;

namespace LibrariesTests
{
    /// <summary>
    /// Public settable properties let the XML serializer write both fields as elements in
    /// declaration order.
    /// </summary>
    public class Pedido
    {
        public int Numero { get; set; }
        public string Cliente { get; set; }
    }

    // L2: 008 Serializer + ServletHelper.
    public class CommonTests
    {
        [Fact]
        public void SerializedObject_IsPostedAndAnswerReturned()
        {
            string xml = Serializer<Pedido>.Serialize(new Pedido { Numero = 7, Cliente = "Ana" });
            Assert.StartsWith("<?xml", xml); // byte-order mark dropped
            Assert.Contains("<Numero>7</Numero><Cliente>Ana</Cliente>", xml);
            // Serializing null yields an empty string rather than an XML document.
            Assert.Equal(string.Empty, Serializer<Pedido>.Serialize(null));

            // Fixed loopback port; an HttpListener prefix must end with a slash.
            const string url = "http://127.0.0.1:8099/echo/";
            string received = null, method = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The loop count of 2 matches the two SendRequest calls. IsBackground keeps a
                // thread waiting in GetContext from holding the process open.
                var server = new Thread(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = listener.GetContext();
                        method = ctx.Request.HttpMethod;
                        received = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        byte[] answer = Encoding.UTF8.GetBytes("<ok/>");
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        // Closing the response without setting a status sends 200 OK.
                        ctx.Response.Close();
                    }
                }) { IsBackground = true };
                server.Start();

                Assert.Equal("<ok/>", ServletHelper.SendRequest(url, xml));
                Assert.Equal("POST", method);
                // The posted body arrives byte for byte as serialized.
                Assert.Equal(xml, received);

                // A status other than the one expected is refused.
                var ex = Assert.Throws<ApplicationException>(() => ServletHelper.SendRequest(url, xml, "POST",
                    "text/xml", "", new string[0], HttpStatusCode.Created));
                // The server answers OK while Created is expected, so the call throws, and the
                // message names the status actually received.
                Assert.Equal("POST error. Se recibió OK", ex.Message);
            }
        }
    }
}
