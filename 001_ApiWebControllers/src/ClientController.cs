/*
 * Exposes client records over HTTP, passing each request to an IClientLogic and logging the
 * outcome through log4net. Every action needs an authenticated caller. Listing all clients needs
 * the Administrador role. Reading, updating or deleting one client first goes through Permitir,
 * which lets administrators through and limits a Client to its own id or email. Registration
 * through Post is open to anonymous callers. Failures are logged and then either rethrown or
 * turned into null or false, depending on the action.
 */
using log4net;
using Logic;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Web.Http;
using ViewModels.ViewModels;
using System.Reflection;

namespace Api_Web.Controllers
{
    [Authorize]
    public class ClientController : ApiController
    {        
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once per controller instance by the constructor that built it: the parameterless one
        /// creates a ClientLogic, and the other takes whatever IClientLogic the caller supplies.
        /// </summary>
        private readonly IClientLogic ClientLogic;
        public ClientController()
        {
            ClientLogic = new ClientLogic();
        }
        public ClientController(IClientLogic logic)
        {
            ClientLogic = logic;
        }
        [Authorize(Roles = "Administrador")]
        public IEnumerable<ClientViewModel> Get()
        {
            try
            {
                var _clientViewModels = ClientLogic.Get();
                Log.Debug("Paso ok Get clientes");
                return _clientViewModels;
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }

        }

        // GET: api/ClientViewModels/5
        public ClientViewModel Get(string Email)
        {
            // Called before the try, so the 401 it throws reaches the caller instead of being
            // caught here and turned into null.
            Permitir(null, Email);
            try
            {
                Log.Debug("GetById clie");
                return ClientLogic.GetByEmail(Email);
            }
            catch (Exception ex)
            {
                Log.Error("Error al get ClientViewModel", ex);
                return null;
            }
        }

        public ClientViewModel Get(int id)
        {
            Permitir(id, null);
            try
            {
                return ClientLogic.GetById(id);
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        // POST: api/ClientViewModels
        [AllowAnonymous]
        public bool Post([FromBody]ClientViewModel value)
        {
            try
            {
                ClientLogic.Add(value);
                Log.Info("Se registro el cliente: " + value.Email);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
        }

        // PUT: api/ClientViewModels/5
        public bool Put([FromBody]ClientViewModel client)
        {
            // With a null body the id is null, so only an administrator passes the check.
            Permitir(client?.Id, null);
            try
            {
                ClientLogic.Update(client);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }

        }

        // DELETE: api/ClientViewModels/5
        public void Delete(int id)
        {
            Permitir(id, null);
            try
            {
                ClientLogic.Delete(id);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw e;
            }

        }

        /// <summary>
        /// An administrator reaches every client; a client only its own record (the id or email its
        /// token names). Anyone else is answered 401, as [Authorize] answers.
        /// </summary>
        private void Permitir(int? id, string email)
        {
            var user = User as ClaimsPrincipal;
            // The NameIdentifier claim is compared as text, so a request for id 7 matches only
            // when the claim is "7".
            var own = user?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
            // The email branch compares against Identity.Name, not the NameIdentifier claim, so
            // the two overloads check different parts of the token.
            if (!User.IsInRole("Administrador") && !(User.IsInRole("Client")
                && ((id.HasValue && id.ToString() == own) || (email != null && email == User.Identity.Name))))
            {
                Log.Info("Acceso denegado a cliente: " + User.Identity.Name);
                throw new HttpResponseException(HttpStatusCode.Unauthorized);
            }
        }
    }
}
