/*
 * Lets a professional change their password through the REST API. The click handler runs a chain
 * of checks: new-password length, the session login's role, then it fetches the stored profile by
 * email. It compares the profile's Base64-decoded password with the old one typed in and checks
 * that the new password and its confirmation match. Only then does it send the Base64-encoded new
 * password in a PUT. Each failed check stops the chain with its own alert, and any exception is
 * shown as an alert carrying its message.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using RestSharp;
using System.Net;
using ViewModels.ViewModels;
using Newtonsoft.Json;

namespace Vos_Podes
{
    public partial class ChangePassword : System.Web.UI.Page
    {
        ProfessionalViewModel professionalViewModel;
        ClientViewModel clientViewModel;
        private string UrlApi = System.Web.Configuration.WebConfigurationManager.AppSettings["UrlApi"].ToString();


        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void ChangePassword_Click(object sender, EventArgs e)
        {
            try
            {
                // "Greater than 7" means at least 8 characters: "abc12345" (8) passes, while
                // "abc1234" (7) gets the minimum-length message. This check runs before the
                // session is read, so a short password is rejected even when nobody is logged in.
                if (txtPassNew.Value.Length > 7 && txtPassConfirm.Value.Length >7 )
                {
                    // If there is no login in session, the next line throws
                    // NullReferenceException, which is reported through the catch.
                    LoginViewModel login = (LoginViewModel)Session["LoginViewModel"];
                    if (login.rol.Name == "Professional" || login.rol.Name == "Professional/Client")
                    {
                        RestClient client = new RestClient(UrlApi);
                        RestRequest request = new RestRequest("Professional", RestSharp.Method.GET);
                        request.AddHeader("Authorization", "Bearer " + login.Token);
                        request.AddParameter("Email", login.Email);
                        request.RequestFormat = DataFormat.Json;
                        IRestResponse response = client.Execute(request);
                        ProfessionalViewModel content = GetContent<ProfessionalViewModel>(response);

                        // When no profile comes back, nothing further runs and no message is
                        // shown.
                        if (content != null)
                        {
                            // Decryptdata returns an empty string for malformed Base64, so any
                            // non-empty old password typed in is then reported as incorrect.
                            var passdecript = Decryptdata(content.Passowrd);
                      

                            if (passdecript == txtPassOld.Value)
                            {
                               
                                if (txtPassNew.Value == txtPassConfirm.Value)
                                {
                                    
                                    ChangePasswordViewModel newpassword = new ChangePasswordViewModel();
                                    // Encoded with Encriptar, so that Decryptdata on the next
                                    // change turns it back into the typed text.
                                    newpassword.newPassword =Encriptar( txtPassNew.Value);
                                    newpassword.Email = login.Email;
                                    


                                    RestClient client2 = new RestClient(UrlApi);
                                    var res = JsonConvert.SerializeObject(newpassword);
                                    RestRequest request2 = new RestRequest("Professional/ChangePassword", RestSharp.Method.PUT);
                                    request2.AddHeader("Authorization", "Bearer " + login.Token);
                                    // The serialized view model is sent as the raw JSON request
                                    // body with an explicit UTF-8 charset.
                                    request2.AddParameter("application/json; charset=utf-8", res, ParameterType.RequestBody);
                                    request2.RequestFormat = DataFormat.Json;
                                    IRestResponse response2 = client2.Execute(request2);
                                    // The body must be a JSON boolean; anything else throws into
                                    // the catch.
                                    var changed = GetContent<bool>(response2);

                                    // The non-short-circuit & still requires both the HTTP success
                                    // flag and the returned boolean to be true before the success
                                    // message is shown.
                                    if ((response2.IsSuccessful)&changed)
                                    {
                                        MostrarMensaje("La contraseña se ha cambiado exitosamente");
                                     
                                    }
                                    else
                                    {

                                        MostrarMensaje("Disculpe, ocurrio un error.");
                                    }
                                }
                                else
                                {
                                    MostrarMensaje("La nueva contraseña y su confirmaciond no coinciden");

                                }


                               
                            }
                            else
                            {
                                MostrarMensaje("La contraseña anterior no es correcta");
                            }

                        }

                    }
                    else
                    {
                        MostrarMensaje("Disculpe, solo un profesional puede cambiar su contraseña.");
                    }
                }
                else
                {
                    MostrarMensaje("La nueva contraseña debe tener minimo 8 caracteres");
                }


            }
            catch (Exception ex)
            {

                MostrarMensaje("Error Professional: " + ex.Message);
            }

        }
        /// <summary>
        /// Inverse of Encriptar: Base64 text is turned back into bytes and read as UTF-16, so
        /// "YQBiAA==" yields "ab".
        /// </summary>
        private static string Decryptdata(string encryptpwd)
        {
            try
            {
                byte[] todecode_byte = Convert.FromBase64String(encryptpwd);
                return System.Text.Encoding.Unicode.GetString(todecode_byte);
            }
            catch (Exception)
            {
                // Malformed or null input yields an empty string instead of an exception reaching
                // the click handler.
                return "";
            }


        }
        private static string Encriptar(string _cadenaAencriptar)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character, so "ab" becomes
            // four bytes and then the Base64 text "YQBiAA==".
            byte[] encryted = System.Text.Encoding.Unicode.GetBytes(_cadenaAencriptar);
            return Convert.ToBase64String(encryted);
        }
        private static T GetContent<T>(IRestResponse response)
        {

            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(response.Content);
        }

        private void MostrarMensaje(string Mensaje)
        {
            // Escaping keeps quotes in the message from ending the alert's string literal.
            string script = @"<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(Mensaje) + @"');</script>";

            ScriptManager.RegisterStartupScript(this, typeof(Page), "alerta", script, false);
        }
    }
}
