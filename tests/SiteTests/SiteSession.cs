using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SiteTests
{
    /// <summary>
    /// A browser-like visitor of the running site (SITE_URL, default http://127.0.0.1:8080/): keeps cookies (session),
    /// reads the last page's form (hidden fields, inputs, selects, textareas) and posts it back as Web Forms expects.
    /// Control names: <see cref="F"/>("txtUserName") = "ctl00$MainContent$txtUserName".
    /// </summary>
    public class SiteSession : IDisposable
    {
        public static readonly string SiteUrl = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public static readonly string ApiUrl = Environment.GetEnvironmentVariable("API_URL") ?? "http://127.0.0.1:9000/api/";

        public readonly CookieContainer Cookies = new CookieContainer();
        public readonly HttpClient Http;
        /// <summary>Body of the last response, after redirects.</summary>
        public string Html { get; private set; } = "";
        /// <summary>Address of the last response, after redirects.</summary>
        public Uri Url { get; private set; }
        public HttpStatusCode Status { get; private set; }

        public SiteSession()
        {
            Http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false })
            { BaseAddress = new Uri(SiteUrl), Timeout = TimeSpan.FromSeconds(100) };
        }

        /// <summary>Name of a control in the master's MainContent.</summary>
        public static string F(string id) => "ctl00$MainContent$" + id;

        /// <summary>GET a site path ("Pages/Login.aspx", "/Default.aspx", ...).</summary>
        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path.TrimStart('/')));

        /// <summary>Clicks a submit button (its name) with the given fields over the page's current form values.</summary>
        public string Click(string button, IDictionary<string, string> fields = null, IDictionary<string, byte[]> files = null)
        {
            var all = new Dictionary<string, string>(fields ?? new Dictionary<string, string>()) { [button] = "x" };
            return PostBack(all, files);
        }

        /// <summary>__doPostBack(target, argument): LinkButtons, AutoPostBack lists, grid commands.</summary>
        public string DoPostBack(string target, string argument = "", IDictionary<string, string> fields = null)
        {
            var all = new Dictionary<string, string>(fields ?? new Dictionary<string, string>())
            { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument };
            return PostBack(all, null);
        }

        /// <summary>Posts the last page's form back, fields given override what the page holds; files go as multipart.</summary>
        public string PostBack(IDictionary<string, string> fields, IDictionary<string, byte[]> files = null)
        {
            var form = FormValues();
            foreach (var kv in fields) form[kv.Key] = kv.Value;
            var action = Regex.Match(Html, "<form[^>]*\\baction=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            var target = action.Success ? new Uri(Url, HttpUtility.HtmlDecode(action.Groups[1].Value)) : Url;
            var req = new HttpRequestMessage(HttpMethod.Post, target);
            if (files == null || files.Count == 0)
                req.Content = new FormUrlEncodedContent(form);
            else
            {
                // Built by hand, as a browser does: field names go as raw UTF-8 (txtContraseñaClient).
                var boundary = "----SiteTests" + Guid.NewGuid().ToString("N");
                var body = new System.IO.MemoryStream();
                Action<string> write = t => { var b = Encoding.UTF8.GetBytes(t); body.Write(b, 0, b.Length); };
                foreach (var kv in form)
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"\r\n\r\n" + kv.Value + "\r\n");
                foreach (var kv in files)
                {
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + kv.Key + "\"; filename=\"" + kv.Key.Split('$').Last()
                        + ".png\"\r\nContent-Type: image/png\r\n\r\n");
                    body.Write(kv.Value, 0, kv.Value.Length);
                    write("\r\n");
                }
                write("--" + boundary + "--\r\n");
                req.Content = new ByteArrayContent(body.ToArray());
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + boundary);
            }
            return Send(req);
        }

        /// <summary>What a browser would post from the last page: hidden/text inputs, checked boxes, selected options, textareas.</summary>
        public Dictionary<string, string> FormValues()
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name"), type = (Attr(m.Value, "type") ?? "text").ToLowerInvariant();
                if (name == null || Attr(m.Value, "disabled") != null || type == "submit" || type == "button" || type == "image" || type == "file")
                    continue;
                if (type == "checkbox" || type == "radio")
                {
                    if (Attr(m.Value, "checked") != null) form[name] = Attr(m.Value, "value") ?? "on";
                }
                else form[name] = Attr(m.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var name = Attr(m.Groups[1].Value, "name");
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().ToList();
                var chosen = options.FirstOrDefault(o => Attr(o.Value, "selected") != null) ?? options.FirstOrDefault();
                if (name != null && chosen != null) form[name] = Attr(chosen.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var name = Attr(m.Groups[1].Value, "name");
                if (name != null) form[name] = HttpUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            return form;
        }

        /// <summary>Options (value, text) of a select on the last page, by control id ending.</summary>
        public List<KeyValuePair<string, string>> Options(string id)
        {
            var m = Regex.Match(Html, "<select\\b[^>]*id=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return Regex.Matches(m.Groups[1].Value, "<option\\b([^>]*)>(.*?)</option>", RegexOptions.Singleline).Cast<Match>()
                .Select(o => new KeyValuePair<string, string>(Attr(o.Groups[1].Value, "value"), HttpUtility.HtmlDecode(o.Groups[2].Value))).ToList();
        }

        /// <summary>Text of the alert('...') the page registered (MostrarMensaje), or null.</summary>
        public string Alert
        {
            get
            {
                var m = Regex.Match(Html, "alert\\('((?:[^'\\\\]|\\\\.)*)'\\)");
                return m.Success ? Regex.Unescape(m.Groups[1].Value) : null;
            }
        }

        /// <summary>Value attribute of an input (by id ending) on the last page, or null.</summary>
        public string InputValue(string id)
        {
            var m = Regex.Match(Html, "<input\\b[^>]*id=\"[^\"]*" + Regex.Escape(id) + "\"[^>]*>", RegexOptions.IgnoreCase);
            return m.Success ? Attr(m.Value, "value") : null;
        }

        string Send(HttpRequestMessage req)
        {
            var resp = Http.SendAsync(req).GetAwaiter().GetResult();
            // Redirects are followed here: the site sends a non-ASCII Location (OlvidoContraseña) as raw UTF-8, which browsers read as
            // UTF-8, while Mono's client takes the bytes as Latin-1 and escapes them; undo both.
            for (int i = 0; i < 10 && (int)resp.StatusCode >= 300 && (int)resp.StatusCode < 400; i++)
            {
                var raw = resp.Headers.GetValues("Location").First();
                var unescaped = Uri.UnescapeDataString(raw);
                var location = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(unescaped));
                if (location.Contains("\uFFFD")) location = unescaped;
                resp = Http.SendAsync(new HttpRequestMessage(HttpMethod.Get, new Uri(resp.RequestMessage.RequestUri, location))).GetAwaiter().GetResult();
            }
            Status = resp.StatusCode;
            Url = resp.RequestMessage.RequestUri;
            Html = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            return Html;
        }

        static string Attr(string tag, string name)
        {
            var m = Regex.Match(tag, "\\s" + name + "(?:\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+)))?", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            return HttpUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
        }

        public void Dispose() => Http.Dispose();

        // ---------- API helpers: make users and data the pages need ----------

        static readonly HttpClient Api = new HttpClient { BaseAddress = new Uri(ApiUrl), Timeout = TimeSpan.FromSeconds(100) };

        /// <summary>Calls the API; returns the parsed JSON answer (null for an empty body). Throws on a failed status.</summary>
        public static JToken CallApi(HttpMethod method, string resource, object body = null, string token = null)
        {
            var req = new HttpRequestMessage(method, resource);
            if (token != null) req.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            if (body != null) req.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            var resp = Api.SendAsync(req).GetAwaiter().GetResult();
            var text = resp.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!resp.IsSuccessStatusCode) throw new InvalidOperationException(method + " " + resource + ": " + (int)resp.StatusCode + " " + text);
            return string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
        }

        /// <summary>A fresh address for a new user.</summary>
        public static string NewEmail(string who) => who + Guid.NewGuid().ToString("N").Substring(0, 10) + "@test.local";

        /// <summary>The site's password encoding (Registro.Encriptar).</summary>
        public static string Encode(string password) => Convert.ToBase64String(Encoding.Unicode.GetBytes(password));

        /// <summary>A tiny valid PNG for photo uploads.</summary>
        public static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        /// <summary>Id of the first item of an API list (e.g. "Province", "CategoryIVA", "Locality?id=1&amp;Province=Province").</summary>
        public static int FirstId(string resource) => (int)CallApi(HttpMethod.Get, resource).First()["Id"];

        /// <summary>Registers a client through the API (as Registro does); name is stored as "Apellido,Nombre".</summary>
        public static void RegisterClient(string email, string password, string name = "Test,Cliente")
        {
            var img = CallApi(HttpMethod.Post, "RegisterClientImage", new { PhotoProfile = Png, PhotoDNI = Png });
            var province = FirstId("Province");
            var ok = CallApi(HttpMethod.Post, "Client", new
            {
                DNI = 20000000, Email = email, Name = name, Address = "Calle 1", Telephone = "111", DayOfBorn = new DateTime(1990, 1, 2),
                idLocality = FirstId("Locality?id=" + province + "&Province=Province"), NroWhatsapp = "111", Password = Encode(password),
                idRegisterPhoto = (int)img["Id"], IsAddressPublic = false
            });
            if (ok == null || !(bool)ok) throw new InvalidOperationException("Client not registered: " + email);
        }

        /// <summary>Registers a professional through the API (as Registro does), in the first rubric's first subrubric.</summary>
        public static void RegisterProfessional(string email, string password, string name = "Test,Profesional")
        {
            var img = CallApi(HttpMethod.Post, "RegisterImage", new { PhotoProfile = Png, PhotoDNI = Png });
            var province = FirstId("Province");
            var ok = CallApi(HttpMethod.Post, "Professional", new
            {
                IsActive = true, idRole = 2, Email = email, Name = name, DNI = 30000000, Address = "Calle 2", DayOfBorn = new DateTime(1985, 3, 4),
                WorkHour = "9-18", References = "ref", Passowrd = Encode(password), Telephone = "222", Instagram = "ig", Facebook = "fb",
                Presentation = "pres", SecureLife = false, License = "M-1", Service = "serv", NroWhastapp = "222",
                idCategoryIVA = FirstId("CategoryIVA"), idLocality = FirstId("Locality?id=" + province + "&Province=Province"),
                idSubRubric = FirstId("SubRubric?id=" + FirstId("Rubric") + "&Rubric=Rubrics"), idRegisterPhoto = (int)img["Id"]
            });
            if (ok == null || !(bool)ok) throw new InvalidOperationException("Professional not registered: " + email);
        }

        /// <summary>The API's login answer (LoginViewModel as JSON: Token, Login, Msg, rol, Id ...).</summary>
        public static JObject ApiLogin(string email, string password) =>
            (JObject)CallApi(HttpMethod.Get, "Login?email=" + Uri.EscapeDataString(email) + "&Password=" + Uri.EscapeDataString(password));

        /// <summary>Logs this visitor in through the site's login page; returns the page shown afterwards.</summary>
        public string LogIn(string email, string password)
        {
            Get("Pages/Login.aspx");
            return Click(F("btnIngresar"), new Dictionary<string, string> { [F("txtUserName")] = email, [F("txtContraseña")] = password });
        }

        /// <summary>
        /// Makes an administrator (idRole 1): registers a client through the API, then sets its role in the API's SQLite file
        /// with python3's sqlite3 module (no API endpoint changes a role). DB file: VOSPODES_DB, else the one *.db in 001_ApiWebControllers/App_Data.
        /// </summary>
        public static string NewAdmin(string password)
        {
            var email = NewEmail("admin");
            RegisterClient(email, password, "Admin,Test");
            var db = Environment.GetEnvironmentVariable("VOSPODES_DB") ?? System.IO.Directory.GetFiles(
                System.IO.Path.Combine(RepoRoot(), "001_ApiWebControllers", "App_Data"), "*.db").Single();
            const string update = "import sqlite3,sys; c=sqlite3.connect(sys.argv[1], timeout=10); c.execute('UPDATE Clients SET idRole = 1 WHERE Email = ?', (sys.argv[2],)); c.commit()";
            var psi = new System.Diagnostics.ProcessStartInfo("python3", "-c \"" + update + "\" \"" + db + "\" " + email)
            { UseShellExecute = false, RedirectStandardError = true };
            using (var p = System.Diagnostics.Process.Start(psi))
            {
                var err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("python3: " + err);
            }
            return email;
        }

        /// <summary>What the API's nginx logged of the requests it got (scripts/start-api.sh).</summary>
        public static string ApiAccessLog() => System.IO.File.ReadAllText(System.IO.Path.Combine(RepoRoot(), "run", "api", "logs", "access.log"));

        static string RepoRoot()
        {
            var dir = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !System.IO.Directory.Exists(System.IO.Path.Combine(dir.FullName, "001_ApiWebControllers"))) dir = dir.Parent;
            return dir?.FullName ?? throw new InvalidOperationException("repo root not found");
        }
    }
}
