/*
 * Declares the part of an Entity Framework DbContext that callers use: typed sets, entry access
 * for change tracking, and saving.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using Entities;

namespace Data.Interfaces
{
    public interface IDbContext : IDisposable
    {
        DbSet<TEntity> Set<TEntity>() where TEntity : class;

        DbEntityEntry<TEntity> Entry<TEntity>(TEntity entity)
            where TEntity : class;

        int SaveChanges();
    }
}
