/*
 * Signs users in by looking up an email first among professionals and then among clients, decoding
 * the stored password and comparing it with the one supplied. Get(email, Password) creates the
 * LoginViewModel in the LogVM field, and ValidarUsuarios then fills in name, role, id, payment
 * state and message on that same object, so it must run after LogVM is created. On success a JWT
 * is issued from the email, the role name and the id. The class is open to anonymous callers and
 * also offers an identity echo and two mail requests to the administrator.
 */
using Api_Web.Models;
using log4net;
using Logic;
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Web.Http;
using System.Web.Http.Controllers;
using Utilities;
using ViewModels;
using ViewModels.ViewModels;
using System.Reflection;
using System.Text;

namespace Api_Web.Controllers
{
    [AllowAnonymous]
    public class LoginController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ClientLogic ClientLogic;
        private ProfessionalLogic ProfessionalLogic;
        private string Error;
        private MailSender mail;
        /// <summary>
        /// Per-request state shared by Get and ValidarUsuarios; Web API creates a new controller
        /// for each request, so this object does not carry over between requests.
        /// </summary>
        private LoginViewModel LogVM;
        public LoginController()
        {
            ClientLogic = new ClientLogic();
            ProfessionalLogic = new ProfessionalLogic();
            mail = new MailSender();
        }

        // GET: api/LoginController/ mail contraseña
        public bool Get()
        {
            return true;
        }
        public string Get(string param)
        {

            // Only the literal "EchoUser" gets an answer, which names the thread's current
            // principal and says whether it is authenticated; any other value returns null.
            if (param == "EchoUser")
            {
                var principal = Thread.CurrentPrincipal;
                var identity = principal.Identity;
                return string.Format(" IPrincipal-user: {0} - IsAuthenticated: {1}", identity.Name, identity.IsAuthenticated);
            }

            return null;
        }


        public LoginViewModel Get(string email, string Password)
        {
            
            LoginRequest request = new LoginRequest();
            request.Username = email;
            request.Password = Password;
            LogVM = new LoginViewModel();
            LogVM.Login = false;
            LogVM.Email = email;
            var login = ValidarUsuarios(request);
            if (login)
            {
                // rol is set only on a successful match, which is why it is read only inside this
                // branch.
                LogVM.Token = TokenGenerator.GenerateTokenJwt(request.Username, LogVM.rol.Name, LogVM.Id);
                LogVM.Login = true;
                return LogVM;
            }
            else
            {
                return LogVM;
            }
        }

        public bool Get(string name, string from, string message)
        {
            try
            {
                // name picks the mail subject; any other value sends nothing and returns false,
                // and the result of EnviarMail is returned as it is.
                if (name == "SendSubRubricToAdmin")
                {
                    var sent = mail.EnviarMail(from, "Solicitud de nuevo Sub Rubro", message);
                    Log.Info("Solicitud de nuevo subrubro: " + from);
                    return sent;
                }
                else if (name == "SendLocalityToAdmin")
                {
                    var sent = mail.EnviarMail(from, "Solicitud de nueva Localidad", message);
                    Log.Info("Solicitud de nueva Localidad: " + from);
                    return sent;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                Log.Error("Error Solicitud de nuevo subrubro: " + from, ex);
                return false;
            }
        }
        private bool ValidarUsuarios(LoginRequest login)
        {
            // Professionals are checked first, so an email registered as both a professional and a
            // client always signs in as the professional.
            var prof = ProfessionalLogic.GetByEmail(login.Username);
            if (prof != null)
            {
                // Keeps the second comma-separated part of Name: for "Perez,Juan" it stores
                // "Juan".
                LogVM.Name = prof.Name.Split(',')[1];
                prof.Passowrd = Decryptdata(prof.Passowrd);
                if (prof.Passowrd == login.Password)
                {
                    LogVM.EstadoPago = prof.estadoPago;
                    LogVM.Msg = "OK!";
                    LogVM.rol = prof.Role;
                    LogVM.Id = prof.Id;
                    return true;
                }
                else
                {
                    LogVM.Msg = "Contraseña erronea";
                    return false;
                }
            }
            else
            {
                var cli = ClientLogic.GetByEmail(login.Username);
                if (cli != null)
                {
                    LogVM.Name = cli.Name.Split(',')[1];
                    var password = Decryptdata(cli.Password);
                    if (password == login.Password)
                    {
                        LogVM.Id = cli.Id;
                        LogVM.Msg = "OK!";
                        // Clients are given the integer value of EstadoPagoProfesional.Cliente as
                        // their payment state.
                        LogVM.EstadoPago = Convert.ToInt32(Enums.EstadoPagoProfesional.Cliente);
                        LogVM.rol = cli.Role;
                        return true;
                    }
                    else
                    {
                        LogVM.Msg = "Contraseña erronea";
                        return false;
                    }
                }
                else
                {
                    LogVM.Msg = "Usuario Erroneo";
                    return false;
                }
            }

        }
        /// <summary>
        /// Turns Base64 back into UTF-16 text (Encoding.Unicode); input that is not valid Base64
        /// yields an empty string instead of an exception.
        /// </summary>
        private static string Decryptdata(string encryptpwd)
        {
            try
            {
                byte[] encodedstring = Convert.FromBase64String(encryptpwd);
                return Encoding.Unicode.GetString(encodedstring);
            }
            catch (Exception)
            {
                return "";
            }
        }
        // POST: api/LoginController, the credentials in the body
        public LoginViewModel Post([FromBody]LoginRequest login)
        {
            // Reuses the GET path, so both verbs return the same view model, built through the
            // same LogVM steps.
            return Get(login.Username, login.Password);
        }

        // PUT: api/LoginController/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE: api/LoginController/5
        public void Delete(int id)
        {
        }
    }
}
