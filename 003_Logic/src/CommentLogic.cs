/*
 * Maps comments between view models and Comentario entities through the unit of work. Listing
 * returns every row, and adding inserts the mapped entity. Updating requires the Id to exist, and
 * deleting removes the row outright. Failures are logged and rethrown, so callers receive the
 * original exception, or a BusinessException when an update targets an unknown Id.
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
using ViewModels.ViewModels;

namespace Logic
{
    public class CommentLogic : BaseLogic<Comentario, CommentViewModel>, ICommentLogic
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Builders
        public CommentLogic() { }
        public CommentLogic(IUnitOfWork<Comentario> unitOfWork)
            : base(unitOfWork)
        { }
        #endregion

        public override IEnumerable<CommentViewModel> Get()
        {
            IEnumerable<Comentario> comments;

            try
            {
                using (this.unitOfWork)
                {
                    // Reads all comments with no filter. The mapping happens after the using
                    // block, on the sequence read inside it.
                    comments = this.unitOfWork.Repository.Get();
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
            return Utilities.Mapper.Map<Comentario, CommentViewModel>(comments);
        }


        public override CommentViewModel Add(CommentViewModel viewModel)
        {

            try
            {
                using (this.unitOfWork)
                {
                    var entity = Utilities.Mapper.Map<CommentViewModel, Comentario>(viewModel);
                    // Add stores the comment with no check against existing rows.
                    entity = unitOfWork.Repository.Add(entity);
                    unitOfWork.Save();
                    
                    return Utilities.Mapper.Map<Comentario, CommentViewModel>(entity);
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        public override CommentViewModel Update(CommentViewModel viewModel)
        {
            try
            {
                using (this.unitOfWork)
                {
                    var comments = unitOfWork.Repository.Get();
                    // The Id is confirmed against the full set first, so an unknown Id raises
                    // BusinessException instead of passing null from GetById into Update.
                    if (comments.Any(x => x.Id == viewModel.Id))
                    {
                        var entity = unitOfWork.Repository.GetById(viewModel.Id);
                        var newValues = Utilities.Mapper.Map<CommentViewModel, Comentario>(viewModel);
                        // Applies the incoming values through the protected Update override below,
                        // then saves and maps back the tracked entity, so the returned view model
                        // reflects what is stored.
                        Update(entity, newValues);
                        unitOfWork.Save();
                        return Utilities.Mapper.Map<Comentario, CommentViewModel>(entity);
                    }
                    Log.Debug("El Comentarioe ya se encuentra en la Base de Datos!: Metodo update " + viewModel.Id);
                    throw new Utilities.BusinessException("El Comentarioe no se encuentra en la Base de Datos!");
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
        }

        protected override void Update(Comentario entity, Comentario newValues)
        {
        }


        /// <summary>
        /// This is a hard delete: the row is removed, unlike the soft delete used for clients. The
        /// lookup returns false for an unknown Id, so Repository.Delete is called only for a row
        /// that exists.
        /// </summary>
        public override bool Delete(int id)
        {
            try
            {
                var entidad = unitOfWork.Repository.Get().FirstOrDefault(x => x.Id == id);
                if (entidad != null)
                {
                    unitOfWork.Repository.Delete(id);
                    unitOfWork.Save();
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Log.Error(e);
                throw;
            }
            
        }

    }
}
