/*
 * Declares an empty class whose only member is a parameterless constructor with no body.
 */
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using ViewModels;
using ViewModels.ViewModels;
using Utilities;

namespace Logic
{
    public class ActividadProductivaLogic
    {
        public ActividadProductivaLogic()
        {
        }
    }
}
