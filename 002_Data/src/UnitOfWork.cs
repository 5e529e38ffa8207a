/*
 * Pairs one context with a lazily created repository for TEntity: changes made through Repository
 * are written by Save and the context is released by Dispose, so one instance should serve a
 * single unit of work.
 */
namespace Data
{
    using Data.Interfaces;
    using Entities;

    public class UnitOfWork<TEntity> : IUnitOfWork<TEntity> where TEntity : BaseEntity
    {
        private readonly IVosPodesContext context;
        private BaseRepository<TEntity> repository;
        /// <summary>
        /// Created on first access and then reused, so every call shares one repository over the
        /// same context.
        /// </summary>
        public BaseRepository<TEntity> Repository => repository ?? (repository = new BaseRepository<TEntity>(context));

        /// <summary>
        /// Builds its own VosPodesContext, which this unit of work then owns and disposes.
        /// </summary>
        public UnitOfWork() : this(new VosPodesContext())
        {
        }
        private bool disposed = false;

        public UnitOfWork(IVosPodesContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Disposes the context, which releases its connection.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        public void Save()
        {
            // Writes every pending add, delete and update from the repository in one SaveChanges
            // call.
            context.SaveChanges();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    context.Dispose();
                }
            }
            // Marked after the first call, so later Dispose calls do not dispose the context
            // again.
            this.disposed = true;
        }
    }
}
