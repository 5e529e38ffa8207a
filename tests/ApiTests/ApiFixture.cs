/*
 * Builds one shared test host for the API. A temp directory becomes the AppDomain's DataDirectory,
 * a Python SMTP script is started on port 2526 to keep mail in a subfolder, and an HttpClient
 * sends requests straight into an in-memory HttpServer. Tests use Call for raw responses, or Json
 * and Get for asserted, deserialized ones. Json sends the cached administrator token, which Token
 * creates on first use by registering a client, promoting it through the data layer and logging
 * in. ApiCollection lets every class in the "api" collection share this single fixture.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Http;
using Newtonsoft.Json;
using ViewModels.ViewModels;
using Xunit;

namespace ApiTests
{
    /// <summary>
    /// The API as Global.asax joins it (WebApiConfig.Register + MapperConfiguration.Initialize),
    /// served in memory, on a fresh SQLite file, with the SMTP stand-in keeping the mail.
    /// </summary>
    public class ApiFixture : IDisposable
    {
        public readonly HttpClient Http;
        public readonly string MailDir;
        private Process smtp;
        private readonly string smtpScript;
        private string token;
        private readonly HttpConfiguration config;

        public ApiFixture()
        {
            // A GUID-named directory per fixture, so each run starts with no database file and no
            // mail.
            var dir = Path.Combine(Path.GetTempPath(), "vospodes-apitests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Set before any database access, so connection strings that use |DataDirectory|
            // resolve to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            // The mail directory is not created here, which is why MailsTo polls for it to appear.
            MailDir = Path.Combine(dir, "mail");

            var root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until an ancestor holds the SMTP script. If
            // no ancestor has it, the loop never ends normally and stops only with an exception
            // once the path runs out.
            while (!File.Exists(Path.Combine(root, "stubs", "SmtpServer", "smtp_server.py")))
            {
                // TrimEnd drops the trailing separator that BaseDirectory carries. Without it,
                // GetDirectoryName("/a/b/") would return "/a/b", the same folder, and the loop
                // would never move up.
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            smtpScript = Path.Combine(root, "stubs", "SmtpServer", "smtp_server.py");
            StartSmtp();

            Utilities.MapperConfiguration.Initialize();
            // Failed calls then carry the server's exception text in their body, which Json puts
            // into its assertion message.
            config = new HttpConfiguration { IncludeErrorDetailPolicy = IncludeErrorDetailPolicy.Always };
            Api_Web.WebApiConfig.Register(config);
            Http = new HttpClient(new HttpServer(config)) { BaseAddress = new Uri("http://localhost/api/") };
        }

        /// <summary>A token from a real login of a registered client made administrator (idRole 1), as the README does.</summary>
        public string Token
        {
            get
            {
                // Built once and then kept for the fixture's lifetime, so every test shares one
                // administrator account.
                if (token == null)
                {
                    var email = RegisterClient("Token");
                    var unit = new Data.UnitOfWork<Entities.Client>();
                    // The role is changed directly in the database through UnitOfWork and saved
                    // before the login, so the login sees the promoted client.
                    unit.Repository.Get(x => x.Email == email).Single().idRole = (int)Utilities.Enums.TipoUsuario.Administrator;
                    unit.Save();
                    // Token is still null here, and Json sends no bearer for URLs starting with
                    // Login in that case, so this call does not recurse into Token.
                    token = Json<LoginViewModel>(HttpMethod.Get, "Login?email=" + email + "&Password=secreto123").Token;
                }
                return token;
            }
        }

        /// <summary>The token of a plain client's login (RegisterClient's password).</summary>
        public string ClientToken(string email) => Json<LoginViewModel>(HttpMethod.Get, "Login?email=" + email + "&Password=secreto123").Token;

        void StartSmtp()
        {
            // python3 must be on the PATH. The script gets port 2526 and MailDir as its two
            // arguments.
            smtp = Process.Start(new ProcessStartInfo("python3", "\"" + smtpScript + "\" 2526 \"" + MailDir + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Waits up to about 5 seconds (50 tries, 100 ms apart) for the port to accept a
            // connection. If it never does, the loop simply ends and no error is raised here.
            for (var i = 0; i < 50; i++)
            {
                try { new TcpClient("127.0.0.1", 2526).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>Runs the action while the SMTP stand-in is down, then starts it again.</summary>
        public void WithoutSmtp(Action action)
        {
            // WaitForExit ensures the port is closed before the action runs, so any mail sent
            // inside the action finds no server.
            smtp.Kill();
            smtp.WaitForExit();
            // The finally restarts the server even when the action throws, so later tests still
            // have SMTP.
            try { action(); }
            finally { StartSmtp(); }
        }

        /// <summary>
        /// Base64 of the UTF-16LE bytes: "ab" gives 61 00 62 00, which becomes "YQBiAA==".
        /// </summary>
        public static string Encode(string pass) => Convert.ToBase64String(Encoding.Unicode.GetBytes(pass));

        public HttpResponseMessage Call(HttpMethod method, string url, object body = null, string bearer = null)
        {
            var request = new HttpRequestMessage(method, url);
            // The HostRequestContext ties the request's principal to the current thread and turns
            // on error detail for this request as well.
            request.SetRequestContext(new HostRequestContext { Configuration = config, IncludeErrorDetail = true });
            if (body != null)
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            if (bearer != null)
            {
                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", bearer);
            }
            // Blocks on Result, so a failed send surfaces as an AggregateException.
            return Http.SendAsync(request).Result;
        }

        /// <summary>Calls with the token; asserts a 2xx answer and reads its JSON body.</summary>
        public T Json<T>(HttpMethod method, string url, object body = null)
        {
            // Chooses the bearer token: the cached one whenever it exists, even for Login URLs.
            // Otherwise there is none for Login, and any other URL first fetches Token, which
            // registers and logs in the administrator.
            var response = Call(method, url, body, token ?? (url.StartsWith("Login") ? null : Token));
            // A response without content is treated as "", so the assertion message can still be
            // built.
            var text = response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;
            // The message names the method, URL, status and body, for example "GET Rubric: 500
            // {...}".
            Assert.True(response.IsSuccessStatusCode, method + " " + url + ": " + (int)response.StatusCode + " " + text);
            return JsonConvert.DeserializeObject<T>(text);
        }

        public T Get<T>(string url) => Json<T>(HttpMethod.Get, url);

        /// <summary>
        /// Makes two lookups: the Province list gives the Id of "Cordoba", then the localities of
        /// that province are searched by name. First throws if either name is missing.
        /// </summary>
        public int LocalityId(string name) => Get<LocalityViewModel[]>("Locality?Province=Province&id=" + Get<ProvinceViewModel[]>("Province").First(x => x.Name == "Cordoba").Id).First(x => x.Name == name).Id;

        public int SubRubricId(string name) => Get<SubRubricViewModel[]>("SubRubric").First(x => x.Name == name).Id;

        /// <summary>Registers a client as the Registro page does (photos first); returns its email.</summary>
        public string RegisterClient(string name, string email = null)
        {
            // The default email is the first 10 hex digits of a new GUID, so each call gets a
            // fresh address.
            email = email ?? Guid.NewGuid().ToString("N").Substring(0, 10) + "@client.example";
            // The photo record is posted first because the client refers to it by the returned Id,
            // passed as idRegisterPhoto.
            var photo = Call(HttpMethod.Post, "RegisterClientImage", new RegisterClientImageViewModel { PhotoProfile = new byte[] { 1, 2 }, PhotoDNI = new byte[] { 3 } });
            var photoId = JsonConvert.DeserializeObject<RegisterClientImageViewModel>(photo.Content.ReadAsStringAsync().Result).Id;
            var client = new ClientViewModel
            {
                Name = "Gomez, " + name, Email = email, DNI = 30111222, Address = "Calle 1", Telephone = "351000",
                DayOfBorn = new DateTime(1990, 1, 2), idLocality = 1, Password = Encode("secreto123"), idRegisterPhoto = photoId
            };
            // The Client endpoint must answer with the literal text true; anything else fails the
            // test, naming the email.
            var ok = Call(HttpMethod.Post, "Client", client).Content.ReadAsStringAsync().Result;
            Assert.True(ok == "true", "client not registered: " + email);
            return email;
        }

        /// <summary>Registers a professional as the Registro page does; returns it as GET by email shows it.</summary>
        public ProfessionalViewModel RegisterProfessional(string name, string subRubric, string locality, string service)
        {
            // Always a fresh address, so repeated registrations under one name do not collide.
            var email = Guid.NewGuid().ToString("N").Substring(0, 10) + "@pro.example";
            var photo = JsonConvert.DeserializeObject<RegisterImageViewModel>(
                Call(HttpMethod.Post, "RegisterImage", new RegisterImageViewModel { PhotoProfile = new byte[] { 9 } }).Content.ReadAsStringAsync().Result);
            var professional = new ProfessionalViewModel
            {
                Name = "Perez, " + name, Email = email, DNI = 20333444, DayOfBorn = new DateTime(1980, 5, 6), Address = "Av. Siempre Viva 742",
                WorkHour = "9 a 18", References = "vecinos", Passowrd = Encode("clave1234"), Service = service, License = "MP-1",
                idSubRubric = SubRubricId(subRubric), idLocality = LocalityId(locality), idCategoryIVA = Get<CategoryIVAViewModel[]>("CategoryIVA")[0].Id,
                idRegisterPhoto = photo.Id
            };
            Assert.Equal("true", Call(HttpMethod.Post, "Professional", professional).Content.ReadAsStringAsync().Result);
            // Reads the professional back by email, so the returned object carries what the server
            // stored, including its ids.
            return Get<ProfessionalViewModel>("Professional?Email=" + email);
        }

        /// <summary>Text of the mails the stand-in kept for that address.</summary>
        public string[] MailsTo(string address)
        {
            // Waits up to 2 seconds (20 × 100 ms) for the mail folder. If it still does not exist,
            // no mail was kept and an empty array is returned.
            for (var i = 0; i < 20 && !Directory.Exists(MailDir); i++) Thread.Sleep(100);
            // Every kept file is read on each call and matched on the exact header line
            // "X-Recipients: <address>".
            return Directory.Exists(MailDir)
                ? Directory.GetFiles(MailDir).Select(File.ReadAllText).Where(x => x.Contains("X-Recipients: <" + address + ">")).ToArray()
                : new string[0];
        }

        public void Dispose()
        {
            Http.Dispose();
            // Kill throws InvalidOperationException when the process has already exited, and that
            // exception is ignored.
            try { smtp.Kill(); } catch (InvalidOperationException) { }
        }
    }

    /// <summary>
    /// The request's principal is the thread's, as under the web host (where it is HttpContext.User,
    /// set together with Thread.CurrentPrincipal by the API's token handler).
    /// </summary>
    public class HostRequestContext : System.Web.Http.Controllers.HttpRequestContext
    {
        /// <summary>
        /// No field backs this property: both accessors go to Thread.CurrentPrincipal. A principal
        /// set here is read back only by code running on the same thread.
        /// </summary>
        public override System.Security.Principal.IPrincipal Principal
        {
            get { return Thread.CurrentPrincipal; }
            set { Thread.CurrentPrincipal = value; }
        }
    }

    /// <summary>
    /// xUnit creates one ApiFixture for all classes marked [Collection("api")] and disposes it
    /// after the last of them. Classes in one collection do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture> { }
}
