/*
 * Sends the application's emails over SMTP and reads HTML templates from disk. Server host, port
 * and SSL flag come from app settings through properties that re-read configuration on every
 * access, and MailSender reuses them. The sending account comes from the MailAddress and Clave
 * settings. The template readers resolve paths against the current web request and rethrow after
 * logging. SendEmail and SendEmailNuevoContacto report failure as false, while SendEmailWithImage
 * lets exceptions reach the caller.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Web;
using log4net;

namespace Utilities
{
    public class EmailSender
    {
        protected static ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        // SMTP server from appSettings SmtpHost, SmtpPort and SmtpSsl.
        internal static string SmtpHost => ConfigurationManager.AppSettings["SmtpHost"];
        /// <summary>
        /// A missing SmtpPort setting converts to 0 rather than throwing, since Convert.ToInt32
        /// maps a null string to 0.
        /// </summary>
        internal static int SmtpPort => Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"]);
        /// <summary>
        /// Likewise, a missing SmtpSsl setting gives false, while any text other than "true" or
        /// "false" (in any case) throws FormatException.
        /// </summary>
        internal static bool SmtpSsl => Convert.ToBoolean(ConfigurationManager.AppSettings["SmtpSsl"]);

        /// <summary>
        /// Paths are relative to the web application root and are resolved with Server.MapPath, so
        /// the two template readers work only while an HTTP request is in progress.
        /// </summary>
        public static readonly String WelcomeClientEmailTemplate = @"\EmailTemplates\WelcomeClient.html";
        public static readonly String WelcomeProfessionalEmailTemplate = @"\EmailTemplates\WelcomeProfessional.html";

        public static string GetWelcomeClientEmail()
        {
            try
            {

                string html = string.Empty;

                // HttpContext.Current is null outside a request, and a missing template file
                // throws; both cases are logged and rethrown.
                using (StreamReader stream = new StreamReader(HttpContext.Current.Server.MapPath(WelcomeClientEmailTemplate)))
                {
                    html = stream.ReadToEnd();
                }

                return html;
            }
            catch (Exception e)
            {
                Log.Error("emailsender + " + e);
                throw;
            }

        }

        /// <summary>
        /// Returns true after the server accepts the message and false on any exception, including
        /// a missing MailAddress or Clave setting or an invalid recipient, so callers must check
        /// the result.
        /// </summary>
        public static bool SendEmail(string mail, string Asunto, string body)
        {
            try
            {
                var MailServer = new SmtpClient();
                MailServer.DeliveryMethod = SmtpDeliveryMethod.Network;
                MailServer.EnableSsl = SmtpSsl;
                MailServer.Host = SmtpHost;
                MailServer.Port = SmtpPort;
                string emiter = ConfigurationManager.AppSettings["MailAddress"].ToString();
                string clave = ConfigurationManager.AppSettings["Clave"].ToString();
                NetworkCredential credential = new NetworkCredential(emiter, clave);
                // Default credentials are turned off so the configured account is the one used to
                // authenticate.
                MailServer.UseDefaultCredentials = false;
                MailServer.Credentials = credential;
                MailServer.EnableSsl = SmtpSsl;
                MailServer.DeliveryMethod = SmtpDeliveryMethod.Network;


                var message = new MailMessage();
                message.From = new MailAddress(emiter);
                message.To.Add(new MailAddress(mail));

                message.Subject = Asunto;
                // The body is sent as HTML, so text returned by GetWelcomeClientEmail or
                // GetWelcomeProfessionalEmail can be passed in unchanged.
                message.IsBodyHtml = true;
                message.Body = body;

                MailServer.Send(message);

                return true;
            }
            catch (Exception e)
            {
                Log.Error("emailsender + " + e);
                return false;
            }
        }

        public static string GetWelcomeProfessionalEmail()
        {
            try
            {

                string html = string.Empty;

                using (StreamReader stream = new StreamReader(HttpContext.Current.Server.MapPath(WelcomeProfessionalEmailTemplate)))
                {
                    html = stream.ReadToEnd();
                }

                return html;
            }
            catch (Exception e)
            {
                Log.Error("emailsender + " + e);
                throw;
            }

        }

        /// <summary>
        /// Sends a fixed subject with a body holding only one inline image. Unlike the other
        /// senders it has no catch, so SMTP or file errors propagate, and true is returned only
        /// after a successful send.
        /// </summary>
        public static bool SendEmailWithImage(string mail)
        {
            MailMessage message = new MailMessage();
            message.IsBodyHtml = true;
            // An empty (not null) body: Mono's SmtpClient otherwise sends the single view alone,
            // without its linked image.
            message.Body = string.Empty;
            // The image ships with the application, under its root (AppDomain base directory).
            LinkedResource inline = new LinkedResource(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EmailTemplates", "Images", "imagenmail.jpeg"));
            // A fresh content id is made on each call; the img tag below refers to it through
            // cid:, and the two must match for mail clients to show the image inline.
            inline.ContentId = Guid.NewGuid().ToString();
            string bodyText = "<img src='cid:" + inline.ContentId + "'" + " style='width: 800px;height: 650px;'" + "/>";
            AlternateView view = AlternateView.CreateAlternateViewFromString(bodyText, null, "text/html");
            view.LinkedResources.Add(inline);
            message.AlternateViews.Add(view);

            var MailServer = new SmtpClient();
            MailServer.DeliveryMethod = SmtpDeliveryMethod.Network;
            MailServer.EnableSsl = SmtpSsl;
            MailServer.Host = SmtpHost;
            MailServer.Port = SmtpPort;
            string emiter = ConfigurationManager.AppSettings["MailAddress"].ToString();
            string clave = ConfigurationManager.AppSettings["Clave"].ToString();
            NetworkCredential credential = new NetworkCredential(emiter, clave);
            MailServer.UseDefaultCredentials = false;
            MailServer.Credentials = credential;
            MailServer.EnableSsl = SmtpSsl;
            MailServer.DeliveryMethod = SmtpDeliveryMethod.Network;
            message.From = new MailAddress(emiter);

            message.To.Add(new MailAddress(mail));
            message.Subject = "Bienvenido a Vos Podes, gracias por confiar en nosotros!";
            // The using blocks dispose the message, along with the linked image resource it holds,
            // and the client once sending ends or throws.
            using (message)
            using (MailServer)
            {
                MailServer.Send(message);
            }
            return true;
        }

        public static bool SendEmailNuevoContacto(string mail, string nombre)
        {
            try
            {
                var MailServer = new SmtpClient();
                MailServer.DeliveryMethod = SmtpDeliveryMethod.Network;
                MailServer.EnableSsl = SmtpSsl;
                MailServer.Host = SmtpHost;
                MailServer.Port = SmtpPort;
                string emiter = ConfigurationManager.AppSettings["MailAddress"].ToString();
                string clave = ConfigurationManager.AppSettings["Clave"].ToString();
                NetworkCredential credential = new NetworkCredential(emiter, clave);
                MailServer.UseDefaultCredentials = false;
                MailServer.Credentials = credential;
                MailServer.EnableSsl = SmtpSsl;
                MailServer.DeliveryMethod = SmtpDeliveryMethod.Network;


                var message = new MailMessage();
                message.From = new MailAddress(emiter);
                message.To.Add(new MailAddress(mail));

                message.Subject = "Alguien nuevo quiere contactarse con vos!";
                // No IsBodyHtml is set, so this body goes out as plain text with nombre inserted
                // verbatim.
                message.Body = "Deseas que " + nombre + " se pueda contactar con vos?";

                MailServer.Send(message);

                return true;
            }
            catch (Exception e)
            {
                Log.Error("emailsender + " + e);
                return false;
            }
        }

    }




}
