/*
 * Manages subrubrics through ISubRubricLogic. Listing and lookups are open to anonymous callers,
 * while adding, updating and deleting need the Administrador role. Post and Delete turn an
 * unsuccessful logic result into a BusinessException, so refusals and thrown errors follow the
 * same logged, rethrown path.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using log4net;
using Logic;
using Logic.Interfaces;
using Utilities;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    [Authorize(Roles = "Administrador")]
    public class SubRubricController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ISubRubricLogic SubRubricLogic;

        public SubRubricController()
        {
            SubRubricLogic = new SubRubricLogic();
        }

        public SubRubricController(ISubRubricLogic logic)
        {
            SubRubricLogic = logic;
        }

        [AllowAnonymous]
        public IEnumerable<SubRubricViewModel> Get()
        {
            return SubRubricLogic.Get();
        }

        // search by id
        [AllowAnonymous]
        public SubRubricViewModel Get(int id)
        {
            return SubRubricLogic.GetById(id);
        }
        // Get subrubric for rubricId
        [AllowAnonymous]
        public IEnumerable<SubRubricViewModel> Get(string Rubric, int id)
        {
            // The comparison is exact and case-sensitive: Rubric "Rubrics" with id 4 returns the
            // subrubrics of rubric 4, while "rubrics" or any other text yields null.
            if (Rubric == "Rubrics")
            {
                return SubRubricLogic.GetSubRubricForRubricId(id);
            }
            return null;
        }
        // Insert; the logic answers null when it refused or failed to add
        public void Post(SubRubricViewModel subRubricView)
        {
            // Without FromBody the complex parameter is still read from the request body, which is
            // Web API's default for complex types.
            try
            {
                if (SubRubricLogic.Add(subRubricView) == null)
                {
                    // Because it is thrown inside the try, this exception is logged by the catch
                    // below before it is rethrown.
                    throw new BusinessException("No se pudo agregar el subrubro: " + subRubricView.Name);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }

        }

        // Update
        public void Put([FromBody]SubRubricViewModel subRubricViewModel)
        {
            SubRubricLogic.Update(subRubricViewModel);
        }

        // Delete; the logic answers false when it did not delete
        public void Delete(int id)
        {
            try
            {
                // A false result becomes an exception, so the client sees an error rather than a
                // silent no-op.
                if (!SubRubricLogic.Delete(id))
                {
                    throw new BusinessException("No se pudo eliminar el subrubro: " + id);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                throw;
            }
        }
        

    }
}
