using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    /// <summary>
    /// Adds nothing to ILogic; provinces use the base contract only.
    /// </summary>
    public interface IProvinceLogic : ILogic<ProvinceViewModel>
    {
    }
}
