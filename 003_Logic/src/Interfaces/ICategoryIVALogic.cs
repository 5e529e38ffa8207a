using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    /// <summary>
    /// Adds nothing to ILogic; IVA categories use the base contract only.
    /// </summary>
    public interface ICategoryIVALogic : ILogic<CategoryIVAViewModel>
    {
    }
}
