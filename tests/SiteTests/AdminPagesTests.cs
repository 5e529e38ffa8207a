/*
 * Drives the site's administrator pages over HTTP through a SiteSession logged in as a freshly
 * created admin. Tests click buttons, fire grid postbacks with a command and row index, then read
 * the alert text, input values and grid rows. The client and professional tests also confirm saved
 * values through the API with the user's own token. The helpers come in through static imports of
 * SiteSession and SearchPublishTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;
using static SiteTests.SiteSession;
using static SiteTests.SearchPublishTests;

namespace SiteTests
{
    /// <summary>S13-S16: the administrator's rubric, subrubric, client and professional pages, driven over HTTP
    /// against the running site and API (scripts/start-api.sh, scripts/start-site.sh).</summary>
    public class AdminPagesTests
    {
        /// <summary>
        /// One password serves both the new admins and the users registered here.
        /// </summary>
        const string Pass = "clave1234";

        static string Tag() => Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The link to the rubric page in the landing HTML confirms the admin menu before the
        /// target page opens. The caller disposes the returned session.
        /// </summary>
        static SiteSession Admin(string page)
        {
            var s = new SiteSession();
            s.LogIn(NewAdmin(Pass), Pass);
            Assert.Contains("GestionarRubros.aspx", s.Html);
            s.Get(page);
            return s;
        }

        [Fact]
        public void S13_Admin_rubrics_add_edit_delete()
        {
            // names start with Z so the rubric lists other pages read first stay as seeded
            string name = "Zrub " + Tag(), renamed = "Zren " + Tag();
            using (var s = Admin("GestionarRubros.aspx"))
            {
                s.Click(F("btnNuevo"));
                s.Click(F("btnGuardar"), new Dictionary<string, string> { [F("txtNombre")] = name });
                Assert.Equal("Agregado correctamente", s.Alert);
                Assert.True(Row(s, "gvRubros", name) >= 0);

                // The postback argument is the command name, '$', and the grid row index found by
                // Row. Row gives -1 when no row shows the text.
                s.DoPostBack(F("gvRubros"), "EditRubro$" + Row(s, "gvRubros", name));
                Assert.Equal(name, s.InputValue("txtNombre"));
                Assert.Equal("Modificar", s.InputValue("btnGuardar"));
                // The same save button now renames, since it reads "Modificar" in edit mode.
                s.Click(F("btnGuardar"), new Dictionary<string, string> { [F("txtNombre")] = renamed });
                Assert.Equal("Modificado correctamente", s.Alert);
                Assert.True(Row(s, "gvRubros", renamed) >= 0);
                Assert.Equal(-1, Row(s, "gvRubros", name));

                // a rubric that has subrubrics stays
                s.DoPostBack(F("gvRubros"), "DeleteRubro$" + Row(s, "gvRubros", "Construccion"));
                // Construccion keeps subrubrics, so its delete is refused with this alert.
                Assert.Equal("No se puede eliminar el Rubro, contiene Subrubros asociados", s.Alert);

                s.DoPostBack(F("gvRubros"), "DeleteRubro$" + Row(s, "gvRubros", renamed));
                Assert.Equal("El Rubro fue eliminado", s.Alert);
                Assert.Equal(-1, Row(s, "gvRubros", renamed));
                Assert.True(Row(s, "gvRubros", "Construccion") >= 0);
            }
        }

        [Fact]
        public void S14_Admin_subrubrics_add_and_delete_the_clicked_row()
        {
            // Two entries make sure the deleted row is not row 0, so the test shows that the
            // clicked row is the one removed.
            string first = "Zsub " + Tag(), second = "Zsub " + Tag();
            using (var s = Admin("GestionarSubRubros.aspx"))
            {
                foreach (var name in new[] { first, second })
                {
                    s.Click(F("btnNuevo"));
                    // The key of the last rubric option is the value posted for the dropdown.
                    var rubric = s.Options("ddlRubros").Last().Key;
                    s.Click(F("btnGuardar"), new Dictionary<string, string> { [F("txtNombre")] = name, [F("ddlRubros")] = rubric });
                    Assert.Equal("Agregado correctamente!", s.Alert);
                    Assert.True(Row(s, "gvSubRubros", name) >= 0);
                }

                var row = Row(s, "gvSubRubros", second);
                Assert.True(row > 0);
                s.DoPostBack(F("gvSubRubros"), "DeleteSubRubro$" + row);
                Assert.Equal("Eliminado correctamente!", s.Alert);
                Assert.Equal(-1, Row(s, "gvSubRubros", second));
                Assert.True(Row(s, "gvSubRubros", first) >= 0);
                // The seeded subrubric is untouched by the delete.
                Assert.True(Row(s, "gvSubRubros", "Plomero") >= 0);
            }
        }

        [Fact]
        public void S15_Admin_clients_edit_and_delete()
        {
            string cli = NewEmail("cli"), tag = Tag();
            RegisterClient(cli, Pass);
            // The API login answers JSON, and its Id is compared with the hidden field of the edit
            // popup.
            var id = (int)ApiLogin(cli, Pass)["Id"];
            using (var s = Admin("ClientDetalles.aspx"))
            {
                s.DoPostBack(F("gvClientes"), "Editar$" + Row(s, "gvClientes", cli));
                Assert.Contains("ShowPopup();", s.Html);
                Assert.Equal(id.ToString(), s.InputValue("idhidden"));
                // A non-numeric DNI makes the save fail with an alert starting "Error: ".
                s.Click(F("btnSave"), new Dictionary<string, string> { [F("txtDNI")] = "abc", [F("txtFechaNacimiento")] = "1991-05-06" });
                Assert.StartsWith("Error: ", s.Alert);

                s.Click(F("btnSave"), new Dictionary<string, string>
                {
                    [F("txtNombre")] = "Nuevo," + tag, [F("txtCorreo")] = cli, [F("txtDNI")] = "22333444", [F("txtDomicilio")] = "Calle 9",
                    [F("txtFechaNacimiento")] = "1991-05-06", [F("txtTelefono")] = "999"
                });
                Assert.Equal("Cliente guardado con exito!", s.Alert);
                Assert.True(Row(s, "gvClientes", tag) >= 0);
                // The API, called with the client's own token, must return the DNI that was saved.
                Assert.Equal("22333444", (string)CallApi(HttpMethod.Get, "Client?Email=" + Uri.EscapeDataString(cli), token: (string)ApiLogin(cli, Pass)["Token"])["DNI"]);

                s.DoPostBack(F("gvClientes"), "DeleteCliente$" + Row(s, "gvClientes", cli));
                Assert.Equal("El Cliente fue eliminado", s.Alert);
                Assert.Equal(-1, Row(s, "gvClientes", cli));
            }
        }

        [Fact]
        public void S16_Admin_professionals_view_edit_and_delete()
        {
            string pro = NewEmail("pro"), hours = "8-12 " + Tag();
            RegisterProfessional(pro, Pass, "Gomez,Luis");
            using (var s = Admin("Pages/ManageProfessionals.aspx"))
            {
                // The grid id is spelled as the page spells it.
                s.DoPostBack(F("gvProfessinals"), "Edit$" + Row(s, "gvProfessinals", pro));
                Assert.Contains("ShowPopup();", s.Html);
                Assert.Equal(pro, s.InputValue("txtCorreoProfesional"));
                // The stored name "Gomez,Luis" is split at the comma into surname and first-name
                // fields, and it is rejoined on save.
                Assert.Equal("Gomez", s.InputValue("txtApellidoProfesional"));
                Assert.Equal("Luis", s.InputValue("txtNombreProfesional"));
                // "9-18" here and "Calle 2" below are values the test expects registration to have
                // stored.
                Assert.Equal("9-18", s.InputValue("txtHorarioLaboralProfesional"));

                s.Click(F("btnSave"), new Dictionary<string, string> { [F("txtHorarioLaboralProfesional")] = hours, [F("txtNombreProfesional")] = "Pedro" });
                Assert.Equal("Profesional guardado con exito!", s.Alert);
                var token = (string)ApiLogin(pro, Pass)["Token"];
                var saved = (JObject)CallApi(HttpMethod.Get, "Professional?Email=" + Uri.EscapeDataString(pro), token: token);
                Assert.Equal(hours, (string)saved["WorkHour"]);
                Assert.Equal("Gomez,Pedro", (string)saved["Name"]);
                // The address, left unedited on the page, keeps its registered value.
                Assert.Equal("Calle 2", (string)saved["Address"]);

                s.DoPostBack(F("gvProfessinals"), "Delete$" + Row(s, "gvProfessinals", pro));
                // The deleted professional no longer shows in the grid.
                Assert.Equal("Eliminado", s.Alert);
                Assert.Equal(-1, Row(s, "gvProfessinals", pro));
            }
        }
    }
}
