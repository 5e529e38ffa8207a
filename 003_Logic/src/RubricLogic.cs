/*
 * Business rules for rubrics on top of BaseLogic. Names must be unique when compared without case
 * or surrounding spaces; Add and Update check this against the full list from the repository.
 * Delete refuses a rubric that still has sub-rubrics and reports a refusal, a missing Id or an
 * error as false instead of throwing. The list overload of Add stores many rubrics with one Save.
 * Each public method runs inside a using block over the shared unitOfWork, so the unit of work is
 * disposed when the call ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Data;
using Data.Interfaces;
using Entities;
using log4net;
using Logic.Abstraction;
using Logic.Interfaces;

using Utilities;
using ViewModels.ViewModels;
using Mapper = Utilities.Mapper;

namespace Logic
{
    public class RubricLogic : BaseLogic<Rubric, RubricViewModel>, IRubricLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public RubricLogic()
        {

        }
        public RubricLogic(IUnitOfWork<Rubric> unitOfWork)
            : base(unitOfWork)
        {

        }
        public override RubricViewModel Add(RubricViewModel viewModel)
        {
            using (unitOfWork)
            {
                var result = Mapper.Map<RubricViewModel, Rubric>(viewModel);
                var resultQuery = unitOfWork.Repository.Get();

                // The duplicate test ignores case and surrounding spaces: " Gas " and "GAS" both
                // become "GAS" and count as the same name.
                var exist = resultQuery.Any(x => x.Name.ToUpper().Trim() == viewModel.Name.ToUpper().Trim());
                if (!exist)
                {
                    result = unitOfWork.Repository.Add(result);
                    unitOfWork.Save();
                    return Mapper.Map<Rubric, RubricViewModel>(result);
                }
                else
                {
                    // A taken name raises BusinessException instead of adding; this method has no
                    // catch, so the exception reaches the caller.
                    throw new BusinessException("El Feriado, ya se encuentra en la Base de Datos!");
                }
            }
        }
        public override bool Delete(int ID)
        {
            try
            {
                using (unitOfWork)
                {
                    // SubRubrics is requested as an included property for the Count check below;
                    // an Id that matches nothing gives null.
                    var rubric = unitOfWork.Repository.Get(includeProperties: "SubRubrics").FirstOrDefault(x => x.Id == ID);
                    if (rubric != null)
                    {
                        // A rubric with at least one sub-rubric is kept, and false tells the
                        // caller that the delete was refused.
                        if (rubric.SubRubrics.Count > 0)
                        {
                            return false;
                        }
                        else
                        {
                            // The repository's own Delete result is not used; true is returned
                            // once Save completes.
                            unitOfWork.Repository.Delete(ID);
                            unitOfWork.Save();
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {

                // Any exception is logged and turned into false, the same answer as a refused or
                // missing rubric.
                Log.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Adds every rubric of the list in one Save and returns them as stored, with their Ids.
        /// </summary>
        public IEnumerable<RubricViewModel> Add(IEnumerable<RubricViewModel> list)
        {
            List<Rubric> rubrics;
            List<Rubric> added = new List<Rubric>();
            using (unitOfWork)
            {
                // Each value returned by Add is kept in added, so the result is mapped from what
                // the repository gave back; unlike the single Add, no duplicate-name check is
                // made.
                rubrics = Mapper.Map<RubricViewModel, Rubric>(list).ToList();
                rubrics.ForEach(x => added.Add(unitOfWork.Repository.Add(x)));
                unitOfWork.Save();
            }
            return Mapper.Map<Rubric, RubricViewModel>(added);
        }
        /// <summary>
        /// Only an existing Id can be updated, and not to a name another rubric has (compared as in
        /// Add); either case raises a BusinessException.
        /// </summary>
        public override RubricViewModel Update(RubricViewModel viewModel)
        {
            RubricViewModel result;
            using (unitOfWork)
            {
                var resultGet = unitOfWork.Repository.Get();
                var exist = resultGet.Any(x => x.Id == viewModel.Id);
                if (exist)
                {
                    // The rubric itself is excluded, so renaming "gas" to "Gas" passes, while a
                    // name that another rubric holds is refused.
                    if (resultGet.Any(x => x.Id != viewModel.Id && x.Name.ToUpper().Trim() == viewModel.Name.ToUpper().Trim()))
                    {
                        throw new BusinessException("El Feriado, ya se encuentra en la Base de Datos!");
                    }
                    var rubric = unitOfWork.Repository.GetById(viewModel.Id);
                    var rubricNew = Mapper.Map<RubricViewModel, Rubric>(viewModel);
                    Update(rubric, rubricNew);
                    unitOfWork.Save();
                    result = Mapper.Map<Rubric, RubricViewModel>(rubric);
                }
                else
                {
                    throw new BusinessException("La Feriado, ya se encuentra en la Base de Datos!");
                }
            }
            return result;
        }
        /// <summary>
        /// Lists all rubrics; any error is logged and then rethrown to the caller.
        /// </summary>
        public override IEnumerable<RubricViewModel> Get()
        {
            IEnumerable<Rubric> result;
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

                Log.Error("GetRubric", ex);
                throw;
            }
            return Mapper.Map<Rubric, RubricViewModel>(result);
        }
        /// <summary>
        /// Only Name is copied; Update(RubricViewModel) has already refused a name that is taken.
        /// </summary>
        protected override void Update(Rubric entity, Rubric newValues)
        {
            entity.Name = newValues.Name;
        }
    }
}
