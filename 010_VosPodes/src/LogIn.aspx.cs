/*
 * Logs the user in by posting the form's credentials to the API's Login endpoint, and keeps the
 * returned LoginViewModel in Session["LoginViewModel"], where other pages read the bearer token.
 * The click handler runs the request on a task, waits for it, and then decides from what was
 * stored in Session whether to redirect home or show the refusal message. The registration button
 * records in Session whether the user signs up as a client or a professional, then sends them to
 * the registration page.
 */
using Utilities;
using ViewModels.ViewModels;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using RestSharp;
using System.Web.Configuration;

namespace Vos_Podes
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Instance fields start over on every request. The choice that reaches Registro.aspx
        /// travels in Session.
        /// </summary>
        private bool RegClient = false;
        private bool RegProfessional = false;

        private string UrlApi = WebConfigurationManager.AppSettings["UrlApi"].ToString();

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        #region Botones
        /// <summary>
        /// PostLogin contains no await, so it runs to completion inside DoWork. Wait() therefore
        /// returns only after the Session entry has been written, or left unset.
        /// </summary>
        protected void btnIngresar_Click(object sender, EventArgs e)
        {
            var task = System.Threading.Tasks.Task.Factory.StartNew(() => DoWork());
            task.Wait();

            try
            {
                // A login is null when the HTTP call failed or threw, or when it succeeded without
                // a token, because PostLogin stores nothing in those cases.
                LoginViewModel l = (LoginViewModel)Session["LoginViewModel"];
                if (l != null)
                {
                    if (l.Login)
                    {
                        Response.Redirect("~/Default.aspx", true);
                    }
                    else
                    {
                        MostrarMensaje(l.Msg);
                    }
                }
                else
                {
                    MostrarMensaje("Intente de nuevo, no se pudo igresar.");
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Ocurrio un error, no se ha podido logear");

            }
        }

        private void DoWork()
        {
            try
            {
                PostLogin();

            }
            catch
            {
                MostrarMensaje("Disculpe,Ocurrio un error.Por favor vuelva a intentar.");
            }

        }

        /// <summary>
        /// Stores a successful login only when a token came back. It stores a refused login as is,
        /// so that its Msg can be shown.
        /// </summary>
        private async void PostLogin()
        {
            try
            {
                var client = new RestClient(UrlApi);

                // The credentials go in the body, not in the address.
                var request = new RestRequest("Login", RestSharp.Method.POST);
                request.AddHeader("Accept", "application/json");
                // The JSON body carries Username and Password taken from the Value of the two
                // input controls.
                request.AddParameter("application/json; charset=utf-8", JsonConvert.SerializeObject(new { Username = txtUserName.Value, Password = txtContraseña.Value }), ParameterType.RequestBody);
                request.RequestFormat = DataFormat.Json;

                IRestResponse response = client.Execute(request);
                // The body is parsed before the status is checked. A failed call still parses, but
                // its result is never stored.
                LoginViewModel log = GetContent<LoginViewModel>(response);

                //Si se logueó
                if (response.IsSuccessful)
                {
                    if (log.Login)
                    {

                        if (log.Token != null)
                        {
                            Session.Add("LoginViewModel", log);
                        }
                    }
                    else
                    {
                        // a refused login is kept too, so btnIngresar_Click shows its reason (Msg)
                        Session.Add("LoginViewModel", log);
                    }
                }
            }
            catch (Exception)
            {
                MostrarMensaje("Disculpe,Ocurrio un error.Por favor vuelva a intentar.");
            }
        }


        protected void OlvidoContraseña_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Pages/OlvidoContraseña.aspx");
        }

        /// <summary>
        /// The client checkbox is tested first, so it wins when both boxes are checked. Both flags
        /// are written, so Registro.aspx always finds a boolean under each key.
        /// </summary>
        protected void btnRegistrar_Click(object sender, EventArgs e)
        {

            if (ckClient.Checked)
            {
                RegClient = false;
                Session.Add("RegClient", true);
                RegProfessional = false;
                Session.Add("RegProfessional", false);
                Response.Redirect("~/Pages/Registro.aspx");
            }
            else
            if(chProessional.Checked)
            {
                RegClient = false;
                Session.Add("RegClient", false);
                RegProfessional = true;
                Session.Add("RegProfessional", true);
                Response.Redirect("~/Pages/Registro.aspx");
            }
            else
            {
                MostrarMensaje("Seleccione como se quiere registrar");
            }
        }
        #endregion
        #region Metodos
        /// <summary>
        /// JavaScriptStringEncode escapes quotes and line breaks so that the message stays inside
        /// the single-quoted literal. For example, O'Brien becomes O\'Brien.
        /// </summary>
        private void MostrarMensaje(string Mensaje)
        {
            string script = "<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + "');</script>";

            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }
        /// <summary>
        /// Deserializes the body as T without looking at the status code. Callers check
        /// IsSuccessful themselves.
        /// </summary>
        private static T GetContent<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
        #endregion
    }
}
