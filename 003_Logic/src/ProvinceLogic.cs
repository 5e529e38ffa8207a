using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using ViewModels.ViewModels;

namespace Logic
{
    /// <summary>
    /// Read-only access to provinces. Each call disposes the injected unit of work.
    /// </summary>
    public class ProvinceLogic : BaseLogic<Province, ProvinceViewModel>, IProvinceLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public ProvinceLogic() { }
        public ProvinceLogic(IUnitOfWork<Province> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        /// <summary>
        /// Returns every province; localities are not loaded (the pages ask for them through
        /// Locality with the province id).
        /// </summary>
        public override IEnumerable<ProvinceViewModel> Get()
        {
            IEnumerable<Province> entities;

            try
            {
                using (this.unitOfWork)
                {
                    entities = unitOfWork.Repository.Get();
                }
            }
            catch (Exception e)
            {
                Log.Error("GetProvinceApi", e);
                throw;
            }
            return Utilities.Mapper.Map<Province, ProvinceViewModel>(entities);
        }
    }
}
