/*
 * Configures Web API: attribute routes, the api/{controller}/{id} convention, JSON-only responses,
 * and bearer-token validation on every request.
 */
using System.Web.Http;

namespace Api_Web
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
            config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
            // With the XML formatter removed, every response is JSON whatever Accept header the
            // client sends.
            config.Formatters.Remove(config.Formatters.XmlFormatter);
            config.MessageHandlers.Add(new TokenValidationHandler());
        }
    }
}
