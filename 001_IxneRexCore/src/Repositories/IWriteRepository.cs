/*
 * Declares write-only entity operations, single and batched; adds are async while update and
 * removal are synchronous, and no save step is declared.
 */
namespace IxneRex.Core.Repositories
{
    public interface IWriteRepository<TEntity> where TEntity : class
    {
        Task AddAsync(TEntity entity, CancellationToken cancellationToken = default);

        Task AddRangeAsync(IEnumerable<TEntity> entities, CancellationToken cancellationToken = default);

        void Update(TEntity entity);

        void Remove(TEntity entity);

        void RemoveRange(IEnumerable<TEntity> entities);
    }
}
