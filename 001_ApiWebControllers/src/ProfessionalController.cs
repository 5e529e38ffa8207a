/*
 * Exposes professionals over HTTP through an IProfessionalLogic, with log4net recording each call.
 * Reads cover the full list, lookup by id or email, and a filter by category, subcategory and up
 * to three dynamic category and text pairs. Registration is open to anonymous callers. Updates,
 * password changes and deletes need an authenticated caller, but no role check is made here. Most
 * actions log a failure and return null or false, while lookup by id rethrows.
 */
using log4net;
using Logic;
using Logic.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Reflection;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    [Authorize]
    public class ProfessionalController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set by the constructor that was used: a new ProfessionalLogic by default, or the
        /// IProfessionalLogic supplied.
        /// </summary>
        private readonly IProfessionalLogic ProfessionalLogic;

        public ProfessionalController()
        {
            ProfessionalLogic = new ProfessionalLogic();
        }
        public ProfessionalController(IProfessionalLogic logic)
        {
            ProfessionalLogic = logic;
        }
        public IEnumerable<ProfessionalViewModel> Get()
        {
            try
            {
                var _professionalViewModels = ProfessionalLogic.Get();
                Log.Debug("Get Professional");
                return _professionalViewModels;
            }
            catch (Exception e)
            {
                Log.Error("Error al get profes", e);
                return null;
            }
        }

        // GET: api/Professional/5
        public ProfessionalViewModel Get(int id)
        {
            try
            {
                Log.Debug("GetById pro");
                // Unlike the email lookup, a failure here is rethrown, so the caller gets an error
                // response instead of null.
                return ProfessionalLogic.GetById(id);
            }
            catch (Exception ex)
            {
                Log.Error("Error al get profess", ex);
                throw;
            }
        }

        // GET: api/Professional/string
        public ProfessionalViewModel Get(string Email)
        {
            try
            {
                Log.Debug("GetByEmail pro");
                return ProfessionalLogic.GetByEmail(Email);
            }
            catch (Exception ex)
            {
                Log.Error("Error al get profess", ex);
                return null;
            }
        }

        // Get: api/Professional/Category-SubCategory-Dinamic
        public IEnumerable<ProfessionalViewModel> GetFilter(string category, string subcategory, string dinamicCat, string dinamicText, string dinamicCat2, string dinamicText2, string dinamicCat3, string dinamicText3)
        {
            try
            {
                Log.Debug("Get filter  profesinal");
                // The Get prefix in the method's name lets Web API route GET requests here; the
                // eight strings go to GetByFilter unchanged and in the same order.
                return ProfessionalLogic.GetByFilter(category, subcategory, dinamicCat, dinamicText, dinamicCat2, dinamicText2, dinamicCat3, dinamicText3);
            }
            catch (Exception ex)
            {
                // The filter values are joined with no separators, so the log line shows them run
                // together.
                Log.Error("Error al get profess"+ category + subcategory + dinamicCat + dinamicText + dinamicCat2 + dinamicText2 + dinamicCat3 + dinamicText3, ex);
                return null;
            }
        }

        // POST: api/Professional
        [AllowAnonymous]
        public bool Post([FromBody]ProfessionalViewModel value)
        {
            try
            {
                ProfessionalLogic.Add(value);
                Log.Info("Se registro el profesional: " + value.Email);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al adgregar el profesional: " + value?.Email, ex);
                return false;
            }
        }

        // PUT: api/Professional/ChangePassword
        [HttpPut]
        [Route("api/Professional/ChangePassword")]
        public bool Put([FromBody]ChangePasswordViewModel value)
        {
            try
            {
                // The attribute route keeps this apart from the conventional Put below; true comes
                // back only when ChangePass returns true, and a thrown exception gives false.
                if (ProfessionalLogic.ChangePass(value))
                {
                    Log.Info("Se cambio la contraseña: " + value.Email);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error al actualizar el profesional: " + value?.Email, ex);
                return false;
            }

            // Reached when ChangePass returned false.
            return false;
        }
        // PUT: api/Professional
        public bool Put([FromBody]ProfessionalViewModel value)
        {
            try
            {
                ProfessionalLogic.Update(value);
                Log.Info("Se actualizo el profesional: " + value.Email);
                return true;
            }
            catch (Exception ex)
            {
                // value?.Email keeps a null body from causing a second exception inside the catch.
                Log.Error("Error al actualizar el profesional: " + value?.Email, ex);
                return false;
            }
        }

        // DELETE: api/Professional/5
        public bool Delete(int id)
        {
            try
            {
                ProfessionalLogic.Delete(id);
                Log.Info("Se Eliminó el profesional: " + id);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Error al eliminar el profesional: id:" + id, ex);
                // A failed delete is reported as false, not as an error status.
                return false;
            }
        }
    }
}
