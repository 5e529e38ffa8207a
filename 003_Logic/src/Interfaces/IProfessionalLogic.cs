/*
 * ILogic for professionals, extended with an email lookup, a string filter over category,
 * subcategory and three dynamic category/text pairs, and a password change that returns success.
 */
using System.Collections.Generic;
using Entities;
using ViewModels.ViewModels;

namespace Logic.Interfaces
{
    public interface IProfessionalLogic : ILogic<ProfessionalViewModel>
    {
        ProfessionalViewModel GetByEmail(string email);
        IEnumerable<ProfessionalViewModel> GetByFilter(string category, string subcategory, string idDinamicaCat, string idDinamicText, string idDinamicaCat2, string idDinamicText2, string idDinamicaCat3, string idDinamicText3);
        bool ChangePass(ChangePasswordViewModel viewModel);
    }
}
