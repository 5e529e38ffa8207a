/*
 * Adds a single-client lookup by email string to the ILogic contract for ClientViewModel.
 */
using Entities;
using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    public interface IClientLogic : ILogic<ClientViewModel>
    {
        ClientViewModel GetByEmail(string email);
        
    }
}
