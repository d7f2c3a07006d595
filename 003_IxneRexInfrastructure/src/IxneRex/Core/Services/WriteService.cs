/*
 * Generic write-side wrapper over the EF Core context. Add, update and delete each stage the
 * change on the entity's DbSet and then save at once. So every call is its own save round trip,
 * and it also flushes any other changes the shared context is tracking.
 */
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Core.Services
{
    public class WriteService<TEntity> : IWriteService<TEntity> where TEntity : class
    {
        private readonly ErpDbContext _context;

        public WriteService(ErpDbContext context)
        {
            _context = context;
        }

        public async Task AddAsync(TEntity entity)
        {
            await _context.Set<TEntity>().AddAsync(entity);
            await _context.SaveChangesAsync();
        }

        public async Task UpdateAsync(TEntity entity)
        {
            _context.Set<TEntity>().Update(entity);
            await _context.SaveChangesAsync();
        }

        public async Task DeleteAsync(TEntity entity)
        {
            _context.Set<TEntity>().Remove(entity);
            await _context.SaveChangesAsync();
        }
    }
}
