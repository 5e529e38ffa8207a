namespace Data
{
    using Data.Interfaces;
    using Entities;

    public class UnitOfWork<TEntity> : IUnitOfWork<TEntity> where TEntity : BaseEntity
    {
        private readonly IVosPodesContext context;
        private BaseRepository<TEntity> repository;
        /// <summary>
        /// Repository is created on first access and shares this unit's context.
        /// </summary>
        public BaseRepository<TEntity> Repository => repository ?? (repository = new BaseRepository<TEntity>(context));

        public UnitOfWork() : this(new VosPodesContext())
        {
        }
        private bool disposed = false;

        public UnitOfWork(IVosPodesContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Does not call Dispose(true), so the context is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        public void Save()
        {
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
            this.disposed = true;
        }
    }
}
