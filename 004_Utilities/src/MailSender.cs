/*
 * Sends plain notification mails through SMTP, reusing the host, port and SSL settings exposed by
 * EmailSender. The sender address, password and display name are read from configuration when an
 * instance is created, so a missing MailAddress, Clave or NombreEmisor setting makes the
 * constructor throw. Every EnviarMail overload logs and returns false on failure instead of
 * throwing, and returns true after the send succeeds.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using log4net;

namespace Utilities
{
    public class MailSender
    {
        protected readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string MyEmail = ConfigurationManager.AppSettings["MailAddress"].ToString();
        private string MyPass = ConfigurationManager.AppSettings["Clave"].ToString();
        private string MyName = ConfigurationManager.AppSettings["NombreEmisor"].ToString();

        /// <summary>
        /// Sends a fixed subject and plain-text body to mail. MailAddressCollection.Add also
        /// accepts several comma-separated addresses here, and a malformed one throws
        /// FormatException, which ends as false.
        /// </summary>
        public bool EnviarMail(string mail)
        {
            try
            {
                var correo = new System.Net.Mail.MailMessage();
                correo.To.Add(mail);

                correo.From = new System.Net.Mail.MailAddress(MyEmail, MyName, System.Text.Encoding.UTF8);
                
                correo.Subject = "Registracion Construyendo Puentes";
                correo.SubjectEncoding = System.Text.Encoding.UTF8;

                correo.Body = "Se ha registrado en Construyendo Puentes!";
                correo.BodyEncoding = System.Text.Encoding.UTF8;
                correo.IsBodyHtml = false;
                
                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                smtp.Credentials = new System.Net.NetworkCredential(MyEmail, MyPass);
                smtp.Port = EmailSender.SmtpPort;
                smtp.Host = EmailSender.SmtpHost;
                smtp.EnableSsl = EmailSender.SmtpSsl;

                // An SmtpException is printed to the console and rethrown to the outer catch,
                // which logs it. The finally block disposes the message and client on both paths,
                // before success is logged.
                try
                {
                    smtp.Send(correo);
                }
                catch (System.Net.Mail.SmtpException ex)
                {
                    Console.WriteLine(ex.Message);
                    throw;
                }
                finally
                {
                    correo.Dispose();
                    smtp.Dispose();
                }

                Log.Info("Correo enviado a " + mail);

                return true;

            }
            catch (Exception e)
            {

                Log.Error( e);
                return false;
            }
        }
        /// <summary>
        /// mail is not the recipient here: every request goes to one fixed inbox, and mail appears
        /// only inside the body next to mensaje. For example, mail "m" and mensaje "t" give the
        /// body "Nuevo solicituda de: m= t".
        /// </summary>
        public bool EnviarMail(string mail, string Asunto, string mensaje)
        {
            try
            {
                var correo = new System.Net.Mail.MailMessage();
                correo.To.Add("solicitudes@mail.example");

                correo.From = new System.Net.Mail.MailAddress(MyEmail, MyName, System.Text.Encoding.UTF8);

                correo.Subject = Asunto;
                correo.SubjectEncoding = System.Text.Encoding.UTF8;

                correo.Body = "Nuevo solicituda de: " + mail +"= "+mensaje;
                correo.BodyEncoding = System.Text.Encoding.UTF8;
                correo.IsBodyHtml = false;

                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient();
                smtp.Credentials = new System.Net.NetworkCredential(MyEmail, MyPass);
                smtp.Port = EmailSender.SmtpPort;
                smtp.Host = EmailSender.SmtpHost;
                smtp.EnableSsl = EmailSender.SmtpSsl;

                try
                {
                    smtp.Send(correo);
                }
                catch (System.Net.Mail.SmtpException ex)
                {
                    Console.WriteLine(ex.Message);
                    throw;
                }
                finally
                {
                    correo.Dispose();
                    smtp.Dispose();
                }

                Log.Info("Correo enviado a " + mail);

                return true;

            }
            catch (Exception e)
            {

                Log.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Takes every SMTP and account setting from the caller instead of configuration, so it can
        /// send through any server. usuario is the login name and mailEmisor only the From address,
        /// so the two may differ.
        /// </summary>
        public bool EnviarMail(string mail, string mensaje, string asunto, string usuario,string nombreEmisor, string mailEmisor, string passEmisor, string smtp, int puerto, bool ssl, bool CredXdefault)
        {
            try
            {
                var correo = new System.Net.Mail.MailMessage();
                correo.To.Add(mail);
                correo.Subject = asunto;
                correo.From = new MailAddress(mailEmisor, nombreEmisor);
                // No IsBodyHtml is set, so mensaje is sent as plain text.
                correo.Body = mensaje;
                SmtpClient smtpc = new SmtpClient(smtp);
                smtpc.Port = puerto;
                NetworkCredential cred = new NetworkCredential(usuario, passEmisor);
                smtpc.UseDefaultCredentials = CredXdefault;
                smtpc.Credentials = cred;
                smtpc.EnableSsl = ssl;
                // The using blocks dispose the message and client even when Send throws; the
                // exception then reaches the outer catch.
                using (correo)
                using (smtpc)
                {
                    smtpc.Send(correo);
                }

                Log.Info("Correo enviado a " + mail);

                return true;

            }
            catch (Exception e)
            {

                Log.Error(e);
                return false;
            }
        }



    }
}
