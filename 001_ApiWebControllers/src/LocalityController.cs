/*
 * Serves localities over GET: one by id, or the list for a province id. Both actions go through
 * ILocalityLogic, which the parameterless constructor creates and the other constructor receives.
 * Every exception is logged and turned into a null result.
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
    /// Localities: one by id, or those of a province (Province=Province&amp;id=idProvince, the
    /// shape of SubRubricController's Get(string Rubric, int id)). Anonymous, like Rubric.
    /// </summary>
    [AllowAnonymous]
    public class LocalityController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ILocalityLogic LocalityLogic;

        public LocalityController()
        {
            LocalityLogic = new LocalityLogic();
        }

        public LocalityController(ILocalityLogic logic)
        {
            LocalityLogic = logic;
        }

        // search by id
        public LocalityViewModel Get(int id)
        {
            try
            {
                return LocalityLogic.GetById(id);
            }
            catch (Exception ex)
            {
                Log.Error("Error al get localidad: " + id, ex);
                return null;
            }
        }

        // Get localities for provinceId
        public IEnumerable<LocalityViewModel> Get(string Province, int id)
        {
            try
            {
                // The match is exact and case-sensitive. Province=Province&id=5 returns province
                // 5's localities, but Province=province or any other value returns null without
                // calling the logic.
                if (Province == "Province")
                {
                    return LocalityLogic.GetLocalitiesForProvinceId(id);
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Error("Error al get localidades de la provincia: " + id, ex);
                return null;
            }
        }
    }
}
