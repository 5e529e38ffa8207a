/*
 * Declares no members beyond the ILogic contract for RegisterImageViewModel.
 */
using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    public interface IRegisterImageLogic : ILogic<RegisterImageViewModel>
    {
        
    }
}
