/*
 * ILogic for publications, plus a filter taking a professional id, a locality id and a sub-rubric
 * id.
 */
using Entities;
using System.Collections.Generic;
using ViewModels;
using ViewModels.ViewModels;
namespace Logic.Interfaces
{
    public interface IPublishLogic : ILogic<PublishViewModel>
    {
        IEnumerable<PublishViewModel> GetFilter(int idProfessional,int idLocality, int idSubRubric);
    }
}
