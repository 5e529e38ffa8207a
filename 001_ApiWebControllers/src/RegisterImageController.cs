/*
 * Handles image registrations the same way the client image controller does: each action forwards
 * to an IRegisterImageLogic and logs with log4net. Exceptions become null for reads and adds, and
 * false for updates and deletes. Authentication is required for everything but Post.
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
    public class RegisterImageController : ApiController
    {
        /// <summary>
        /// Static logger keyed by the declaring type; MethodBase.GetCurrentMethod inside a static
        /// initializer resolves to this class.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IRegisterImageLogic RegisterImageLogic;

        public RegisterImageController()
        {
            RegisterImageLogic = new RegisterImageLogic();
        }

        /// <summary>
        /// Lets a caller inject the logic; the parameterless constructor above falls back to
        /// creating RegisterImageLogic directly.
        /// </summary>
        public RegisterImageController(IRegisterImageLogic logic)
        {
            RegisterImageLogic = logic;
        }

        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        public RegisterImageViewModel Get(int id)
        {
            try
            {
                Log.Debug("GetById RegisterImage");
                return RegisterImageLogic.GetById(id);

            }
            catch (Exception ex)
            {
                Log.Error("Error al get RegisterImage", ex);
                return null;
            }
        }

        [AllowAnonymous]
        public RegisterImageViewModel Post([FromBody]RegisterImageViewModel value)
        {
            try
            {
                // The view model returned by Add is passed back unchanged, and the info entry is
                // written only once Add has returned without throwing.
                var ret = RegisterImageLogic.Add(value);
                Log.Info("Se registro el RegisterImageViewModel");
                return ret;
            }
            catch (Exception ex)
            {
                Log.Error("Error al adgregar el RegisterImageViewModel", ex);
                return null;
            }
        }

        public bool Put(int id, [FromBody]RegisterImageViewModel value)
        {
            try
            {
                // True means only that Update finished without an exception.
                RegisterImageLogic.Update(value);
                Log.Info("Se actualizo el RegisterImage");
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al actualizar el RegisterImage", ex);
                return false;
            }
        }

        public bool Delete(int id)
        {
            try
            {
                // Same rule as Put: true when Delete returns, false after any exception, which is
                // logged together with the id.
                RegisterImageLogic.Delete(id);
                Log.Info("Se Eliminó el RegisterImage: " + id);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al eliminar el RegisterImage" + id, ex);
                return false;
            }
        }
    }
}
