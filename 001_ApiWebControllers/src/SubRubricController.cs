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
    [AllowAnonymous]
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

        public IEnumerable<SubRubricViewModel> Get()
        {
            var response = SubRubricLogic.Get();
            return response;
        }

        // search by id
        public SubRubricViewModel Get(int id)
        {
            var response = SubRubricLogic.GetById(id);
            return response;
        }
        // Get subrubric for rubricId
        public IEnumerable<SubRubricViewModel> Get(string Rubric, int id)
        {
            if (Rubric == "Rubrics")
            {
                return SubRubricLogic.GetSubRubricForRubricId(id);
            }
            return null;
        }
        // Insert
        public void Post(SubRubricViewModel subRubricView)
        {
            try
            {
                SubRubricLogic.Add(subRubricView);
            }
            catch (Exception)
            {
            }

        }

        // Update
        public void Put([FromBody]SubRubricViewModel subRubricViewModel)
        {
            SubRubricLogic.Update(subRubricViewModel);
            return;
        }

        // Delete
        public void Delete(int id)
        {
            try
            {
                SubRubricLogic.Delete(id);
            }
            catch (Exception)
            {
            }
        }
        

    }
}
