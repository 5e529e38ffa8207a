/*
 * Checks search of professionals, contact requests, notifications, the publications page and the
 * my-publications page from end to end. Each test registers fresh accounts marked with random tags
 * and places data through the API, then drives the site pages through a SiteSession and checks
 * grid rows and alert text. Row is the shared probe: it cuts one grid's table out of the rendered
 * HTML and finds a data row by substring. Professional, Publish and SecondPlace call the API
 * directly, logging in first for a token, so publications land where the page filters will or will
 * not find them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static SiteTests.SiteSession;

namespace SiteTests
{
    /// <summary>S8-S11: search and contact professionals, notifications, publications and my publications,
    /// driven over HTTP against the running site and API (scripts/start-api.sh, scripts/start-site.sh).</summary>
    public class SearchPublishTests
    {
        /// <summary>
        /// Every account here is registered with this password, and Professional, Publish and
        /// LoggedIn log in again with it, so all of them depend on this one value.
        /// </summary>
        const string Pass = "clave1234";

        /// <summary>
        /// Takes the first eight hex characters of a fresh GUID, such as "3f2a9c01" from
        /// "3f2a9c01…", so each test can pick out its own rows among data left by earlier runs.
        /// </summary>
        static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>Index of the grid's data row that shows text, -1 if none.</summary>
        public static int Row(SiteSession s, string grid, string text)
        {
            // Singleline lets the dot match newlines, and the lazy .*? stops at the first closing
            // table tag. If the grid id is absent, Value is empty and the method returns -1.
            var table = Regex.Match(s.Html, "<table[^>]*id=\"ctl00_MainContent_" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            // Header rows are dropped before indexing, so the index counts data rows only. That is
            // the number S8 appends to "Edit$" as the grid command argument. If several rows hold
            // the text, the first one is returned.
            return Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline).Cast<Match>()
                .Where(m => !m.Value.Contains("<th")).ToList().FindIndex(m => m.Value.Contains(text));
        }

        /// <summary>
        /// Logs in as the professional to get a token, then reads its API record. The cast throws
        /// if the answer is not a JSON object.
        /// </summary>
        static JObject Professional(string email) =>
            (JObject)CallApi(HttpMethod.Get, "Professional?Email=" + Uri.EscapeDataString(email), token: (string)ApiLogin(email, Pass)["Token"]);

        /// <summary>
        /// The professional's Id comes from its own API record, so the publication is attached to
        /// that account. A second login supplies the token for the post.
        /// </summary>
        static void Publish(string email, string title, int locality, int sub) =>
            CallApi(HttpMethod.Post, "Publishes", new { Title = title, Descripcion = "d", idProfessional = (int)Professional(email)["Id"], idLocality = locality, idSubRubric = sub },
                (string)ApiLogin(email, Pass)["Token"]);

        /// <summary>Id of the second province and rubric, and of their first locality and subrubric.</summary>
        static int[] SecondPlace()
        {
            // Index [1] takes the second entry of each API list, so at least two provinces and two
            // rubrics must exist. Callers read the returned array as place[0] province, place[1]
            // rubric, place[2] locality and place[3] subrubric.
            int province = (int)CallApi(HttpMethod.Get, "Province")[1]["Id"], rubric = (int)CallApi(HttpMethod.Get, "Rubric")[1]["Id"];
            return new[] { province, rubric, FirstId("Locality?id=" + province + "&Province=Province"), FirstId("SubRubric?id=" + rubric + "&Rubric=Rubrics") };
        }

        static SiteSession LoggedIn(string email)
        {
            var s = new SiteSession();
            s.LogIn(email, Pass);
            // A failed login stops the test here, not later at a confusing grid assertion.
            Assert.Contains("Bienvenido", s.Html);
            return s;
        }

        [Fact]
        public void S8_Search_professionals_and_send_contact_request()
        {
            // The two professionals differ only by tag in their names, so a name search for tag
            // must keep one and drop the other.
            string tag = Tag(), other = Tag(), pro = NewEmail("pro"), cli = NewEmail("cli");
            RegisterProfessional(pro, Pass, "Busca," + tag);
            RegisterProfessional(NewEmail("pro"), Pass, "Busca," + other);
            RegisterClient(cli, Pass);
            using (var s = LoggedIn(cli))
            {
                s.Get("SearchProfessional.aspx");
                Assert.True(Row(s, "gvProfessinals", tag) >= 0);
                Assert.True(Row(s, "gvProfessinals", other) >= 0);

                // The dynamic filter row is switched on, set to search by Name and given the tag.
                // The assertion on other then shows that the filter narrowed the grid.
                s.Click(F("btnBuscar"), new Dictionary<string, string>
                { [F("chkDinamic1")] = "on", [F("selectdinamic1")] = "Name", [F("txtdinamic1")] = tag });
                Assert.True(Row(s, "gvProfessinals", tag) >= 0);
                Assert.Equal(-1, Row(s, "gvProfessinals", other));

                // The row index is computed again after the search because the filtered grid
                // renumbers its rows. The Edit command on that row is what sends the contact
                // request.
                s.DoPostBack(F("gvProfessinals"), "Edit$" + Row(s, "gvProfessinals", tag));
                Assert.Equal("Solicitud enviada correctamente", s.Alert);
                // the API refuses the same request twice
                s.DoPostBack(F("gvProfessinals"), "Edit$" + Row(s, "gvProfessinals", tag));
                Assert.Equal("No se pudo procesar la solicitud", s.Alert);
            }
            var p = Professional(pro);
            // The refused second request left no extra record, so the professional holds exactly
            // one contact.
            Assert.Equal(1, (int)CallApi(HttpMethod.Get, "Contact?IdProfessional=" + p["Id"], token: (string)ApiLogin(pro, Pass)["Token"]));
        }

        [Fact]
        public void S9_Notifications_page_lists_own_requests_and_master_counts_received()
        {
            string sender = NewEmail("pro"), receiver = NewEmail("pro"), cli = NewEmail("cli"), tag = Tag(), cliTag = Tag();
            RegisterProfessional(sender, Pass, "Envia," + tag);
            RegisterProfessional(receiver, Pass);
            RegisterClient(cli, Pass, "Cli," + cliTag);
            JObject from = Professional(sender), to = Professional(receiver);
            var cliId = (int)ApiLogin(cli, Pass)["Id"];
            // One request comes from a professional and one from a client, each naming its own
            // tag. This lets the page checks below show that each sender sees only what it sent.
            CallApi(HttpMethod.Post, "Contact", new { FromIdProfessional = (int)from["Id"], ToIdProfessional = (int)to["Id"], NombreCliente = tag, EstadoContacto = 1, EmailProfessional = receiver });
            CallApi(HttpMethod.Post, "Contact", new { FromIdClient = cliId, ToIdProfessional = (int)to["Id"], NombreCliente = cliTag, EstadoContacto = 1, EmailProfessional = receiver });

            using (var s = LoggedIn(sender))
            {
                s.Get("Pages/Notificaciones.aspx");
                Assert.True(Row(s, "gvNotificaciones", tag) >= 0);
                Assert.Equal(-1, Row(s, "gvNotificaciones", cliTag));
            }
            using (var s = LoggedIn(cli))
            {
                s.Get("Pages/Notificaciones.aspx");
                Assert.True(Row(s, "gvNotificaciones", cliTag) >= 0);
                Assert.Equal(-1, Row(s, "gvNotificaciones", tag));
            }
            using (var s = LoggedIn(receiver))
            {
                // The receiver got both requests, so after the timer postback the master page's
                // noti input reads 2.
                s.DoPostBack("ctl00$Timer1");
                Assert.Equal("2", s.InputValue("noti"));
            }
        }

        [Fact]
        public void S10_Publications_list_filter_and_create()
        {
            string pro = NewEmail("pro"), cli = NewEmail("cli"), title = "Pub " + Tag();
            RegisterProfessional(pro, Pass);
            RegisterClient(cli, Pass);
            using (var s = LoggedIn(cli))
            {
                s.Get("Pages/Publicacion.aspx");
                Assert.Contains("ctl00_MainContent_gvPublicaciones", s.Html);
                // A client sees the list but not the new-publication button.
                Assert.DoesNotContain("ctl00_MainContent_imgnew", s.Html);
            }
            using (var s = LoggedIn(pro))
            {
                s.Get("Pages/Publicacion.aspx");
                Assert.Contains("ctl00_MainContent_imgnew", s.Html);
                // published in the province's second locality, chosen in the form
                var second = s.Options("ddlLocalidadModal")[1].Key;
                // Posting the new value back fires the dropdown's change before the create click,
                // so the publication takes the second locality.
                s.DoPostBack(F("ddlLocalidadModal"), "", new Dictionary<string, string> { [F("ddlLocalidadModal")] = second });
                s.Click(F("CrearPublicacion"), new Dictionary<string, string> { [F("txtTituloModal")] = title, [F("txtDetalleModal")] = "Detalle" });
                Assert.Equal("Publicacion creada", s.Alert);
                Assert.True(Row(s, "gvPublicaciones", title) >= 0);

                // the filters start on the first subrubric and locality
                s.Click(F("btnBuscaar"));
                Assert.Equal(-1, Row(s, "gvPublicaciones", title));

                s.DoPostBack(F("Localidad"), "", new Dictionary<string, string> { [F("Localidad")] = second });
                s.Click(F("btnBuscaar"));
                Assert.True(Row(s, "gvPublicaciones", title) >= 0);

                // after a province and rubric change the filter is the locality and subrubric shown first
                var place = SecondPlace(); var there = "Alli " + Tag();
                // Placed through the API in the second province and rubric, so only the filter
                // changes below can reveal it.
                Publish(pro, there, place[2], place[3]);
                s.DoPostBack(F("ddlProvincia"), "", new Dictionary<string, string> { [F("ddlProvincia")] = place[0].ToString() });
                s.DoPostBack(F("ddlRubroProfesional"), "", new Dictionary<string, string> { [F("ddlRubroProfesional")] = place[1].ToString() });
                s.Click(F("btnBuscaar"));
                Assert.True(Row(s, "gvPublicaciones", there) >= 0);
            }
        }

        [Fact]
        public void S11_My_publications_with_filters()
        {
            string pro = NewEmail("pro"), mine = "Mia " + Tag(), theirs = "Otra " + Tag(), other = NewEmail("pro");
            RegisterProfessional(pro, Pass);
            RegisterProfessional(other, Pass);
            // both in the first locality and subrubric, where the page's filters start
            int locality = FirstId("Locality?id=" + FirstId("Province") + "&Province=Province"), sub = FirstId("SubRubric?id=" + FirstId("Rubric") + "&Rubric=Rubrics");
            // Two professionals publish in the same place, so the missing "theirs" row shows that
            // the page lists only the logged-in professional's publications.
            Publish(pro, mine, locality, sub);
            Publish(other, theirs, locality, sub);
            var place = SecondPlace(); var there = "Alli " + Tag();
            Publish(pro, there, place[2], place[3]);
            using (var s = LoggedIn(pro))
            {
                s.Get("Pages/MisPublicaciones.aspx");
                Assert.True(Row(s, "gvMisPublicaciones", mine) >= 0);
                Assert.Equal(-1, Row(s, "gvMisPublicaciones", theirs));

                s.Click(F("btnBuscaar"));
                Assert.True(Row(s, "gvMisPublicaciones", mine) >= 0);

                // Moving the locality filter to the second option leaves mine's locality, so the
                // search must drop it.
                s.DoPostBack(F("ddlLocalidad"), "", new Dictionary<string, string> { [F("ddlLocalidad")] = s.Options("ddlLocalidad")[1].Key });
                s.Click(F("btnBuscaar"));
                Assert.Equal(-1, Row(s, "gvMisPublicaciones", mine));

                // Changing province and then rubric resets the filter to their first locality and
                // subrubric, which is where SecondPlace published there.
                s.DoPostBack(F("ddlProvincia"), "", new Dictionary<string, string> { [F("ddlProvincia")] = place[0].ToString() });
                s.DoPostBack(F("ddlCategoria"), "", new Dictionary<string, string> { [F("ddlCategoria")] = place[1].ToString() });
                s.Click(F("btnBuscaar"));
                Assert.True(Row(s, "gvMisPublicaciones", there) >= 0);
            }
        }
    }
}
