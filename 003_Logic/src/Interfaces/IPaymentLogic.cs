/*
 * ILogic for payments, plus a query returning the payments for one professional id.
 */
using Entities;
using System.Collections.Generic;
using ViewModels;
using ViewModels.ViewModels;
namespace Logic.Interfaces
{
    public interface IPaymentLogic : ILogic<PaymentViewModel>
    {
        IEnumerable<PaymentViewModel> GetByProfessional(int id);
        

    }
}
