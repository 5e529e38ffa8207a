/*
 * At startup, configures log4net from the application config, registers Web API routing and
 * handlers, then initializes the object mapper.
 */
using System.Web.Http;

namespace Api_Web
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            Utilities.MapperConfiguration.Initialize();
        }
    }
}
