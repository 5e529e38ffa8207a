/*
 * ILogic for sub-rubrics, plus a query listing the sub-rubrics of one rubric id.
 */
using System.Collections.Generic;
using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    public interface ISubRubricLogic : ILogic<SubRubricViewModel>
    {
         IEnumerable<SubRubricViewModel> GetSubRubricForRubricId(int IdRubric);
    }
}
