using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    /// <summary>
    /// Adds nothing to ILogic; client registration photos use the base contract only.
    /// </summary>
    public interface IRegisterClientImageLogic : ILogic<RegisterClientImageViewModel>
    {
    }
}
