/*
 * Runs as a global Web API message handler ahead of every controller. A request carrying a
 * non-empty Bearer token is validated, the principal is placed on the thread and on HttpContext,
 * and the request continues. A token that makes validation throw ends the request with 401.
 * Requests with no header, another scheme or an empty parameter pass on unchanged.
 */
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using log4net;

namespace Api_Web
{
    /// <summary>
    /// Reads "Authorization: Bearer token" and sets the request's principal, so [Authorize] lets a
    /// valid token through; an invalid one is answered 401.
    /// </summary>
    public class TokenValidationHandler : DelegatingHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var auth = request.Headers.Authorization;
            // The scheme check uses ordinal ==, so "bearer" in lower case skips validation
            // entirely.
            if (auth != null && auth.Scheme == "Bearer" && !string.IsNullOrEmpty(auth.Parameter))
            {
                try
                {
                    var principal = TokenGenerator.ValidateToken(auth.Parameter);
                    // HttpContext.Current is null outside ASP.NET hosting, so only the thread
                    // principal is set there.
                    Thread.CurrentPrincipal = principal;
                    if (HttpContext.Current != null)
                    {
                        HttpContext.Current.User = principal;
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Info("Token rechazado: " + ex.Message);
                    return Task.FromResult(request.CreateResponse(HttpStatusCode.Unauthorized));
                }
            }
            return base.SendAsync(request, cancellationToken);
        }
    }
}
