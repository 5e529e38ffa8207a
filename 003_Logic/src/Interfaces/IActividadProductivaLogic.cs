/*
 * Extends the generic ILogic contract for ActividadProductivaViewModel with a list lookup by
 * plantilla id.
 */
using Entities;
using System.Collections.Generic;
using ViewModels;
using ViewModels.ViewModels;
namespace Logic.Interfaces
{
    public interface IActividadProductivaLogic : ILogic<ActividadProductivaViewModel>
    {
        IEnumerable<ActividadProductivaViewModel> GetByPlantillaId(int id);
    }
}
