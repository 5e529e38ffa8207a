/*
 * Exposes publications over HTTP for authenticated callers through an IPublishLogic, logging with
 * log4net. Besides list, single read, create, update and delete, two filter reads pass a locality
 * and a subrubric, with or without a professional id, to GetFilter. The list, create and filter
 * reads return null or false on failure. The single read, update and delete rethrow.
 */
using log4net;
using Logic;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Reflection;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    [Authorize]
    public class PublishesController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by the constructor that was used: a new PublishLogic, or the IPublishLogic supplied.
        /// </summary>
        private readonly IPublishLogic PublishLogic;
        public PublishesController()
        {
            PublishLogic = new PublishLogic();
        }
        public PublishesController(IPublishLogic logic)
        {
            PublishLogic = logic;
        }
        public IEnumerable<PublishViewModel> Get()
        {
            try
            {
                var _publishViewModels = PublishLogic.Get();
                Log.Debug("Get _publishViewModels");
                return _publishViewModels;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return null;
            }
        }

        // GET: api/_publishViewModels/5
        public PublishViewModel Get(int id)
        {
            try
            {
                return PublishLogic.GetById(id);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        // POST: api/_publishViewModels
        public bool Post([FromBody]PublishViewModel value)
        {
            try
            {
                PublishLogic.Add(value);
                Log.Info("Se registro la publicacion : " + value.Id);
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
        }

        //GET: api/Publishes/Filter
        public IEnumerable<PublishViewModel> Get(int idProfessional, int idLocality, int idSubRubric)
        {
            // Chosen when the request carries idProfessional, idLocality and idSubRubric; Web API
            // picks the overload whose parameters the request supplies.
            try
            {
                Log.Info("Get Publish, GetFilter: profe: " + idProfessional + " - IdLocalidad: " + idLocality + " - idSubRubro: " + idSubRubric);
                return PublishLogic.GetFilter(idProfessional, idLocality, idSubRubric);
            }
            catch (Exception ex)
            {
                // The message and stack trace are joined into the log text, so the exception is
                // not passed to log4net as a separate argument.
                Log.Error("Error al recuperar publicaciones filtradas. Error: " + ex.Message + ex.StackTrace);
                return null;
            }
        }

        //GET: api/Publishes/Filter
        public IEnumerable<PublishViewModel> Get(int idLocality, int idSubRubric)
        {
            try
            {
                Log.Info("Get Publish, GetFilter: email: IdLocalidad: " + idLocality + " - idSubRubro: " + idSubRubric);
                // The same filter without a professional: 0 is passed in its place, so a request
                // with only idLocality=3 and idSubRubric=8 calls GetFilter(0, 3, 8).
                return PublishLogic.GetFilter(0, idLocality, idSubRubric);
            }
            catch (Exception ex)
            {
                Log.Error("Error al recuperar publicaciones filtradas. Error: " + ex.Message + ex.StackTrace);
                return null;
            }
        }

        // PUT: api/_publishViewModels/5
        public void Put([FromBody]PublishViewModel value)
        {
            try
            {
                // A failed update is logged and rethrown, so it reaches the caller as an error
                // response.
                PublishLogic.Update(value);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw e;
            }
        }

        // DELETE: api/_publishViewModels/5
        public void Delete(int id)
        {
            try
            {
                PublishLogic.Delete(id);
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw e;
            }
        }
    }
}
