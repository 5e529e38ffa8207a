/*
 * Business rules for publications, built like ProfessionalLogic: each method opens unitOfWork in a
 * using block, works through its Repository, and maps entities with Utilities.Mapper. All listing
 * goes through GetFilter, where each nonzero id adds one equality predicate. Add stamps the
 * creation date, and Update copies four fields onto the stored row. Errors are logged and
 * rethrown.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Data.Interfaces;
using Entities;
using Logic.Abstraction;
using Logic.Interfaces;
using Utilities;
using ViewModels.ViewModels;

namespace Logic
{
    /// <summary>
    /// Publications of professionals; the lists carry the professional, locality and subrubric
    /// the grids show.
    /// </summary>
    public class PublishLogic : BaseLogic<Publish, PublishViewModel>, IPublishLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// These related rows are loaded with each publication by Get, GetById and GetFilter; the
        /// Repository.GetById lookup in Update does without them.
        /// </summary>
        private const string Includes = "Professional, Locality, SubRubric";

        #region Builders
        public PublishLogic() { }
        public PublishLogic(IUnitOfWork<Publish> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        public override IEnumerable<PublishViewModel> Get()
        {
            // No id is given, so no predicate is set and every publication is listed.
            return GetFilter(0, 0, 0);
        }

        public override PublishViewModel GetById(int id)
        {
            Publish entity;

            try
            {
                using (this.unitOfWork)
                {
                    // FirstOrDefault gives null when no publication has the id.
                    entity = unitOfWork.Repository.Get(x => x.Id == id, null, Includes).FirstOrDefault();
                }
            }
            catch (Exception e)
            {
                Log.Error("GetPublishApi", e);
                throw;
            }
            return Utilities.Mapper.Map<Publish, PublishViewModel>(entity);
        }

        /// <summary>
        /// Each id narrows the list; 0 means any.
        /// </summary>
        public IEnumerable<PublishViewModel> GetFilter(int idProfessional, int idLocality, int idSubRubric)
        {
            IEnumerable<Publish> entities;

            try
            {
                using (this.unitOfWork)
                {
                    // Example: GetFilter(3, 0, 12) sets byProfessional to idProfessional == 3 and
                    // bySubRubric to idSubRubric == 12, and leaves byLocality null.
                    Expression<Func<Publish, bool>> byProfessional = null, byLocality = null, bySubRubric = null;
                    if (idProfessional != 0)
                    {
                        byProfessional = x => x.idProfessional == idProfessional;
                    }
                    if (idLocality != 0)
                    {
                        byLocality = x => x.idLocality == idLocality;
                    }
                    if (idSubRubric != 0)
                    {
                        bySubRubric = x => x.idSubRubric == idSubRubric;
                    }
                    // The three filter slots this query does not need are passed null. Unlike
                    // ProfessionalLogic.GetByFilter, no further filter is applied to the result.
                    entities = unitOfWork.Repository.GetFilter(byProfessional, byLocality, bySubRubric, null, null, null, Includes);
                }
            }
            catch (Exception e)
            {
                Log.Error("GetFilterPublishApi", e);
                throw;
            }
            return Utilities.Mapper.Map<Publish, PublishViewModel>(entities);
        }

        /// <summary>
        /// The server's local time is stamped as DateCreate, replacing any date the caller sent.
        /// </summary>
        public override PublishViewModel Add(PublishViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var entity = Utilities.Mapper.Map<PublishViewModel, Publish>(viewModel);
                    entity.DateCreate = DateTime.Now;
                    // The repository's returned entity replaces the local one, so the view model
                    // built from it reflects the stored row.
                    entity = unitOfWork.Repository.Add(entity);
                    unitOfWork.Save();
                    // This is logged only after Save succeeds.
                    Log.Info("Se registro la publicacion del profesional: " + entity.idProfessional);
                    return Utilities.Mapper.Map<Publish, PublishViewModel>(entity);
                }
            }
            catch (Exception e)
            {
                Log.Error("Error al registrar publicacion", e);
                throw;
            }
        }

        public override PublishViewModel Update(PublishViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var entity = unitOfWork.Repository.GetById(viewModel.Id);
                    if (entity != null)
                    {
                        var newValues = Utilities.Mapper.Map<PublishViewModel, Publish>(viewModel);
                        Update(entity, newValues);
                        unitOfWork.Save();
                        return Utilities.Mapper.Map<Publish, PublishViewModel>(entity);
                    }
                    // An unknown id ends here; the catch logs the BusinessException and rethrows
                    // it to the caller.
                    throw new BusinessException("La publicacion no se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        /// <summary>
        /// Title, description, locality and subrubric change; the author and DateCreate stay.
        /// </summary>
        protected override void Update(Publish entity, Publish newValues)
        {
            // Any other field in the view model is ignored, so Update never moves a publication to
            // another professional.
            entity.Title = newValues.Title;
            entity.Descripcion = newValues.Descripcion;
            entity.idLocality = newValues.idLocality;
            entity.idSubRubric = newValues.idSubRubric;
        }
    }
}
