/*
 * Reads localities through the unit of work, either all of them or only those in one province, and
 * maps them to view models. Both reads log and rethrow any exception, and they map the results
 * after the using block has disposed the unit of work.
 */
using System;
using System.Collections.Generic;
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using ViewModels.ViewModels;
using log4net;
using System.Linq.Expressions;
using System.Reflection;

namespace Logic
{
    public class LocalityLogic : BaseLogic<Locality, LocalityViewModel>, ILocalityLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public LocalityLogic() { }
        public LocalityLogic(IUnitOfWork<Locality> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        /// <summary>
        /// Returns every locality, with no province filter.
        /// </summary>
        public override IEnumerable<ViewModels.ViewModels.LocalityViewModel> Get()
        {
            IEnumerable<Locality> entities;

            try
            {   
                using (this.unitOfWork)
                {
                    Log.Info("Prueba");
                    entities = unitOfWork.Repository.Get();
                }
            }
            catch (Exception e)
            {          
                Log.Error("GetProvinceApi", e);
                throw;
            }   
            return Utilities.Mapper.Map<Locality, LocalityViewModel>(entities);
        }


        /// <summary>
        /// Filters on IdProvince equality in the repository query, so provinceId 3 returns only
        /// localities with IdProvince 3. No check is made that the province exists.
        /// </summary>
        public IEnumerable<LocalityViewModel> GetLocalitiesForProvinceId(int provinceId)
        {
            IEnumerable<Locality> entities;

            try
            {
                using (unitOfWork)
                {
                    Log.Info("Prueba");
                    entities = unitOfWork.Repository.Get(x => x.IdProvince == provinceId);
                }
            }
            catch (Exception e)
            {
                Log.Error("GetProvinceApi", e);
                throw;
            }
            return Utilities.Mapper.Map<Locality, LocalityViewModel>(entities);
        }

    }
}
