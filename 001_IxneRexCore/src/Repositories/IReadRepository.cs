/*
 * Declares read-only access to an entity set: a composable IQueryable plus async existence and
 * count checks, the count being a long.
 */
namespace IxneRex.Core.Repositories
{
    public interface IReadRepository<TEntity> where TEntity : class
    {
        System.Linq.IQueryable<TEntity> Query();

        Task<bool> AnyAsync(CancellationToken cancellationToken = default);

        Task<long> CountAsync(CancellationToken cancellationToken = default);
    }
}
