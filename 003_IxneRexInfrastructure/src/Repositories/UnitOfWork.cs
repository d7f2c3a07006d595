/*
 * Wraps the context's save and an optional database transaction: call BeginTransactionAsync first,
 * then either CommitTransactionAsync, which saves pending changes before committing, or
 * RollbackTransactionAsync.
 */
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Storage;

namespace IxneRex.Infrastructure.Repositories;

public class UnitOfWork
{
    private readonly ErpDbContext _context;
    private IDbContextTransaction _transaction;

    public UnitOfWork(ErpDbContext context)
    {
        _context = context;
    }

    public async Task BeginTransactionAsync()
    {
        _transaction = await _context.Database.BeginTransactionAsync();

    }

    /// <summary>
    /// Without a prior BeginTransactionAsync this only saves, and rollback likewise does nothing.
    /// </summary>
    public async Task CommitTransactionAsync()
    {
        await _context.SaveChangesAsync();
        if (_transaction != null)
            await _transaction.CommitAsync();
    }

    public async Task RollbackTransactionAsync()
    {
        if (_transaction != null)
            await _transaction.RollbackAsync();
    }

    public Task<int> SaveChangesAsync()
    {
        return _context.SaveChangesAsync();
    }
}
