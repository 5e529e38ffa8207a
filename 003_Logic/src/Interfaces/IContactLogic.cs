/*
 * ILogic for contacts, plus a query taking two nullable ids and a notification count for one
 * professional.
 */
using Entities;
using System.Collections.Generic;
using ViewModels.ViewModels;
namespace Logic.Interfaces
{
    public interface IContactLogic : ILogic<ContactViewModel>
    {
        IEnumerable<ContactViewModel> GetByIdUsuario(int? FromidCliente, int? FromidProfessional);

        int GetCountNotification(int IdProfessional);
    }
}
