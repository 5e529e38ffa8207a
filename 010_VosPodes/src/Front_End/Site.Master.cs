/*
 * Master page that protects every page with an anti-XSRF token and builds the menu from the
 * logged-in user's role. Page_Init reuses or creates the token cookie, binds it to
 * ViewStateUserKey and hooks PreLoad. In PreLoad, the token and user name are stored in ViewState
 * on the first request and compared on postbacks. Page_Load resets all menus to the logged-out
 * state, then shows the ones the session login's role allows. For professionals it also speeds up
 * the timer whose ticks fetch the notification count from the API.
 */
using RestSharp;
using System;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ViewModels;
using ViewModels.ViewModels;
using HttpCookie = System.Web.HttpCookie;

namespace Front_End
{
    public partial class SiteMaster : MasterPage
    {

        private const string AntiXsrfTokenKey = "__AntiXsrfToken";
        private const string AntiXsrfUserNameKey = "__AntiXsrfUserName";
        private string _antiXsrfTokenValue;

        public string footer = "";

        private string UrlApi = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"].ToString();

        protected void Page_Init(object sender, EventArgs e)
        {
            // El código siguiente ayuda a proteger frente a ataques XSRF
            var requestCookie = Request.Cookies[AntiXsrfTokenKey];
            Guid requestCookieGuidValue;
            // Only a cookie that parses as a GUID is reused; a missing or altered value gets a
            // fresh token instead of becoming the ViewStateUserKey.
            if (requestCookie != null && Guid.TryParse(requestCookie.Value, out requestCookieGuidValue))
            {
                // Utilizar el token Anti-XSRF de la cookie
                _antiXsrfTokenValue = requestCookie.Value;
                Page.ViewStateUserKey = _antiXsrfTokenValue;
            }
            else
            {
                // Generar un nuevo token Anti-XSRF y guardarlo en la cookie
                _antiXsrfTokenValue = Guid.NewGuid().ToString("N");
                Page.ViewStateUserKey = _antiXsrfTokenValue;

                var responseCookie = new HttpCookie(AntiXsrfTokenKey)
                {
                    HttpOnly = true,
                    Value = _antiXsrfTokenValue
                };
                // The Secure flag is set only when forms authentication requires SSL and this
                // request actually arrived over HTTPS.
                if (FormsAuthentication.RequireSSL && Request.IsSecureConnection)
                {
                    responseCookie.Secure = true;
                }
                Response.Cookies.Set(responseCookie);
            }

            // Hooked here because PreLoad fires after view state has been loaded, and the
            // validation in master_Page_PreLoad needs it.
            Page.PreLoad += master_Page_PreLoad;
        }

        protected void Timer1_Tick(object sender, EventArgs e)
        {
            GetNotifications();
        }
       
        private void GetNotifications()
        {
            try
            {
                // With no login in session, model.Token throws, and the catch shows a generic
                // alert.
                LoginViewModel model = (LoginViewModel)Session["LoginViewModel"];
                RestClient client = new RestClient(UrlApi);
                RestRequest request = new RestRequest("Contact", RestSharp.Method.GET);
                request.AddHeader("Authorization", "Bearer " + model.Token);
                // Asks for the contact count of the professional whose Id matches the login's Id;
                // the response body must be a bare JSON integer.
                request.AddParameter("IdProfessional", model.Id);
                IRestResponse response = client.Execute(request);
                var content = GetContent<int>(response);
                noti.Text= content.ToString();

            }
            catch(Exception ex)
            {

                MostrarMensaje("Disculpe, ocurrio un error.");
            
            }
        }
        private static T GetContent<T>(IRestResponse response)
        {

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }

        private void MostrarMensaje(string Mensaje)
        {
            string script = @"<script type='text/javascript'>alert('" + Mensaje + @"');</script>";

            // Because the key "alerta" and the Page type are fixed, only one alert script is
            // emitted per request.
            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }
        protected void master_Page_PreLoad(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Establecer el token Anti-XSRF
                ViewState[AntiXsrfTokenKey] = Page.ViewStateUserKey;
                // A null user name becomes an empty string, so an anonymous user compares equal on
                // postback.
                ViewState[AntiXsrfUserNameKey] = Context.User.Identity.Name ?? String.Empty;
            }
            else
            {
                // Validar el token Anti-XSRF
                if ((string)ViewState[AntiXsrfTokenKey] != _antiXsrfTokenValue
                    || (string)ViewState[AntiXsrfUserNameKey] != (Context.User.Identity.Name ?? String.Empty))
                {
                    throw new InvalidOperationException("Error de validación del token Anti-XSRF.");
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
           // Timer intervals are in milliseconds: 86400000 is 24 hours. This slows the
           // notification poll for everyone except professionals, who get 1000 (one second)
           // further down.
           Timer1.Interval=86400000;
            // Every request starts from the logged-out layout; visibility is not carried over
            // between requests.
            Notificaciones.Visible = false;
            btnMenuPublicacion.Visible = false;
            btnAdministrator.Visible = false;
            btnMenuBuscarProfesional.Visible = false;
            btnBienvenido.Visible = false;
            btnIniciarSesion.Visible = true;
            footer = "";
            LoginViewModel model = (LoginViewModel)Session["LoginViewModel"];

            if (model != null)
            {
                // A session model whose Login flag is false is treated as logged out.
                if (model.Login)
                {
                    btnBienvenido.Visible = true;
                    btnBienvenido.InnerText = "Bienvenido " + model.Name + "!";
                    footer = "©" + DateTime.Now.Year.ToString() + " - Sitio de Ejemplo";
                    btnIniciarSesion.Visible = false;
                    AsignarPermisos(model.rol);
                }

            }

        }

        private void AsignarPermisos(RoleViewModel rol)
        {

            // Role names must match exactly. "Professional/Client", or any other name, matches no
            // case and keeps the defaults set in Page_Load.
            switch (rol.Name)
            {
                case "Administrador":
                    CargarPermisosAdmin();
                    break;
                case "Professional":
                    CargarPermisosProfes();
                    break;
                case "Client":
                    CargarPermisosCliente();
                    break;



            }
        }

        private void CargarPermisosCliente()
        {
            btnMenuBuscarProfesional.Visible = true;
            btnMenuPublicacion.Visible = true;
        }

        private void CargarPermisosProfes()
        {
            btnMenuPublicacion.Visible = true;
            btnMenuMisPublicaciones.Visible = true;
            Timer1.Interval = 1000;
            Notificaciones.Visible = true;
            // Professionals also receive the client menus, including the search-professional
            // entry.
            CargarPermisosCliente();   
        }

        private void CargarPermisosAdmin()
        {
            
            btnAdministrator.Visible = true;
        }

        protected void btnCerrarSesion_Click(object sender, EventArgs e)
        {
            // Clear empties the session immediately, and Abandon ends it after this request, so
            // the next request starts a new session.
            Session.Clear();
            Session.Abandon();
            Response.Redirect("~/Default.aspx");
        }

        protected void btnNotificaciones_Click(object sender, EventArgs e)
        {

            Response.Redirect("~/Pages/Notificaciones.aspx");
        }

        protected void Unnamed_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/Pages/Notificaciones.aspx");
        }
    }

}
