/*
 * Generic write repository over one DbSet of the given context; add, update and delete only mark
 * changes in the context's change tracker, and nothing reaches the database until the context is
 * saved.
 */
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Repositories;

public class Repository<TEntity> where TEntity : class
{
    protected readonly DbContext Context;
    protected readonly DbSet<TEntity> DbSet;

    public Repository(DbContext context)
    {
        Context = context;
        DbSet = context.Set<TEntity>();
    }

    /// <summary>
    /// FindAsync checks entities the context already tracks before querying the database.
    /// </summary>
    public virtual async Task<TEntity?> GetByIdAsync(long id)
        => await DbSet.FindAsync(id);

    public virtual async Task<List<TEntity>> GetAllAsync()
        => await DbSet.ToListAsync();

    public virtual async Task AddAsync(TEntity entity)
        => await DbSet.AddAsync(entity);

    public virtual void Update(TEntity entity)
        => DbSet.Update(entity);

    public virtual void Delete(TEntity entity)
        => DbSet.Remove(entity);
}
