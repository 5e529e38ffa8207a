using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using ViewModels.ViewModels;

namespace Logic
{
    /// <summary>
    /// Provinces through BaseLogic; localities are not loaded (the pages ask for them through
    /// Locality with the province id).
    /// </summary>
    public class ProvinceLogic : BaseLogic<Province, ProvinceViewModel>, IProvinceLogic
    {
        #region Builders
        public ProvinceLogic() { }
        public ProvinceLogic(IUnitOfWork<Province> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion
    }
}
