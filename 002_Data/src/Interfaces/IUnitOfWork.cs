/*
 * Exposes a BaseRepository for one entity type alongside Save; being IDisposable, instances should
 * be disposed after use.
 */
using Entities;
using System;

namespace Data.Interfaces
{
    /// <summary>
    /// IUnitOfWork Interace
    /// </summary>
    public interface IUnitOfWork<TEntity> : IDisposable
        where TEntity : BaseEntity
    {
        void Save();
        BaseRepository<TEntity> Repository { get; }

    }
}
