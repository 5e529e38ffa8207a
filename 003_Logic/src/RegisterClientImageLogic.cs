using System;
using System.Linq;
using System.Reflection;
using Entities;
using log4net;
using Logic.Abstraction;
using Logic.Interfaces;

using Utilities;
using ViewModels.ViewModels;
using Mapper = Utilities.Mapper;

namespace Logic
{
    /// <summary>
    /// Business logic for client registration photos, in the shape of RegisterImageLogic; each
    /// call opens and disposes the shared unit of work, so one instance serves a single operation.
    /// </summary>
    public class RegisterClientImageLogic : BaseLogic<RegisterClientImage, RegisterClientImageViewModel>, IRegisterClientImageLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public RegisterClientImageLogic()
        {

        }
        public RegisterClientImageLogic(Data.Interfaces.IUnitOfWork<RegisterClientImage> unitOfWork)
            : base(unitOfWork)
        {

        }
        /// <summary>
        /// Photos stay with the client that points at them, so nothing is removed: the answer is
        /// always false, as in RegisterImageLogic.
        /// </summary>
        public override bool Delete(int ID)
        {
            try
            {
                using (unitOfWork)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Only an existing Id can be updated; an unknown Id raises a BusinessException.
        /// </summary>
        public override RegisterClientImageViewModel Update(RegisterClientImageViewModel viewModel)
        {
            RegisterClientImageViewModel result;
            using (unitOfWork)
            {
                var resultGet = unitOfWork.Repository.Get();
                var exist = resultGet.Any(x => x.Id == viewModel.Id);
                if (exist)
                {
                    var registerImage = unitOfWork.Repository.GetById(viewModel.Id);
                    var registerImageNew = Mapper.Map<RegisterClientImageViewModel, RegisterClientImage>(viewModel);
                    Update(registerImage, registerImageNew);
                    unitOfWork.Save();
                    result = Mapper.Map<RegisterClientImage, RegisterClientImageViewModel>(registerImage);
                }
                else
                {
                    throw new BusinessException("La imagen del cliente no se encuentra en la Base de Datos!");
                }
            }
            return result;
        }
        /// <summary>
        /// Only the two photo fields are copied.
        /// </summary>
        protected override void Update(RegisterClientImage entity, RegisterClientImage newValues)
        {
            entity.PhotoDNI = newValues.PhotoDNI;
            entity.PhotoProfile = newValues.PhotoProfile;
        }
    }
}
