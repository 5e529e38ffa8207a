using Logic.Interfaces;
using System.Collections.Generic;
using Data;
using Entities;

using ViewModels;
using Mapper = Utilities.Mapper;
using Data.Interfaces;
namespace Logic.Abstraction
{
    /// <summary>
    /// Common CRUD built on one unit of work per instance. Every method wraps it in using, so it is
    /// disposed after the first call; each instance must therefore serve a single operation.
    /// </summary>
    public abstract class BaseLogic<TEntity, TViewModel> : ILogic<TViewModel>
     where TEntity : BaseEntity
     where TViewModel : BaseViewModel
    {
        // instance of unitOfWork
        protected readonly IUnitOfWork<TEntity> unitOfWork;
        /// <summary>
        /// BaseLogic sin parametros
        /// </summary>
        protected BaseLogic()
        {
            // The parameterless constructor makes its own concrete unit of work; the other
            // constructor lets callers supply one, for example in tests.
            this.unitOfWork = new global::Data.UnitOfWork<TEntity>();
        }
        /// <summary>
        /// unitOfWork
        /// </summary>
        /// <param name="unitOfWork"></param>
        protected BaseLogic(IUnitOfWork<TEntity> unitOfWork)
        {
            this.unitOfWork = unitOfWork;
        }
        /// <summary>
        /// Add a delegate entity
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual TViewModel Add(TViewModel viewModel)
        {
            using (unitOfWork)
            {
                var entity = Mapper.Map<TViewModel, TEntity>(viewModel);
                entity = unitOfWork.Repository.Add(entity);
                unitOfWork.Save();
                return Mapper.Map<TEntity, TViewModel>(entity);
            }
        }
        /// <summary>
        /// Delete a delegate entity
        /// </summary>
        /// <param name="id"></param>
        public virtual bool Delete(int id)
        {
            bool result;
            using (unitOfWork)
            {
                // The result of the repository's Delete is returned as is; Save runs whether or
                // not anything was deleted.
                result = unitOfWork.Repository.Delete(id);
                unitOfWork.Save();
            }
            return result;
        }
        /// <summary>
        /// Get a collection of the entity type
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<TViewModel> Get()
        {
            IEnumerable<TEntity> result;
            using (unitOfWork)
            {
                result = unitOfWork.Repository.Get();
            }
            return Mapper.Map<TEntity, TViewModel>(result);
        }
        /// <summary>
        /// Get by id the entity
        /// </summary>
        /// <returns></returns>
        public virtual TViewModel GetById(int id)
        {
            TEntity result;
            using (unitOfWork)
            {
                result = unitOfWork.Repository.GetById(id);
            }
            return Mapper.Map<TEntity, TViewModel>(result);
        }
        /// <summary>
        /// Save changes
        /// </summary>
        public void SaveChanges()
        {
            // Disposes the unit of work after saving, so the instance cannot be used afterwards.
            using (unitOfWork)
            {
                unitOfWork.Save();
            }
        }
        /// <summary>
        /// Update a delegate entity
        /// </summary>
        /// <param name="viewModel"></param>
        public virtual TViewModel Update(TViewModel viewModel)
        {
            // There is no existence check here; overrides add one and throw for an unknown Id.
            using (unitOfWork)
            {
                var entity = unitOfWork.Repository.GetById(viewModel.Id);
                var newValues = Mapper.Map<TViewModel, TEntity>(viewModel);
                // Field copying is delegated to the virtual Update so each entity can pick which
                // columns change.
                Update(entity, newValues);
                unitOfWork.Save();
                return Mapper.Map<TEntity, TViewModel>(entity);
            }
        }

        /// <summary>
        /// Update que contempla la particularidad de la entidad
        /// En caso de no ser necesario sobrescribir el metodo
        /// en la clase concreta
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="newValues"></param>
        protected virtual void Update(TEntity entity, TEntity newValues)
        {
            // The default copies values through the repository; the overrides above copy single
            // fields instead.
            unitOfWork.Repository.Update(entity, newValues);
        }
    }
}
