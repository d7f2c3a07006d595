/*
 * Declares creating a generic repository on demand for any reference-type entity.
 */
namespace IxneRex.Core.Repositories
{
    public interface IRepositoryFactory
    {
        IRepository<TEntity> Create<TEntity>() where TEntity : class;
    }
}
