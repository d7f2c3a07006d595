namespace IxneRex.Core.Services
{
    /// <summary>
    /// Reads and writes of one entity type through one service.
    /// </summary>
    public interface IEntityService<TEntity> : IReadService<TEntity>, IWriteService<TEntity> where TEntity : class
    {
    }
}
