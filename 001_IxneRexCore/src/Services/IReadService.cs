/*
 * Declares read-only entity access that mirrors IRepository's query methods without cancellation
 * tokens: id lookup, full listing, and specification-based list, first match, count and existence.
 */
using IxneRex.Core.Specifications;

namespace IxneRex.Core.Services
{
    public interface IReadService<TEntity> where TEntity : class
    {
        Task<TEntity?> GetByIdAsync(long id);
        Task<IReadOnlyList<TEntity>> GetAllAsync();
        Task<IReadOnlyList<TEntity>> ListAsync(IQuerySpecification<TEntity> specification);
        Task<TEntity?> FirstOrDefaultAsync(IQuerySpecification<TEntity> specification);
        Task<int> CountAsync(IQuerySpecification<TEntity> specification);
        Task<bool> AnyAsync(IQuerySpecification<TEntity> specification);
    }
}
