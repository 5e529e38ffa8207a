using log4net;
using Logic;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using ViewModels.ViewModels;
using System.Reflection;

namespace Api_Web.Controllers
{
    [Authorize]
    public class ClientController : ApiController
    {        
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IClientLogic ClientLogic;
        public ClientController()
        {
            ClientLogic = new ClientLogic();
        }
        public ClientController(IClientLogic logic)
        {
            ClientLogic = logic;
        }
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
                return null;
            }

        }

        // GET: api/ClientViewModels/5
        public ClientViewModel Get(string Email)
        {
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
    }
}
