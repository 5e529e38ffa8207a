/*
 * Lists all provinces over GET through IProvinceLogic, which the parameterless constructor builds
 * directly or a caller passes in. A failure is logged through log4net and answered with a null
 * list rather than an error response.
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
    /// Provinces for the registration and publication pages; anonymous because registration
    /// asks for them before login.
    /// </summary>
    [AllowAnonymous]
    public class ProvinceController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IProvinceLogic ProvinceLogic;

        public ProvinceController()
        {
            ProvinceLogic = new ProvinceLogic();
        }

        public ProvinceController(IProvinceLogic logic)
        {
            ProvinceLogic = logic;
        }

        public IEnumerable<ProvinceViewModel> Get()
        {
            try
            {
                return ProvinceLogic.Get();
            }
            catch (Exception ex)
            {
                Log.Error("Error al get provincias", ex);
                // Null here means the lookup threw; the exception itself stays in the log.
                return null;
            }
        }
    }
}
