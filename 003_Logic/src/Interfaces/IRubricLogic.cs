/*
 * ILogic for rubrics, plus an overload of Add that takes and returns a collection.
 */
using System.Collections.Generic;
using Entities;
using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    public interface IRubricLogic : ILogic<RubricViewModel>
    {
        IEnumerable<RubricViewModel> Add(IEnumerable<RubricViewModel> list);
    }
}
