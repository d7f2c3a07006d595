/*
 * Generic entity service that splits reads and writes across two repositories and commits through
 * a unit of work. Lookup by id and full listing go through Repository, while specification queries
 * (list, first, count, any) go through ReadRepository. Each write stages the change on Repository
 * and then calls UnitOfWork.SaveChangesAsync, so every add, update or delete commits on its own.
 * All members are virtual, so a derived service can override single operations.
 */
using IxneRex.Core.Services;
using IxneRex.Core.Specifications;
using IxneRex.Infrastructure.Repositories;

namespace IxneRex.Infrastructure.Services
{
    public class BaseEntityService<TEntity> : IEntityService<TEntity>
        where TEntity : class
    {
        protected readonly ReadRepository<TEntity> ReadRepository;
        protected readonly Repository<TEntity> Repository;
        protected readonly UnitOfWork UnitOfWork;

        public BaseEntityService(
            ReadRepository<TEntity> readRepository,
            Repository<TEntity> repository,
            UnitOfWork unitOfWork)
        {
            ReadRepository = readRepository;
            Repository = repository;
            UnitOfWork = unitOfWork;
        }

        public virtual async Task<TEntity?> GetByIdAsync(long id)
        {
            return await Repository.GetByIdAsync(id);
        }

        /// <summary>
        /// Returns every entity with no filtering, read through Repository rather than
        /// ReadRepository.
        /// </summary>
        public virtual async Task<IReadOnlyList<TEntity>> GetAllAsync()
        {
            return await Repository.GetAllAsync();
        }

        public virtual async Task<IReadOnlyList<TEntity>> ListAsync(
            IQuerySpecification<TEntity> specification)
        {
            return await ReadRepository.ListAsync(specification);
        }

        public virtual async Task<TEntity?> FirstOrDefaultAsync(
            IQuerySpecification<TEntity> specification)
        {
            return await ReadRepository.FirstOrDefaultAsync(specification);
        }

        public virtual async Task<int> CountAsync(
            IQuerySpecification<TEntity> specification)
        {
            return await ReadRepository.CountAsync(specification);
        }

        public virtual async Task<bool> AnyAsync(
            IQuerySpecification<TEntity> specification)
        {
            return await ReadRepository.AnyAsync(specification);
        }

        public virtual async Task AddAsync(TEntity entity)
        {
            await Repository.AddAsync(entity);
            await UnitOfWork.SaveChangesAsync();
        }

        public virtual async Task UpdateAsync(TEntity entity)
        {
            // Update and Delete are synchronous staging calls; only the save is awaited, and
            // nothing reaches the database until it completes.
            Repository.Update(entity);
            await UnitOfWork.SaveChangesAsync();
        }

        public virtual async Task DeleteAsync(TEntity entity)
        {
            Repository.Delete(entity);
            await UnitOfWork.SaveChangesAsync();
        }
    }
}
