/*
 * Hands out repositories that share the factory's context, so one save on that context persists
 * changes made through all of them.
 */
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Repositories;

public sealed class RepositoryFactory
{
    private readonly DbContext _context;

    public RepositoryFactory(DbContext context)
    {
        _context = context;
    }

    public Repository<TEntity> Create<TEntity>() where TEntity : class
    {
        return new Repository<TEntity>(_context);
    }
}
