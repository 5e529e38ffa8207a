/*
 * Serves client image registrations over HTTP by handing each request to an
 * IRegisterClientImageLogic and shaping the outcome. Get by id, Post, Put and Delete each wrap
 * their call in try/catch and log through log4net. They turn any exception into null or false, so
 * errors reach the client as ordinary results rather than error statuses. The class demands an
 * authenticated caller, except for Post.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using Logic;
using Logic.Interfaces;
using ViewModels.ViewModels;
using Utilities;
using log4net;
using System.Reflection;

namespace Api_Web.Controllers
{
    [Authorize]
    public class RegisterClientImageController : ApiController
    {
        /// <summary>
        /// One static logger shared by all instances, named after this controller's type so its
        /// entries can be filtered by class.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IRegisterClientImageLogic RegisterClientImageLogic;

        /// <summary>
        /// Without arguments the controller builds its own logic object; the other constructor
        /// accepts any implementation, such as a test double.
        /// </summary>
        public RegisterClientImageController()
        {
            RegisterClientImageLogic = new RegisterClientImageLogic();
        }

        public RegisterClientImageController(IRegisterClientImageLogic logic)
        {
            RegisterClientImageLogic = logic;
        }

        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        public RegisterClientImageViewModel Get(int id)
        {
            try
            {
                Log.Debug("GetById RegisterClientImage");
                return RegisterClientImageLogic.GetById(id);

            }
            catch (Exception ex)
            {
                // A caught exception ends in null, which looks the same to the caller as a null
                // returned by GetById itself.
                Log.Error("Error al get RegisterClientImage", ex);
                return null;
            }
        }

        /// <summary>
        /// AllowAnonymous overrides the class-level Authorize, so unauthenticated requests may
        /// register a client image.
        /// </summary>
        [AllowAnonymous]
        public RegisterClientImageViewModel Post([FromBody]RegisterClientImageViewModel value)
        {
            try
            {
                var ret = RegisterClientImageLogic.Add(value);
                Log.Info("Se registro el RegisterClientImageViewModel");
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error("Error al adgregar el RegisterClientImageViewModel", ex);
                return null;
            }
        }

        public bool Put(int id, [FromBody]RegisterClientImageViewModel value)
        {
            try
            {
                RegisterClientImageLogic.Update(value);
                Log.Info("Se actualizo el RegisterClientImage");
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al actualizar el RegisterClientImage", ex);
                return false;
            }
        }

        public bool Delete(int id)
        {
            try
            {
                RegisterClientImageLogic.Delete(id);
                Log.Info("Se Eliminó el RegisterClientImage: " + id);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al eliminar el RegisterClientImage" + id, ex);
                return false;
            }
        }
    }
}
