namespace IxneRex.Core.Services
{
    /// <summary>
    /// Write operations paired with IReadService; each call saves its change at once.
    /// </summary>
    public interface IWriteService<TEntity> where TEntity : class
    {
        Task AddAsync(TEntity entity);
        Task UpdateAsync(TEntity entity);
        Task DeleteAsync(TEntity entity);
    }
}
