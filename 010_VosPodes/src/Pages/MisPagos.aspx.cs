/*
 * Shows the logged-in professional's payments in a grid on the first load of the page. The login
 * object kept in Session supplies the bearer token and email. CargarDatos first asks the API's
 * Professional resource for the professional with that email, then asks Payments with that
 * professional's Id, and binds the result newest first. Any exception along the way is caught and
 * shown as a browser alert through MostrarMensaje.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;
using ViewModels.ViewModels;


namespace Vos_Podes.Pages
{
    public class MisPagos : System.Web.UI.Page
    {
        protected GridView gvPagos;

        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();
        protected void Page_Load(object sender, EventArgs e)
        {
            

            // Postbacks do not rebind the grid, so the rows shown after a postback are the ones
            // the grid restores from its own view state.
            if (!Page.IsPostBack)
            {
                CargarDatos();
            }
            else
            {


            }          

        }

        private void CargarDatos()
        {
            try
            {
                // A missing session entry gives null here, so reading login.Token below throws
                // into the catch, which shows the exception message.
                LoginViewModel login = (LoginViewModel)Session["LoginViewModel"];

                var client = new RestSharp.RestClient(UrlApi);
                var request = new RestRequest("Professional")
                {
                    Method = Method.GET
                };
                request.AddHeader("Authorization", "Bearer " + login.Token);
                request.AddParameter("Email", login.Email);

                request.RequestFormat = DataFormat.Json;


                var response = client.Execute(request);


                // The Payments call is made only when this body deserializes to a professional,
                // because its Id is the key for that second request.
                var profesional = GetContent<ProfessionalViewModel>(response);

                if (profesional != null)
                {

                    var requestPago = new RestRequest("Payments")
                    {
                        Method = Method.GET
                    };

                    requestPago.AddHeader("Authorization", "Bearer " + login.Token);
                    requestPago.AddParameter("id", profesional.Id);

                    requestPago.RequestFormat = DataFormat.Json;

                    var responsePago =  client.Execute(requestPago);

                    var lsPago = GetContent<List<PaymentViewModel>>(responsePago);

                    // A null list (an empty body) or an empty one leaves the grid unbound.
                    if (lsPago != null && lsPago.Count > 0 && responsePago.IsSuccessful)
                    {
                        gvPagos.DataSource = null;
                        // Newest payment first. The sorted sequence is only enumerated when
                        // DataBind runs on the next line.
                        gvPagos.DataSource = lsPago.OrderByDescending(x => x.Date);
                        gvPagos.DataBind();
                    }
                }


            }
            catch (Exception ex)
            {
                MostrarMensaje(ex.Message);
            }
        }

        static T GetContent<T>(IRestResponse response)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }

        private void MostrarMensaje(string Mensaje)
        {
            // JavaScriptStringEncode escapes quotes and backslashes so the message cannot end the
            // single-quoted alert string early.
            string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, typeof(System.Web.UI.Page), "alerta", script, false);
        }
    }
}
