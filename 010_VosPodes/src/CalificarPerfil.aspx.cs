/*
 * Shows a professional's profile. On the first request it reads the login stored in session. When
 * that login's role is "Professional" or "Professional/Client", it fetches the profile from the
 * REST API by email and copies its fields into the page controls. Postbacks skip the API call and
 * only restore professionalViewModel from session. Any exception along the way, including a
 * missing login in session, is caught and shown as a browser alert instead of an error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using RestSharp;
using System.Net;
using ViewModels.ViewModels;

namespace Vos_Podes
{
    public partial class CalificarPerfil : System.Web.UI.Page
    {
      
        ProfessionalViewModel professionalViewModel;
        /// <summary>
        /// Read once per page instance. If the "UrlApi" setting is absent, ToString on null throws
        /// while the page object is being constructed, before any handler runs.
        /// </summary>
        private string UrlApi = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"].ToString();

        /// <summary>
        /// Deserializes the raw response body as JSON into T without checking the HTTP status. An
        /// error body that is not valid JSON throws, and the caller's catch block handles it.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                CargarDatos();
            }
            else
            {
                // Postbacks do not refetch. This reads whatever object is stored under this
                // session key, which is null if nothing was put there.
                professionalViewModel = (ProfessionalViewModel)Session["professionalViewModel"];
            }

        }
        private void MostrarMensaje(string Mensaje)
        {
            // JavaScriptStringEncode escapes quotes and backslashes, so a message such as "can't"
            // stays inside the single-quoted alert literal.
            string script = @"<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + @"');</script>";

            // Because the key "alerta" and the Page type are fixed, only the first message
            // registered in a request is emitted.
            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }

        private void CargarDatos()
        {
            try
            {

                LoginViewModel login = (LoginViewModel)Session["LoginViewModel"];
                // A null session entry throws NullReferenceException here, and the catch turns it
                // into an alert. Any other role leaves the fields empty and shows no message.
                if (login.rol.Name == "Professional" || login.rol.Name == "Professional/Client")
                {
                    RestClient client = new RestClient(UrlApi);
                    RestRequest request = new RestRequest("Professional", RestSharp.Method.GET);
                    request.AddHeader("Authorization", "Bearer " + login.Token);
                    request.AddParameter("Email", login.Email);
                    request.RequestFormat = DataFormat.Json;
                    IRestResponse response = client.Execute(request);
                    ProfessionalViewModel content = GetContent<ProfessionalViewModel>(response);
                    if (content != null)
                    {


                        nameUser.InnerText = content.Name;
                        txtCorreoProfesional.Text = content.Email;
                        txtAdressProfessional.Text = content.Address;
                        // A profile without a Locality throws here, and the fields after this line
                        // stay unset.
                        txtLocalidadProfesional.Text = content.Locality.Name;
                        txtReferenciasLaboralesProfesional.InnerText = content.References;
                        txtObservacionesProfesional.InnerText = content.Presentation;
                        txtServiciosProfesional.InnerText = content.Service;
                        txtTelefonoProfesional.Text = content.Telephone;
                        txtInstagramProfesional.Text = content.Instagram;
                        txtFacebookProfesional.Text = content.Facebook;


                    }
                }
            }
            catch (Exception ex)
            {

                MostrarMensaje("Error Professional: " + ex.Message);
            }

        }
    }


}
