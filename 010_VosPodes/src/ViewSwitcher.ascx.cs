/*
 * Builds a link that switches between desktop and mobile views. It detects the current view, names
 * the other one, and forms the friendly-URL switch route with a return address. The control hides
 * itself when that route is not registered.
 */
using Microsoft.AspNet.FriendlyUrls.Resolvers;
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Vos_Podes
{
    public partial class ViewSwitcher : System.Web.UI.UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));
            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            string switchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
            RouteBase route = RouteTable.Routes[switchViewRouteName];
            if (route == null)
            {
                // don't render anything if the route isn't registered
                Visible = false;
                return;
            }

            string switchUrl = GetRouteUrl(switchViewRouteName, new { view = AlternateView, __FriendlyUrls_SwitchViews = true });
            // Example: on the desktop view at /Pages/Login, the link targets the Mobile view with
            // ReturnUrl=%2fPages%2fLogin, so the user returns to the same page after switching.
            switchUrl += "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
            SwitchUrl = switchUrl;
        }
    }
}
