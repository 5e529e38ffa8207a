/*
 * Goes through the master page menu, login, client and professional registration, profile editing,
 * password change, payments and a few small pages, using a SiteSession. Each test checks the
 * result both on the page (HTML, alert text, input values) and in the API. Fields builds a
 * postback body from alternating name and value arguments. OpenRegistro reaches the registration
 * form the way a visitor does, and ClientForm and Photos fill it in. ApiGetByEmail reads records
 * back with a fresh token, so the assertions see what the API stored, not what the page showed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;
using static SiteTests.SiteSession;

namespace SiteTests
{
    /// <summary>The site jobs of Site.Master, Login, Registro, MyProfile, ChangePassword, payments and the small pages,
    /// driven over HTTP against the running site and API (scripts/start-api.sh, scripts/start-site.sh).</summary>
    public class SiteJobsTests
    {
        /// <summary>
        /// Every account in these tests uses this password, and ApiGetByEmail calls log in again
        /// with it.
        /// </summary>
        const string Pass = "clave1234";

        static Dictionary<string, string> Fields(params string[] pairs)
        {
            var d = new Dictionary<string, string>();
            // Arguments are read as name, value, name, value. With an odd count the last pairs[i +
            // 1] is past the end and throws. A repeated name keeps the later value.
            for (int i = 0; i < pairs.Length; i += 2) d[F(pairs[i])] = pairs[i + 1];
            return d;
        }

        /// <summary>Login page: tick "client" or "professional" and press Registrarse, as a visitor does.</summary>
        static SiteSession OpenRegistro(bool professional)
        {
            var s = new SiteSession();
            s.Get("Pages/Login.aspx");
            // The ticked box decides which registration form opens. The assertion confirms that
            // form loaded before the caller fills it.
            s.Click(F("btnRegistrar"), Fields(professional ? "chProessional" : "ckClient", "on"));
            Assert.Contains(professional ? "Registro de Profesional" : "Registro de Cliente", s.Html);
            return s;
        }

        /// <summary>
        /// Only email, passwords and birth date vary, so each call differs just in the field under
        /// test. The terms checkbox is always ticked.
        /// </summary>
        static Dictionary<string, string> ClientForm(string email, string pass, string confirm, string born) => Fields(
            "txtCorreoClient", email, "txtNombreClient", "Ana", "txtApellidoClient", "Gomez", "txtDNIClient", "30111222",
            "txtFechaNacimientoClient", born, "txtTelefonoClient", "4441234", "txtNroWhatsappClient", "1155", "txtDomicilioClient", "Calle 5",
            "txtContraseñaClient", pass, "txtContraseñaConfirmClient", confirm, "CheckboxTyCCLient", "on");

        /// <summary>
        /// Each id becomes one upload field carrying the same Png bytes. A repeated id makes
        /// ToDictionary throw.
        /// </summary>
        static Dictionary<string, byte[]> Photos(params string[] ids) => ids.ToDictionary(F, _ => Png);

        /// <summary>
        /// Logs in with the given credentials for a token, then reads the record by email. The cast
        /// fails if the API does not return an object.
        /// </summary>
        static JObject ApiGetByEmail(string resource, string email, string pass) =>
            (JObject)CallApi(HttpMethod.Get, resource + "?Email=" + Uri.EscapeDataString(email), token: (string)ApiLogin(email, pass)["Token"]);

        [Fact]
        public void S1_Home_menu_by_role_and_logout()
        {
            // One session is reused across an anonymous visit and client, professional and admin
            // logins, with logout between them. This checks that the menu follows the current
            // role, not an earlier one.
            using (var s = new SiteSession())
            {
                s.Get("");
                Assert.Contains("Iniciar Sesión", s.Html);
                Assert.DoesNotContain("Cerrar Sesión", s.Html);
                Assert.DoesNotContain("Buscar Profesional", s.Html);

                var client = NewEmail("cli"); RegisterClient(client, Pass, "Perez,Juana");
                s.LogIn(client, Pass);
                Assert.Contains("Bienvenido Juana!", s.Html);
                Assert.Contains("SearchProfessional.aspx", s.Html);
                Assert.DoesNotContain("MisPublicaciones.aspx", s.Html);
                Assert.DoesNotContain("GestionarRubros.aspx", s.Html);
                Assert.DoesNotContain("Iniciar Sesión", s.Html);

                s.DoPostBack("ctl00$btnCerrarSesion");
                Assert.Contains("Iniciar Sesión", s.Html);
                // After logout the greeting with the client's name is gone, along with the login.
                Assert.DoesNotContain("Juana", s.Html);

                var prof = NewEmail("pro"); RegisterProfessional(prof, Pass);
                s.LogIn(prof, Pass);
                Assert.Contains("MisPublicaciones.aspx", s.Html);
                // Only a professional's menu carries the noti element.
                Assert.Contains("ctl00_noti", s.Html);
                Assert.DoesNotContain("GestionarRubros.aspx", s.Html);
                s.DoPostBack("ctl00$btnCerrarSesion");

                s.LogIn(NewAdmin(Pass), Pass);
                Assert.Contains("GestionarRubros.aspx", s.Html);
                Assert.Contains("ManageProfessionals.aspx", s.Html);
                Assert.DoesNotContain("SearchProfessional.aspx", s.Html);
            }
        }

        [Fact]
        public void S2_Login_page_logs_in_or_says_why_not()
        {
            var email = NewEmail("log"); RegisterClient(email, Pass);
            using (var s = new SiteSession())
            {
                s.LogIn(email, "otraclave99");
                Assert.Equal("Contraseña erronea", s.Alert);
                s.LogIn(email, Pass);
                // A good login redirects to the site root.
                Assert.Equal("/", s.Url.AbsolutePath);
                Assert.Contains("Bienvenido Cliente!", s.Html);
            }
            // the site sends the credentials in the body, so the API's access log does not hold them
            Assert.DoesNotContain(email.Split('@')[0], ApiAccessLog());
        }

        [Fact]
        public void S3_Register_client_with_chosen_locality()
        {
            var email = NewEmail("regcli");
            KeyValuePair<string, string> locality;
            using (var s = OpenRegistro(false))
            {
                // Index [1] needs at least two provinces. The postback then reloads the locality
                // list for that province, so localities are read only after it.
                var province = s.Options("ddlProvinciasClient")[1];
                s.DoPostBack(F("ddlProvinciasClient"), "", Fields("ddlProvinciasClient", province.Key));
                locality = s.Options("ddlLocalidadesClient")[1];
                s.DoPostBack(F("ddlLocalidadesClient"), "", Fields("ddlLocalidadesClient", locality.Key));
                s.Click(F("btnRegistrarCliente"), ClientForm(email, Pass, Pass, "1990-05-20"), Photos("FilePerfilCliente", "FileUploadDniCliente"));
                Assert.Contains("Bienvenido Ana!", s.Html);
            }
            // the login after registering sends the credentials in the body
            Assert.DoesNotContain(email.Split('@')[0], ApiAccessLog());
            var saved = ApiGetByEmail("Client", email, Pass);
            // The API stores the name as surname, comma, first name, so "Gomez" and "Ana" from
            // ClientForm become "Gomez,Ana".
            Assert.Equal("Gomez,Ana", (string)saved["Name"]);
            // Option Value holds the displayed text, so it is compared with the stored locality's
            // Name.
            Assert.Equal(locality.Value, (string)saved["Locality"]["Name"]);
        }

        [Fact]
        public void S3_Registro_refuses_bad_input()
        {
            var email = NewEmail("bad");
            using (var s = OpenRegistro(false))
            {
                // The confirmation differs from the password by one trailing character.
                s.Click(F("btnRegistrarCliente"), ClientForm(email, Pass, Pass + "x", "1990-05-20"), Photos("FileUploadDniCliente"));
                Assert.Equal("Las contraseñas deben coincidir", s.Alert);
                // A birth date exactly 17 years before today falls under the age limit.
                s.Click(F("btnRegistrarCliente"), ClientForm(email, Pass, Pass, DateTime.Today.AddYears(-17).ToString("yyyy-MM-dd")), Photos("FileUploadDniCliente"));
                Assert.Equal("Debe ser mayor de 18 años", s.Alert);
                // No photos are sent at all, so the DNI photo check must fire.
                s.Click(F("btnRegistrarCliente"), ClientForm(email, Pass, Pass, "1990-05-20"));
                Assert.Equal("Debe ingresar una foto frontal de su DNI", s.Alert);
            }
            // None of the three attempts created the account, so an API login with it is refused
            // as an unknown user.
            Assert.Equal("Usuario Erroneo", (string)ApiLogin(email, Pass)["Msg"]);
        }

        [Fact]
        public void S4_Register_professional_with_chosen_subrubric()
        {
            var email = NewEmail("regpro");
            KeyValuePair<string, string> sub;
            // Distinct byte arrays show whose photo ended up stored.
            byte[] mine = { 1, 2, 3 }, theirs = { 7, 8, 9 };
            using (var s = OpenRegistro(true))
            {
                // the profile photo sent through the page method stays in each visitor's session
                PagePhoto(s, mine);
                // A second visitor uploads a different photo after this one. The final
                // PhotoProfile check would catch a photo shared across sessions instead of kept
                // per session.
                using (var other = OpenRegistro(true)) PagePhoto(other, theirs);
                var rubric = s.Options("ddlRubroProfesional")[1];
                s.DoPostBack(F("ddlRubroProfesional"), "", Fields("ddlRubroProfesional", rubric.Key));
                // The last subrubric is chosen so that a default first option would not pass the
                // later name check.
                sub = s.Options("ddlSubrubroProfesional").Last();
                s.DoPostBack(F("ddlSubrubroProfesional"), "", Fields("ddlSubrubroProfesional", sub.Key));
                s.Click(F("btnRegistrarProfesional"), Fields(
                    "txtCorreoProfesional", email, "txtNombreProfesional", "Luis", "txtApellidoProfesional", "Diaz", "txtDNIProfessional", "28999000",
                    "txtFechaNaciminetoProfesional", "1980-07-15", "txtTelefonoProfesional", "4445555", "txtAdressProfessional", "Calle 9",
                    "txtMatriculaProfesional", "MP-77", "txtHorarioLaboralProfesional", "8 a 17", "txtNroWhastappProfesional", "1166",
                    "txtPassProfesional", Pass, "txtPassConfirProfesional", Pass, "txtServiciosProfesional", "Reparaciones", "invalidTycProfe", "on"),
                    Photos("FileDNIProfessional"));
                Assert.Contains("Luis!", s.Html);
            }
            var saved = ApiGetByEmail("Professional", email, Pass);
            Assert.Equal(sub.Value, (string)saved["SubRubric"]["Name"]);
            Assert.Equal("Reparaciones", (string)saved["Service"]);
            var photos = CallApi(HttpMethod.Get, "RegisterImage/" + saved["idRegisterPhoto"], token: (string)ApiLogin(email, Pass)["Token"]);
            // The stored profile photo must equal mine's bytes, not the other visitor's.
            Assert.Equal(mine, (byte[])photos["PhotoProfile"]);
        }

        static void PagePhoto(SiteSession s, byte[] photo)
        {
            // The photo travels as a JSON string holding a PNG data URL with base64 content; for
            // {1, 2, 3} the payload ends in "AQID".
            var resp = s.Http.PostAsync("Pages/Registro.aspx/LoadImgPerfilProfesional", new StringContent(
                "{\"imgPro\":\"data:image/png;base64," + Convert.ToBase64String(photo) + "\"}", Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
            // The response text becomes the failure message if the page method answers with an
            // error status.
            Assert.True(resp.IsSuccessStatusCode, resp.ToString());
        }

        [Fact]
        public void S5_Registro_asks_admin_for_locality_and_subrubric()
        {
            using (var s = OpenRegistro(true))
            {
                // Both request forms only report "Enviado" here; nothing else about the sent
                // message is checked.
                s.Click(F("btnSendLocalityToAdmin"), Fields("EmailLocality", "alguien@test.local", "MessageLocality", "Tandil, Buenos Aires"));
                Assert.Equal("Enviado", s.Alert);
                s.Click(F("btnSendSubRubricToAdmin"), Fields("EmailSubRubric", "alguien@test.local", "MessageSubRubric", "Hogar: Vidriero"));
                Assert.Equal("Enviado", s.Alert);
            }
        }

        [Fact]
        public void S6_My_profile_shows_and_saves_client_and_professional()
        {
            var client = NewEmail("pcli"); RegisterClient(client, Pass);
            using (var s = new SiteSession())
            {
                s.LogIn(client, Pass);
                s.Get("MyProfile.aspx");
                Assert.Contains(client, s.Html);
                // The page shows the stored birth date day first, so 2 January 1990 appears as
                // "02/01/1990", matching the API value checked below.
                Assert.Equal("02/01/1990", s.InputValue("txtEditClientFecha"));
                s.Click(F("btnGuardarCliente"), Fields("txtEditClientTelefono", "4999888"));
                Assert.Equal("OK", s.Alert);
                // An unparsable date gives the error alert, and the API check afterwards shows the
                // birth date kept its old value.
                s.Click(F("btnGuardarCliente"), Fields("txtEditClientFecha", "no es fecha"));
                Assert.Equal("Disculpe, ocurrio un error.", s.Alert);
            }
            var c = ApiGetByEmail("Client", client, Pass);
            Assert.Equal("4999888", (string)c["Telephone"]);
            Assert.Equal(new DateTime(1990, 1, 2), (DateTime)c["DayOfBorn"]);

            var prof = NewEmail("ppro"); RegisterProfessional(prof, Pass);
            string iva;
            using (var s = new SiteSession())
            {
                s.LogIn(prof, Pass);
                s.Get("MyProfile.aspx");
                Assert.Equal(prof, s.InputValue("txtCorreoProfesional"));
                // the IVA list shows the professional's own category; another one is chosen
                var ivas = s.Options("ddlCondicionIVAProEdit");
                // The dropdown lists every API IVA category, and its starting selection is the
                // first category's id.
                Assert.Equal(CallApi(HttpMethod.Get, "CategoryIVA").Count(), ivas.Count);
                Assert.Equal(FirstId("CategoryIVA").ToString(), s.FormValues()[F("ddlCondicionIVAProEdit")]);
                iva = ivas.Last().Key;
                s.DoPostBack(F("ddlCondicionIVAProEdit"), "", Fields("ddlCondicionIVAProEdit", iva));
                s.Click(F("btnGuardarProfesional"), Fields("txtHorarioPRoEdit", "Lunes a viernes", "txtServicios", "Instalaciones"));
                Assert.Equal("OK", s.Alert);
            }
            var p = ApiGetByEmail("Professional", prof, Pass);
            Assert.Equal("Lunes a viernes", (string)p["WorkHour"]);
            Assert.Equal("Instalaciones", (string)p["Service"]);
            // The chosen option key must equal the stored idCategoryIVA read as a string.
            Assert.Equal(iva, (string)p["idCategoryIVA"]);
            // Saving the profile leaves the birth date unchanged.
            Assert.Equal(new DateTime(1985, 3, 4), (DateTime)p["DayOfBorn"]);
        }

        [Fact]
        public void S7_Change_password_checks_old_one_then_changes_it()
        {
            var email = NewEmail("pwd"); RegisterProfessional(email, Pass);
            using (var s = new SiteSession())
            {
                s.LogIn(email, Pass);
                s.Get("ChangePassword.aspx");
                s.Click(F("btnChangePassword"), Fields("txtPassOld", "noesmiclave", "txtPassNew", "nueva12345", "txtPassConfirm", "nueva12345"));
                Assert.Equal("La contraseña anterior no es correcta", s.Alert);
                s.Click(F("btnChangePassword"), Fields("txtPassOld", Pass, "txtPassNew", "nueva12345", "txtPassConfirm", "nueva12345"));
                Assert.Equal("La contraseña se ha cambiado exitosamente", s.Alert);
            }
            // The API accepts the new password after the change.
            Assert.True((bool)ApiLogin(email, "nueva12345")["Login"]);
        }

        [Fact]
        public void S12_Chosen_plan_is_paid_and_listed_in_my_payments()
        {
            var email = NewEmail("pay"); RegisterProfessional(email, Pass);
            using (var s = new SiteSession())
            {
                s.LogIn(email, Pass);
                s.Get("MyProfile.aspx");
                // The semester plan button starts the payment. The test then loads the
                // confirmation page directly.
                s.Click(F("btnPagoSemestral"));
                s.Get("Pages/PagoRealizado.aspx");
                Assert.Contains("Pago realizado", s.Html);
                s.Get("Pages/MisPagos.aspx");
                Assert.Contains("Semestral", s.Html);
                // My payments must list today's date in day/month/year form.
                Assert.Contains(DateTime.Today.ToString("dd/MM/yyyy"), s.Html);
            }
            // After payment the professional's estadoPago is 1.
            Assert.Equal(1, (int)ApiGetByEmail("Professional", email, Pass)["estadoPago"]);
        }

        [Fact]
        public void S17_Rate_profile_page_shows_own_profile()
        {
            var email = NewEmail("cal"); RegisterProfessional(email, Pass, "Sosa,Marta");
            using (var s = new SiteSession())
            {
                s.LogIn(email, Pass);
                s.Get("CalificarPerfil.aspx");
                Assert.Contains("Sosa,Marta", s.Html);
                Assert.Equal(email, s.InputValue("txtCorreoProfesional"));
                // Loading the rating page raises no alert.
                Assert.Null(s.Alert);
            }
        }

        [Fact]
        public void S18_ChargeLocalities_page_method_lists_a_province_localities()
        {
            var province = FirstId("Province");
            // The expected locality names come straight from the API for the first province.
            var expected = CallApi(HttpMethod.Get, "Locality?id=" + province + "&Province=Province").Select(x => (string)x["Name"]).ToList();
            using (var s = new SiteSession())
            {
                // The province id is sent as a JSON string.
                var resp = s.Http.PostAsync("Pages/Registro.aspx/ChargeLocalities",
                    new StringContent("{\"id\":\"" + province + "\"}", Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
                var body = JObject.Parse(resp.Content.ReadAsStringAsync().GetAwaiter().GetResult());
                // ASP.NET AJAX page methods wrap their result in a "d" property, so the names are
                // read from it in the order returned.
                Assert.Equal(expected, body["d"].Select(x => (string)x["Name"]).ToList());
            }
        }

        [Fact]
        public void S19_About_forgot_password_and_view_switcher()
        {
            using (var s = new SiteSession())
            {
                s.Get("About.aspx");
                Assert.Contains("Acerca de", s.Html);
                s.Get("Pages/Login.aspx");
                s.DoPostBack(F("lnkOlvidoContraseña"));
                Assert.Contains("¿Olvidó su contraseña?", s.Html);
                Assert.Contains("Desktop view", s.Html);
                // The switch-view link is taken from the rendered HTML. HtmlDecode turns the
                // HTML-encoded href back into a usable URL before it is requested.
                var link = System.Text.RegularExpressions.Regex.Match(s.Html, "href=\"([^\"]*__FriendlyUrls_SwitchView[^\"]*)\"").Groups[1].Value;
                s.Get(System.Web.HttpUtility.HtmlDecode(link));
                // After switching, the page offers the mobile view and still shows the
                // forgotten-password view.
                Assert.Contains("Mobile view", s.Html);
                Assert.Contains("¿Olvidó su contraseña?", s.Html);
            }
        }
    }
}
