/*
 * Business operations for sub-rubrics on top of BaseLogic. Add refuses a name already used by any
 * sub-rubric, compared without case or surrounding spaces; because that refusal is caught, a
 * duplicate or any other failure returns null. Delete answers false for an unknown Id or an error.
 * Get lists sub-rubrics sorted by name, and a separate query lists those of one rubric. Update
 * only moves a sub-rubric to another rubric.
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
    public class SubRubricLogic : BaseLogic<SubRubric, SubRubricViewModel>, ISubRubricLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public SubRubricLogic()
        {

        }
        /// <summary>
        /// Uses the given unit of work in place of the one that the parameterless base constructor
        /// builds.
        /// </summary>
        public SubRubricLogic(Data.Interfaces.IUnitOfWork<SubRubric> unitOfWork)
            : base(unitOfWork)
        {

        }
        public override SubRubricViewModel Add(SubRubricViewModel viewModel)
        {
            try
            {
                using (unitOfWork)
                {
                    var result = Mapper.Map<SubRubricViewModel, SubRubric>(viewModel);
                    var resultQuery = unitOfWork.Repository.Get();
                    // The name is compared against every sub-rubric, not only those of the same
                    // rubric: "Gas " under one rubric blocks "gas" under another.
                    var exist = resultQuery.Any(x => x.Name.ToUpper().Trim() == viewModel.Name.ToUpper().Trim());
                    if (!exist)
                    {
                        result = unitOfWork.Repository.Add(result);
                        unitOfWork.Save();
                        return Mapper.Map<SubRubric, SubRubricViewModel>(result);
                    }
                    else
                    {
                        throw new BusinessException("El Feriado, ya se encuentra en la Base de Datos!");
                    }
                }
            }
            catch (Exception ex)
            {

                // This also catches the BusinessException thrown above, so for a duplicate the
                // caller gets null instead of an exception.
                Log.Error(ex);
                return null;
            }
        }
        public override bool Delete(int ID)
        {
            try
            {
                using (unitOfWork)
                {
                    // Existence is checked by scanning the full list; only an Id that is found
                    // gets deleted and saved.
                    var subrubric = unitOfWork.Repository.Get().FirstOrDefault(x => x.Id == ID);
                    if (subrubric != null)
                    {
                        unitOfWork.Repository.Delete(ID);
                        unitOfWork.Save();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {

                Log.Error(ex);
                return false;
            }
        }
        public IEnumerable<SubRubricViewModel> GetSubRubricForRubricId(int IdRubric)
        {
            IEnumerable<SubRubric> result;
            try
            {
                using (unitOfWork)
                {
                    Log.Info("Prueba");
                    // Returns only the sub-rubrics whose IdRubric equals the argument.
                    result = unitOfWork.Repository.Get(filter: x => x.IdRubric == IdRubric);
                }

            }
            catch (Exception ex)
            {

                Log.Error("GetSubRubricForRubricId", ex);
                throw;
            }
            return Mapper.Map<SubRubric, SubRubricViewModel>(result);
        }
        public override IEnumerable<SubRubricViewModel> Get()
        {
            IEnumerable<SubRubric> result;
            try
            {
                using (unitOfWork)
                {
                    // Sorted by Name before mapping, so callers receive the list in name order.
                    result = unitOfWork.Repository.Get().OrderBy(x => x.Name);
                }

            }
            catch (Exception ex)
            {

                Log.Error("GetSubRubric", ex);
                throw;
            }
            return Mapper.Map<SubRubric, SubRubricViewModel>(result);
        }
        public override SubRubricViewModel Update(SubRubricViewModel viewModel)
        {
            SubRubricViewModel result;
            using (unitOfWork)
            {
                var resultGet = unitOfWork.Repository.Get();
                // An unknown Id raises BusinessException; there is no catch here, so the exception
                // reaches the caller.
                var exist = resultGet.Any(x => x.Id == viewModel.Id);
                if (exist)
                {
                    var subrubric = unitOfWork.Repository.GetById(viewModel.Id);
                    var subrubricNew = Mapper.Map<SubRubricViewModel, SubRubric>(viewModel);
                    Update(subrubric, subrubricNew);
                    unitOfWork.Save();
                    result = Mapper.Map<SubRubric, SubRubricViewModel>(subrubric);
                }
                else
                {
                    throw new BusinessException("La Feriado, ya se encuentra en la Base de Datos!");
                }
            }
            return result;
        }
        protected override void Update(SubRubric entity, SubRubric newValues)
        {
            // Only IdRubric is copied: Update can move a sub-rubric to another rubric but leaves
            // its Name and other fields as stored.
            entity.IdRubric = newValues.IdRubric;
        }
    }
}
