/*
 * ILogic for localities, plus a query returning the localities of a given province id.
 */
using Entities;
using System.Collections.Generic;
using ViewModels;
using ViewModels.ViewModels;
namespace Logic.Interfaces
{
    public interface ILocalityLogic : ILogic<LocalityViewModel>
    {
        IEnumerable<LocalityViewModel> GetLocalitiesForProvinceId(int provinceId);
    }
}
