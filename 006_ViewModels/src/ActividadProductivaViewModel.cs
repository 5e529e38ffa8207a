/*
 * Plain data holder with the inherited Id, the IdPlantilla, IdCuaterna and IdFamiliaTerna keys,
 * HoraInicio and HoraFin as TimeSpan values, and an Estado flag.
 */
using System;

namespace ViewModels
{
    public class ActividadProductivaViewModel: BaseViewModel
    {

        public int IdPlantilla { get; set; }
        public int IdCuaterna { get; set; }
        public TimeSpan HoraInicio { get; set; }
        public TimeSpan HoraFin { get; set; }
        public bool Estado { get; set; }
        public int IdFamiliaTerna { get; set; }
    }
}
