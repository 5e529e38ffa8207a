/*
 * Reads every CategoryIVA row through the injected unit of work and maps the results to view
 * models. The base class supplies the unit of work and any members not overridden here.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using ViewModels.ViewModels;

namespace Logic
{
    public class CategoryIVALogic : BaseLogic<CategoryIVA, CategoryIVAViewModel>, ICategoryIVALogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public CategoryIVALogic() { }
        public CategoryIVALogic(IUnitOfWork<CategoryIVA> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        public override IEnumerable<CategoryIVAViewModel> Get()
        {
            IEnumerable<CategoryIVA> entities;

            try
            {
                // The using block disposes the unit of work on exit, so the repository read
                // happens inside it and only the mapping happens after.
                using (this.unitOfWork)
                {
                    Log.Info("Prueba");
                    entities = unitOfWork.Repository.Get();
                }
            }
            catch (Exception e)
            {
                Log.Error("GetCategoryIvaApi", e);
                throw;
            }   
            return Utilities.Mapper.Map<CategoryIVA, CategoryIVAViewModel>(entities);
        }
    }
}
