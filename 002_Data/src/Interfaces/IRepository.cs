using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Entities;

namespace Data.Interfaces
{
    /// <summary>
    /// IRepository Interface
    /// </summary>
    public interface IRepository<TEntity>
        where TEntity : BaseEntity
    {
        /// <summary>
        /// Get TEntity by id
        /// </summary>
        TEntity GetById(int id, string includeProperties = "");

        /// <summary>
        /// Get IEnumerable of TEntity
        /// </summary>
        IEnumerable<TEntity> Get(
            Expression<Func<TEntity, bool>> filter = null,
            Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null,
            string includeProperties = "");

        /// <summary>
        /// Add generic TEntity
        /// </summary>
        TEntity Add(TEntity entity);


        /// <summary>
        /// Update generic TEntity
        /// </summary>
        TEntity Update(TEntity entity, TEntity newValues);

        /// <summary>
        /// Delete generic TEntity
        /// </summary>
        bool Delete(int id);
    }
}
