// Stand-in for the user-role sign-in servlet that Altavia.Utility.Fwk.Common.Security.UserRoleHelper.Login calls
// (the real service can't be had here). It listens on the given address, reads the <execute> request that
// ServletHelper posts, checks the caller's authUser/authPass and answers UserController's three methods from a small
// list of users (users.xml) in the XML Login parses: authenticateUser -> <boolean>, getUserRoles -> <list> of role
// DNs, getRole -> <map><entry><string>attribute</string><list><string>value</string></list></entry></map>.
// Usage: mono UserRoleServlet.exe [host:port] [users.xml]   (default 127.0.0.1:8097 and users.xml beside the exe)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace UserRoleServlet
{
    public class Servlet
    {
        private readonly XElement directory;
        private HttpListener listener;

        public Servlet(string usersFile)
        {
            directory = XDocument.Load(usersFile).Root;
        }

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "127.0.0.1:8097";
            string users = args.Length > 1 ? args[1]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.xml");
            new Servlet(users).Start("http://" + address + "/");
            Console.WriteLine("UserRoleServlet stand-in listening on http://{0}/", address);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();

                string answer;
                try { answer = Answer(body).ToString(); }
                catch (Exception ex) { answer = Fault(ex.Message).ToString(); }

                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>Answers one &lt;execute&gt; request.</summary>
        public XElement Answer(string requestXml)
        {
            XElement execute = XDocument.Parse(requestXml).Root;
            if ((string)execute.Attribute("authUser") != (string)directory.Attribute("authUser")
                || (string)execute.Attribute("authPass") != (string)directory.Attribute("authPass"))
                return Fault("Usuario o clave del servicio invalidos");
            if ((string)execute.Element("className") != "UserController")
                return Fault("Clase desconocida: " + (string)execute.Element("className"));

            string[] p = execute.Element("parameters").Elements("parameter").Select(e => e.Value).ToArray();
            string method = (string)execute.Element("methodName");
            Console.WriteLine("{0}({1})", method, p.FirstOrDefault());

            switch (method)
            {
                case "authenticateUser":
                    XElement user = FindUser(p[0]);
                    bool ok = user != null && (string)user.Attribute("password") == p[1];
                    return new XElement("boolean", ok ? "true" : "false");

                case "getUserRoles":
                    // p: user, application ("*" = any), system
                    XElement owner = FindUser(p[0]);
                    var dns = owner == null ? Enumerable.Empty<string>()
                        : owner.Elements("role").Select(r => FindRole((string)r.Attribute("dn")))
                               .Where(r => r != null
                                           && string.Equals((string)r.Attribute("system"), p[2], StringComparison.OrdinalIgnoreCase)
                                           && (p[1] == "*" || (string)r.Attribute("application") == p[1]))
                               .Select(Dn);
                    return new XElement("list", dns.Select(dn => new XElement("string", dn)));

                case "getRole":
                    // p: role DN, attribute name
                    XElement role = FindRole(p[0]);
                    XAttribute value = role == null ? null : role.Attribute(p[1]);
                    if (value == null)
                        return new XElement("map");
                    return new XElement("map",
                        new XElement("entry",
                            new XElement("string", p[1]),
                            new XElement("list", new XElement("string", value.Value))));

                default:
                    return Fault("Metodo desconocido: " + method);
            }
        }

        private XElement FindUser(string name)
        {
            return directory.Elements("user").FirstOrDefault(u => (string)u.Attribute("name") == name);
        }

        private XElement FindRole(string dn)
        {
            return directory.Elements("role").FirstOrDefault(r => Dn(r) == dn);
        }

        private static string Dn(XElement role)
        {
            return string.Format("cn={0},ou={1},ou={2}", (string)role.Attribute("cn"),
                                 (string)role.Attribute("application"), (string)role.Attribute("system"));
        }

        private static XElement Fault(string message)
        {
            return new XElement("exception", new XElement("message", message));
        }
    }
}
