/*
 * Exposes rubrics through IRubricLogic, with reads open to anyone and writes limited to the
 * Administrador role. Failures surface in three ways. Post logs and rethrows, Put lets exceptions
 * propagate unlogged, and Delete logs and answers false.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using log4net;
using System.Reflection;
using Logic;
using Logic.Interfaces;
using ViewModels.ViewModels;

namespace Api_Web.Controllers
{
    /// <summary>
    /// The role check applies to every action not marked AllowAnonymous, here Post, Put and Delete.
    /// </summary>
    [Authorize(Roles = "Administrador")]
    public class RubricController : ApiController
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IRubricLogic RubricLogic;

        public RubricController()
        {
            RubricLogic = new RubricLogic();
        }

        public RubricController(IRubricLogic logic)
        {
            RubricLogic = logic;
        }

        [AllowAnonymous]
        public IEnumerable<RubricViewModel> Get()
        {
            return RubricLogic.Get();
        }

        // search by id
        [AllowAnonymous]
        public RubricViewModel Get(int id)
        {
            return RubricLogic.GetById(id);
        }

        // Insert
        public void Post([FromBody]RubricViewModel rubric)
        {
            try
            {
                RubricLogic.Add(rubric);
            }
            catch(Exception ex)
            {
                Log.Error(ex);
                // A bare throw keeps the original stack trace while Web API turns the exception
                // into an error response.
                throw;
            }
        }

        // Update
        public void Put([FromBody]RubricViewModel rubric)
        {
            RubricLogic.Update(rubric);
        }

        // delete
        public bool Delete(int id)
        {
            try
            {
               return RubricLogic.Delete(id);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                // False therefore covers both a delete the logic declined and one that threw.
                return false;
            }
        }
    }
}
