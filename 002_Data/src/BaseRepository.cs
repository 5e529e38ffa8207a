/*
 * Generic data access over one entity set: each repository wraps the DbSet for TEntity and
 * supports adding, deleting by id, filtered queries, lookup by id and copying new values onto an
 * entity. None of the methods save. Add, Delete and Update only change what the context tracks, so
 * nothing reaches the database until SaveChanges runs on the same context, which the unit of
 * work's Save does. The context is given once to the constructor and shared with every other
 * repository built on it.
 */
namespace Data
{
    using Data.Interfaces;
    using Entities;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Linq.Expressions;

    public class BaseRepository<TEntity> : IRepository<TEntity> where TEntity : BaseEntity 
    {
        /// <summary>
        /// Kept for Update, which needs Entry to reach the change tracker.
        /// </summary>
        private readonly IVosPodesContext context;
        private readonly DbSet<TEntity> dbSet;

        public BaseRepository()
        {
        }

        public BaseRepository(IVosPodesContext context)
        {
            this.context = context;
            dbSet = context.Set<TEntity>();
        }
        public virtual TEntity Add(TEntity entity)
        {
            return dbSet.Add(entity);
        }

        public virtual bool Delete(int id)
        {
            // Loads the matching entity first because Remove needs an instance that the context
            // tracks.
            TEntity entity = dbSet.FirstOrDefault(x => x.Id == id);
            if (entity != null)
            {
                dbSet.Remove(entity);
                return true;
            }
            // No entity has this id, so nothing is marked for removal.
            return false;
        }
        public virtual IEnumerable<TEntity> Get(Expression<Func<TEntity, bool>> filter = null,
                                                Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null,
                                                string includeProperties = "")
        {
            // Filters, includes and ordering build up on the IQueryable, so no query runs until
            // ToList or until the caller enumerates the result.
            IQueryable<TEntity> query = dbSet;

            if (filter != null)
            {
                query = query.Where(filter);
            }

            // includeProperties is a comma-separated list of navigation paths, and empty entries
            // are dropped. "" adds no Include, and "Locality,Role" adds two.
            foreach (var includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                // With orderBy the result is the ordered query itself rather than a list, so it
                // runs against the database each time it is enumerated.
                return orderBy(query);
            }
            else
            {
                // Without orderBy the query runs here and the results are held in a list.
                return query.ToList();
            }
        }


        /// <summary>
        /// Works like Get but combines up to five optional predicates with AND by chaining Where.
        /// Null predicates are skipped, so with all of them null every row is returned.
        /// </summary>
        public virtual IEnumerable<TEntity> GetFilter(Expression<Func<TEntity, bool>> filter = null,
                                                     Expression<Func<TEntity, bool>> filter1 = null,
                                                     Expression<Func<TEntity, bool>> filter2 = null,
                                                     Expression<Func<TEntity, bool>> filter3 = null,
                                                     Expression<Func<TEntity, bool>> filter4 = null,
                                                     Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null,
                                                      string includeProperties = "")
        {
            IQueryable<TEntity> query = dbSet;

            if (filter != null)
            {
                query = query.Where(filter);
            }

            if (filter1 != null)
            {
                query = query.Where(filter1);
            }

            if (filter2 != null)
            {
                query = query.Where(filter2);
            }

            if (filter3 != null)
            {
                query = query.Where(filter3);
            }

            if (filter4 != null)
            {
                query = query.Where(filter4);
            }



            foreach (var includeProperty in includeProperties.Split
                (new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                query = query.Include(includeProperty);
            }

            if (orderBy != null)
            {
                return orderBy(query);
            }
            else
            {
                return query.ToList();
            }
        }

        public virtual TEntity GetById(int id, string includeProperties = "")
        {
            // Returns the first entity whose Id matches, or null when none does.
            return dbSet.FirstOrDefault(x => x.Id == id);
        }

        public virtual TEntity Update(TEntity entity, TEntity newValues)
        {
            // Copies newValues' property values onto entity by matching property name and marks
            // the changed ones as modified. The entity must be attached to this context for Save
            // to write them.
            context.Entry(entity).CurrentValues.SetValues(newValues);
            return entity;
        }
    }
}
