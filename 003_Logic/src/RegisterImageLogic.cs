/*
 * Business operations for registration images on top of BaseLogic. Each call maps between
 * RegisterImageViewModel and RegisterImage through Mapper, works through the shared unitOfWork's
 * repository inside a using block, and saves through it. Add and both Get methods log any
 * exception and then rethrow it. Update checks that the Id exists before it copies the two photo
 * fields.
 */
using System;
using System.Collections.Generic;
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
    public class RegisterImageLogic : BaseLogic<RegisterImage, RegisterImageViewModel>, IRegisterImageLogic
    {
        /// <summary>
        /// One logger per class: a static field initializer runs in the type's static constructor,
        /// so DeclaringType there is RegisterImageLogic.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public RegisterImageLogic()
        {

        }
        /// <summary>
        /// Uses the given unit of work in place of the Data.UnitOfWork that the parameterless base
        /// constructor creates.
        /// </summary>
        public RegisterImageLogic(Data.Interfaces.IUnitOfWork<RegisterImage> unitOfWork)
            : base(unitOfWork)
        {

        }
        /// <summary>
        /// Takes the same steps as BaseLogic.Add and returns the entity as the repository handed it
        /// back after Save; any exception is logged, then rethrown with its stack.
        /// </summary>
        public override RegisterImageViewModel Add(RegisterImageViewModel viewModel)
        {
            try
            {
                using (unitOfWork)
                {

                    var result = Mapper.Map<RegisterImageViewModel, RegisterImage>(viewModel);
                    result = unitOfWork.Repository.Add(result);
                    unitOfWork.Save();
                    return Mapper.Map<RegisterImage, RegisterImageViewModel>(result);
                }

            }
            catch (Exception ex)
            {

                Log.Error(ex);
                throw;
            }
        }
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
        /// An overload by id beside the inherited GetById: it reads inside the using block, maps
        /// after the block ends, and logs and rethrows any failure.
        /// </summary>
        public RegisterImageViewModel Get(int id)
        {
            RegisterImage result;
            try
            {
                using (unitOfWork)
                {
                    Log.Info("Prueba");
                    result = unitOfWork.Repository.GetById(id);

                }

            }
            catch (Exception ex)
            {

                Log.Error("GetProvinceApi", ex);
                throw;
            }
            return Mapper.Map<RegisterImage, RegisterImageViewModel>(result);
        }
        public override RegisterImageViewModel Update(RegisterImageViewModel viewModel)
        {
            RegisterImageViewModel result;
            using (unitOfWork)
            {
                // The Id is first looked up in the full list, so an unknown Id raises
                // BusinessException before GetById or Save run.
                var resultGet = unitOfWork.Repository.Get();
                var exist = resultGet.Any(x => x.Id == viewModel.Id);
                if (exist)
                {
                    var registerImage = unitOfWork.Repository.GetById(viewModel.Id);
                    var registerImageNew = Mapper.Map<RegisterImageViewModel, RegisterImage>(viewModel);
                    Update(registerImage, registerImageNew);
                    unitOfWork.Save();
                    result = Mapper.Map<RegisterImage, RegisterImageViewModel>(registerImage);

                }
                else
                {
                    throw new BusinessException("");
                }
            }
            return result;
        }
        public override IEnumerable<RegisterImageViewModel> Get()
        {
            IEnumerable<RegisterImage> result;
            try
            {
                using (unitOfWork)
                {
                    Log.Info("Prueba");
                    result = unitOfWork.Repository.Get();

                }

            }
            catch (Exception ex)
            {

                Log.Error("GetRegimage", ex);
                throw;
            }
            return Mapper.Map<RegisterImage, RegisterImageViewModel>(result);
        }
        /// <summary>
        /// Only PhotoDNI and PhotoProfile are copied; every other property of the stored entity
        /// keeps its value.
        /// </summary>
        protected override void Update(RegisterImage entity, RegisterImage newValues)
        {
            entity.PhotoDNI = newValues.PhotoDNI;
            entity.PhotoProfile = newValues.PhotoProfile;

        }
    }
}
