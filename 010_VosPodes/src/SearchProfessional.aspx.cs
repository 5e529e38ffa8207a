/*
 * Lets a logged-in user browse professionals and send one of them a contact request. The first
 * request lists all professionals from the API, and the search button repeats the query with
 * category, subcategory and up to three checkbox-enabled select/text pairs as parameters. Both
 * paths drop the first entry whose email equals the user's own before binding gvProfessinals. An
 * Edit command on a row reads that row's data key, fetches the professional for its email, and
 * posts a contact record built from the session login. The bearer token for each call comes from
 * the LoginViewModel stored in Session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Utilities;
using ViewModels.ViewModels;
using RestSharp;
using Newtonsoft.Json;
using System.Web.Configuration;

namespace Vos_Podes
{
    public class SearchProfessional : System.Web.UI.Page
    {
        protected HtmlInputText filterCategory;
        protected HtmlInputText filterSubcategory;
        protected CheckBox chkDinamic1;
        protected HtmlSelect selectdinamic1;
        protected HtmlInputText txtdinamic1;
        protected CheckBox chkDinamic2;
        protected HtmlSelect selectdinamic2;
        protected HtmlInputText txtdinamic2;
        protected CheckBox chkDinamic3;
        protected HtmlSelect selectdinamic3;
        protected HtmlInputText txtdinamic3;
        protected GridView gvProfessinals;
        protected HtmlTable tableProffesional;

        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {         
            if (!Page.IsPostBack)
            {
                CargarDatos();
            }
        }

        /// <summary>
        /// Unfiltered listing: the request carries only the bearer token and no query parameters.
        /// </summary>
        private void CargarDatos()
        {
            try
            {
                LoginViewModel log = (LoginViewModel)Session["LoginViewModel"];


                var client = new RestClient(UrlApi);
                var request = new RestRequest("Professional")
                {
                    Method = Method.GET
                };
                request.AddHeader("Authorization", "Bearer " + log.Token);
               

                var response = client.Execute(request);

                var profesionales = GetContent<List<ProfessionalViewModel>>(response);

                // DataSource starts as null so that any path that produces no rows still binds an
                // empty grid at the end.
                gvProfessinals.DataSource = null;

                if (profesionales != null)
                {
                    if (profesionales.Count > 0 && response.IsSuccessful)
                    {
                        // Only the first professional with the user's email is removed. For
                        // example, 5 results with one match bind 4 rows, while a lone match leaves
                        // DataSource null and the grid empty.
                        var profesional = profesionales.FirstOrDefault(p => p.Email == log.Email);
                        if (profesional != null)
                        {
                            profesionales.Remove(profesional);
                        }
                        if (profesionales.Count > 0)
                        {
                            gvProfessinals.DataSource = profesionales;
                        }
                    }
                }
                gvProfessinals.DataBind();
            }
            catch
            {
                MostrarMensaje("Disculpe, ocurrio un error.");
            }
        }
        /// <summary>
        /// All eight filter parameters are sent on every search, with an empty string for a blank
        /// filter or an unchecked pair, so the request always carries the same set of keys.
        /// </summary>
        protected void BuscarProfesional_Click(object sender, EventArgs e)
        {
            try
            {
                LoginViewModel log = (LoginViewModel)Session["LoginViewModel"];


                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Professional")
                {
                    Method = Method.GET
                };
                request.AddHeader("Authorization", "Bearer " + log.Token);

                if (filterCategory.Value != string.Empty)
                {
                    request.AddParameter("category", filterCategory.Value);
                }
                else
                {
                    request.AddParameter("category", string.Empty);
                }
                if (filterSubcategory.Value != string.Empty)
                {
                    request.AddParameter("subcategory", filterSubcategory.Value);
                }
                else
                {
                    request.AddParameter("subcategory", string.Empty);
                }


                // A pair's values are sent only when its checkbox is ticked. The select and text
                // box states set by the CheckedChanged handlers are not consulted here.
                if (chkDinamic1.Checked)
                {
                    request.AddParameter("dinamicCat", selectdinamic1.Value);
                    request.AddParameter("dinamicText", txtdinamic1.Value);
                }
                else
                {
                    request.AddParameter("dinamicCat", string.Empty);
                    request.AddParameter("dinamicText", string.Empty);
                }

                if (chkDinamic2.Checked)
                {
                    request.AddParameter("dinamicCat2", selectdinamic2.Value);
                    request.AddParameter("dinamicText2", txtdinamic2.Value);
                }
                else
                {
                    request.AddParameter("dinamicCat2", string.Empty);
                    request.AddParameter("dinamicText2", string.Empty);
                }
                if (chkDinamic3.Checked)
                {
                    request.AddParameter("dinamicCat3", selectdinamic3.Value);
                    request.AddParameter("dinamicText3", txtdinamic3.Value);
                }
                else
                {
                    request.AddParameter("dinamicCat3", string.Empty);
                    request.AddParameter("dinamicText3", string.Empty);
                }

                request.RequestFormat = DataFormat.Json;

                var response = client.Execute(request);

                var profesionales = GetContent<List<ProfessionalViewModel>>(response);

                // Results are handled as in CargarDatos: the user's own entry is removed, and an
                // empty or failed answer binds an empty grid.
                gvProfessinals.DataSource = null;

                if (profesionales != null)
                {
                    if (profesionales.Count > 0 && response.IsSuccessful)
                    {
                        var profesional = profesionales.FirstOrDefault(p => p.Email == log.Email);
                        if (profesional != null)
                        {
                            profesionales.Remove(profesional);
                        }
                        if (profesionales.Count > 0)
                        {
                            gvProfessinals.DataSource = profesionales;
                        }
                    }
                }
                gvProfessinals.DataBind();
            }
            catch
            {
                MostrarMensaje("Disculpe, ocurrio un error.");
            }
        }


        static T GetContent<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        private void MostrarMensaje(string Mensaje)
        {
            string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "alerta", script, false);
        }

        /// <summary>
        /// Enables the first select and text box while the checkbox is ticked and disables them
        /// otherwise. It runs during the next postback after the checkbox changes.
        /// </summary>
        protected void ChkDinamic1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            selectdinamic1.Disabled = !chk.Checked;
            txtdinamic1.Disabled = !chk.Checked;
           
        }

        /// <summary>
        /// Same as ChkDinamic1_CheckedChanged, for the second pair of controls.
        /// </summary>
        protected void ChkDinamic2_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            selectdinamic2.Disabled = !chk.Checked;
            txtdinamic2.Disabled = !chk.Checked;
        }

        /// <summary>
        /// Same as ChkDinamic1_CheckedChanged, for the third pair of controls.
        /// </summary>
        protected void ChkDinamic3_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            selectdinamic3.Disabled = !chk.Checked;
            txtdinamic3.Disabled = !chk.Checked;
        }

        /// <summary>
        /// Handles row buttons. CommandArgument is the row index: a click in the third row gives
        /// "2", and DataKeys[2].Value is that professional's id. Only the Edit command does any
        /// work; other command names send nothing. An index or key that is not a number throws into
        /// the catch.
        /// </summary>
        protected void gvProfessinals_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {

                int index = Convert.ToInt32(e.CommandArgument);
                int id = Convert.ToInt32(gvProfessinals.DataKeys[index].Value);

                LoginViewModel login = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestSharp.RestClient(UrlApi);

                // The Edit command sends a contact request instead of editing the row. The
                // GridView still raises RowEditing for it, which is handled below.
                if (e.CommandName == "Edit")
                {

                    var requestP = new RestRequest("Professional")
                    {
                        Method = Method.GET
                    };
                    requestP.AddHeader("Authorization", "Bearer " + login.Token);
                    requestP.AddParameter("id", id );
                   
                    requestP.RequestFormat = DataFormat.Json;


                    // The professional is fetched again only for its email, which goes into the
                    // contact record.
                    var responseP = client.Execute(requestP);

                    ProfessionalViewModel professional = GetContent<ProfessionalViewModel>(responseP);

                    if (professional == null)
                    {
                        MostrarMensaje("Se produjo un error , por favor vuelva a intentar");
                        return;
                    }

                    ContactViewModel contact = new ContactViewModel();

                    // The sender id goes into the field that matches the user's role. A role that
                    // is neither Client nor Professional leaves both sender fields unset.
                    if(login.rol.Id == (int)Enums.TipoUsuario.Client)
                    {
                        contact.FromIdClient = login.Id;
                    }else if(login.rol.Id == (int)Enums.TipoUsuario.Professional)
                    {
                        contact.FromIdProfessional = login.Id;
                    }

                    contact.ToIdProfessional = id;


                    contact.NombreCliente = login.Name;
                    // Each new contact starts in the Enviado state.
                    contact.EstadoContacto = (int)Enums.EstadoContacto.Enviado;
                    contact.EmailProfessional = professional.Email;

                    string data = JsonConvert.SerializeObject(contact);

                    var clientP = new RestSharp.RestClient(UrlApi);
                    var request = new RestRequest("Contact")
                    {
                        Method = Method.POST
                    };
                    request.AddHeader("Authorization", "Bearer " + login.Token);
                    // The serialized contact is sent as the raw JSON body of the POST.
                    request.AddParameter("application/json; charset=utf-8", data, ParameterType.RequestBody);
                    request.RequestFormat = DataFormat.Json;


                    var response = clientP.Execute(request);


                    // A body that is not a bool throws into the catch even on success.
                    bool responseEdit = GetContent<bool>(response);

                    // Success requires both a successful status and a body of true. If either
                    // fails, the generic failure message is shown.
                    if (response.IsSuccessful && responseEdit)
                    {
                        MostrarMensaje("Solicitud enviada correctamente");
                    }else
                    {
                        MostrarMensaje("No se pudo procesar la solicitud");
                    }
                    
                }
            }
            catch (Exception E)
            {
                MostrarMensaje("Error: " + E.Message);
            }
        }

        /// <summary>
        /// A GridView raises RowEditing for a command named Edit and throws if that event is
        /// unhandled when no data source control is attached. This empty handler avoids that, and
        /// since EditIndex is never set, the row stays in read mode.
        /// </summary>
        protected void gvProfessinals_RowEditing(object sender, GridViewEditEventArgs e)
        {
            
        }

        protected void gvProfessinals_RowUpdated(object sender, GridViewUpdatedEventArgs e)
        {

        }
    }
}
