/*
 * Shows the contacts of the logged-in user in a grid, read from the API's Contact resource with
 * the user's bearer token. The user's role decides whether the user's Id is sent as the client
 * filter or the professional filter. Data loads only on the first request, and any error becomes a
 * browser alert.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utilities;
using ViewModels;
using ViewModels.ViewModels;

namespace Vos_Podes.Pages
{
    public partial class Notificaciones : System.Web.UI.Page
    {
        #region Methods
        /// <summary>
        /// Base address of the REST API, taken from the UrlApi app setting when the page object is
        /// created.
        /// </summary>
        private string UrlApi = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"].ToString();
        #endregion


        /// <summary>
        /// Loads only on the first request. On postbacks the grid is rebuilt from view state
        /// without calling the API.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                CargarDatos();
            }
        }

        /// <summary>
        /// Cargar Datos de Tabla de Notificaciones
        /// </summary>
        private void CargarDatos()
        {
            try
            {
                // With no login in Session, Usuario is null, and the first access to it lands in
                // the catch below.
                LoginViewModel Usuario = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestClient(UrlApi);
                var request = new RestRequest("Contact", Method.GET);
                request.AddHeader("Authorization", "Bearer " + Usuario.Token);
                // A client sends its Id as FromidCliente and a professional sends it as
                // FromidProfessional, with the other parameter null. Any other role sends neither
                // filter.
                if (Usuario.rol.Id == (int)Enums.TipoUsuario.Client)
                {
                    request.AddParameter("FromidCliente", Usuario.Id);
                    request.AddParameter("FromidProfessional", null);
                }
                else if (Usuario.rol.Id == (int)Enums.TipoUsuario.Professional)
                {
                    request.AddParameter("FromidCliente", null);
                    request.AddParameter("FromidProfessional", Usuario.Id);
                }

                var response = client.Execute(request);
                var contactos = GetContent<List<ContactViewModel>>(response);

                // DataSource is cleared first and set only when the body parsed to a non-empty
                // list and the status was successful. A failure or an empty result still reaches
                // DataBind and shows no rows.
                gvNotificaciones.DataSource = null;

                if (contactos != null)
                {
                    if (contactos.Count > 0 && response.IsSuccessful)
                    {
                        if (contactos.Count > 0)
                        {
                            gvNotificaciones.DataSource = contactos;
                        }
                    }
                }
                gvNotificaciones.DataBind();
            }
            catch (Exception ex)
            {
                MostrarMensaje("Disculpe, ocurrio un error. " + ex.Message);
            }
        }

        #region Agregue CellFormatting

        private void gvNotificaciones_CellFormatting(object sender,
            System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (gvNotificaciones.Columns[e.ColumnIndex].HeaderText == "Artist")
            {
                if (e.Value != null)
                {
                    string artist = (string)e.Value;
                    artist = artist.ToLower();

                    if (artist.IndexOf("pink") > -1)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Converts long date to short date.
        /// </summary>
        private static void ShortFormDateFormat
            (System.Windows.Forms.DataGridViewCellFormattingEventArgs formatting)
        {
            if (formatting.Value != null)
            {
                try
                {
                    // Builds month/day/year with month and day unpadded and the year cut from its
                    // third digit on, so a four-digit year keeps only its last two digits.
                    System.Text.StringBuilder dateString = new System.Text.StringBuilder();
                    DateTime theDate = DateTime.Parse(formatting.Value.ToString());

                    // Create a short form date string.
                    dateString.Append(theDate.Month);
                    dateString.Append("/");
                    dateString.Append(theDate.Day);
                    dateString.Append("/");
                    dateString.Append(theDate.Year.ToString().Substring(2));
                    formatting.Value = dateString.ToString();
                    formatting.FormattingApplied = true;
                }
                catch (FormatException)
                {
                    // Set to false in case there are other handlers interested trying to
                    // format this DataGridViewCellFormattingEventArgs instance.
                    formatting.FormattingApplied = false;
                }
            }
        }
        #endregion

        #region Configurations Client Api Rest
        /// <summary>
        /// Deserializes the body with Json.NET and never checks the status; CargarDatos checks
        /// IsSuccessful and null itself.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Alerts the message in the browser. JavaScriptStringEncode keeps any quotes in it from
        /// ending the alert's string literal.
        /// </summary>
        private void MostrarMensaje(string Mensaje)
        {
            string alerta = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", alerta, false);
        }
        #endregion

    }
}
