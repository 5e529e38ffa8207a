// Stand-in for Microsoft.AspNet.FriendlyUrls (not served here): only the members the site calls.
// Extensionless URLs reach their .aspx, a GET for "x.aspx" is redirected to "x" when AutoRedirectMode asks for it,
// and the "AspNet.FriendlyUrls.SwitchView" route records the view a visitor chose (read back by IsMobileView).
using System;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.UI;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode { Off, Permanent, Temporary }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class RouteCollectionExtensions
    {
        public const string SwitchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
        internal const string ViewCookie = "AspNet.FriendlyUrls.View";

        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            // Requests for existing .aspx files must reach FriendlyUrlRoute too, for the redirect to their extensionless address.
            routes.RouteExistingFiles = settings != null && settings.AutoRedirectMode != RedirectMode.Off;
            routes.Add(SwitchViewRouteName, new Route("__FriendlyUrls_SwitchView/{view}",
                new RouteValueDictionary { { "__FriendlyUrls_SwitchViews", true } }, new SwitchViewHandler()));
            routes.Add(new FriendlyUrlRoute(settings ?? new FriendlyUrlSettings()));
        }
    }

    class FriendlyUrlRoute : RouteBase
    {
        readonly FriendlyUrlSettings settings;

        public FriendlyUrlRoute(FriendlyUrlSettings settings)
        {
            this.settings = settings;
        }

        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            var path = httpContext.Request.AppRelativeCurrentExecutionFilePath ?? "";
            if (path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
            {
                if (settings.AutoRedirectMode == RedirectMode.Off || httpContext.Request.HttpMethod != "GET"
                    || !httpContext.Request.RawUrl.Split('?')[0].EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
                    return null;
                // escaped, so names such as OlvidoContraseña travel as plain ASCII in the Location header
                var target = HttpUtility.UrlPathEncode(VirtualPathUtility.ToAbsolute(path.Substring(0, path.Length - 5)));
                if (target.EndsWith("/Default", StringComparison.OrdinalIgnoreCase))
                    target = target.Substring(0, target.Length - 7);
                return new RouteData(this, new RedirectHandler(target, settings.AutoRedirectMode == RedirectMode.Permanent));
            }
            // In the library, a path can also resolve to a page for its shorter prefix, with the
            // remaining parts available through GetFriendlyUrlSegments, and a mobile browser gets
            // Name.Mobile.aspx when that file exists. Here a path reaches only the .aspx of
            // exactly its own name.
            var page = path.TrimEnd('/') + ".aspx";
            if (path.Length < 3 || VirtualPathUtility.GetExtension(path) != "" || !HostingEnvironment.VirtualPathProvider.FileExists(page))
                return null;
            return new RouteData(this, new FriendlyPageRouteHandler(page));
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values) => null;
    }

    // In the mobile view a page on Name.Master gets Name_Mobile.Master (or Name.Mobile.Master) from the site root, when there is one.
    class FriendlyPageRouteHandler : PageRouteHandler
    {
        public FriendlyPageRouteHandler(string virtualPath) : base(virtualPath, true)
        {
        }

        public override IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            var handler = base.GetHttpHandler(requestContext);
            var page = handler as Page;
            if (page != null && Resolvers.WebFormsFriendlyUrlResolver.IsMobileView(requestContext.HttpContext))
                page.PreInit += (sender, e) =>
                {
                    if (string.IsNullOrEmpty(page.MasterPageFile)) return;
                    var name = VirtualPathUtility.GetFileName(page.MasterPageFile);
                    name = name.Substring(0, name.Length - ".Master".Length);
                    foreach (var mobile in new[] { "~/" + name + "_Mobile.Master", "~/" + name + ".Mobile.Master" })
                        if (HostingEnvironment.VirtualPathProvider.FileExists(mobile))
                        {
                            page.MasterPageFile = mobile;
                            return;
                        }
                };
            return handler;
        }
    }

    class RedirectHandler : IRouteHandler, IHttpHandler
    {
        readonly string target;
        readonly bool permanent;

        public RedirectHandler(string target, bool permanent)
        {
            this.target = target;
            this.permanent = permanent;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext) => this;

        public bool IsReusable => false;

        public void ProcessRequest(HttpContext context)
        {
            var url = (target == "" ? "/" : target) + context.Request.Url.Query;
            if (permanent) context.Response.RedirectPermanent(url, false);
            else context.Response.Redirect(url, false);
        }
    }

    class SwitchViewHandler : IRouteHandler, IHttpHandler
    {
        RequestContext request;

        public IHttpHandler GetHttpHandler(RequestContext requestContext) => new SwitchViewHandler { request = requestContext };

        public bool IsReusable => false;

        public void ProcessRequest(HttpContext context)
        {
            var view = Convert.ToString(request.RouteData.Values["view"]);
            context.Response.Cookies.Add(new HttpCookie(RouteCollectionExtensions.ViewCookie, view) { Path = "/" });
            var returnUrl = context.Request.QueryString["ReturnUrl"];
            context.Response.Redirect(string.IsNullOrEmpty(returnUrl) || !returnUrl.StartsWith("/") ? "~/" : returnUrl, false);
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public static class WebFormsFriendlyUrlResolver
    {
        /// <summary>The view the visitor chose through the switch-view route, else what the browser is.</summary>
        public static bool IsMobileView(HttpContextBase httpContext)
        {
            var chosen = httpContext.Request.Cookies[RouteCollectionExtensions.ViewCookie];
            if (chosen != null && !string.IsNullOrEmpty(chosen.Value))
                return string.Equals(chosen.Value, "Mobile", StringComparison.OrdinalIgnoreCase);
            return httpContext.Request.Browser != null && httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
