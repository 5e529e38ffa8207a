/*
 * Registers the site's routes in the global route table when the application starts.
 */
using System;
using System.Web.Routing;

namespace Vos_Podes
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
