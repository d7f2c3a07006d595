/*
 * Declares a generic entity store that combines id lookup and full listing with
 * specification-driven queries (list, first match, count, existence) and add, update and delete.
 */
namespace IxneRex.Core.Repositories
{
    public interface IRepository<TEntity> where TEntity : class
    {
        Task<TEntity?> GetByIdAsync(long id, CancellationToken cancellationToken = default);

        Task<IReadOnlyList<TEntity>> GetAllAsync(CancellationToken cancellationToken = default);

        Task<IReadOnlyList<TEntity>> ListAsync(IxneRex.Core.Specifications.IQuerySpecification<TEntity> specification, CancellationToken cancellationToken = default);

        Task<TEntity?> FirstOrDefaultAsync(IxneRex.Core.Specifications.IQuerySpecification<TEntity> specification, CancellationToken cancellationToken = default);

        /// <summary>
        /// CountAsync returns int here, whereas IReadRepository.CountAsync returns long.
        /// </summary>
        Task<int> CountAsync(IxneRex.Core.Specifications.IQuerySpecification<TEntity> specification, CancellationToken cancellationToken = default);

        Task<bool> AnyAsync(IxneRex.Core.Specifications.IQuerySpecification<TEntity> specification, CancellationToken cancellationToken = default);

        /// <summary>
        /// Only AddAsync is asynchronous, while Update and Delete are synchronous, and no save
        /// method is declared here, so persisting these changes is left to code outside this
        /// interface.
        /// </summary>
        Task AddAsync(TEntity entity, CancellationToken cancellationToken = default);

        void Update(TEntity entity);

        void Delete(TEntity entity);
    }
}
