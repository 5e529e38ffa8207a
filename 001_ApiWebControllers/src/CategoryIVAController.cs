/*
 * Serves IVA categories over GET, either the full list or one category by id, and passes each call
 * straight to ICategoryIVALogic. The parameterless constructor builds CategoryIVALogic itself,
 * while the other accepts any implementation. Neither action lets an exception reach Web API: each
 * logs it through log4net and returns null instead of an error response.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Http;
using log4net;
using Logic;
using Logic.Interfaces;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    /// <summary>
    /// IVA categories for the registration and profile pages; anonymous, like Rubric.
    /// </summary>
    [AllowAnonymous]
    public class CategoryIVAController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ICategoryIVALogic CategoryIVALogic;

        public CategoryIVAController()
        {
            CategoryIVALogic = new CategoryIVALogic();
        }

        public CategoryIVAController(ICategoryIVALogic logic)
        {
            CategoryIVALogic = logic;
        }

        public IEnumerable<CategoryIVAViewModel> Get()
        {
            try
            {
                return CategoryIVALogic.Get();
            }
            catch (Exception ex)
            {
                Log.Error("Error al get categorias IVA", ex);
                // A failure and a missing category both come back as null, so the caller cannot
                // tell them apart from the body alone.
                return null;
            }
        }

        // search by id
        public CategoryIVAViewModel Get(int id)
        {
            try
            {
                return CategoryIVALogic.GetById(id);
            }
            catch (Exception ex)
            {
                Log.Error("Error al get categoria IVA: " + id, ex);
                return null;
            }
        }
    }
}
