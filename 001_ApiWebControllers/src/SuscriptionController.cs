/*
 * Lists subscriptions through ISuscriptionLogic for authenticated callers. It logs a debug entry
 * on success, and logs then rethrows any exception.
 */
using Logic;
using Logic.Interfaces;
using log4net;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using Utilities;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    [Authorize]
    public class SuscriptionController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ISuscriptionLogic SuscriptionLogic;

        /// <summary>
        /// The parameterless constructor creates SuscriptionLogic itself; the overload below takes
        /// an injected implementation.
        /// </summary>
        public SuscriptionController()
        {
            SuscriptionLogic = new SuscriptionLogic();
        }

        public SuscriptionController(ISuscriptionLogic logic)
        {
            SuscriptionLogic = logic;
        }

        // GET: api/Suscription
        public IEnumerable<SuscriptionViewModel> Get()
        {
            try
            {
                // If the logic returns a deferred sequence, exceptions raised while Web API
                // enumerates it for serialization occur after this method returns and escape the
                // catch.
                IEnumerable<SuscriptionViewModel> suscriptions = SuscriptionLogic.Get();
                Log.Debug("Get Professional");
                return suscriptions;
            }
            catch (Exception ex)
            {
                Log.Error("Error al get profes", ex);
                // Rethrowing leaves the response to Web API's error handling instead of returning
                // an empty list.
                throw;
            }
        }

        // GET: api/Suscription/5
        public string Get(int id)
        {
            return "value";
        }

        // POST: api/Suscription
        public void Post([FromBody]string value)
        {
        }

        // PUT: api/Suscription/5
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE: api/Suscription/5
        public void Delete(int id)
        {
        }
    }
}
