/*
 * Turns on extensionless URLs, with .aspx addresses permanently redirected to them. Then maps the
 * site root to Default.aspx and "Login" to Pages/Login.aspx.
 */
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls;

namespace Vos_Podes
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            var settings = new FriendlyUrlSettings();
            settings.AutoRedirectMode = RedirectMode.Permanent;
            routes.EnableFriendlyUrls(settings);
            routes.MapPageRoute("default", "", "~/Default.aspx");
            routes.MapPageRoute("Login", "Login", "~/Pages/Login.aspx");
        }
    }
}
