/*
 * Adds save, which returns a long id, and delete to both base contracts.
 */
namespace IxneRex.Core.Interfaces;

public interface IMasterService<TDto> : IReadOnlyService<TDto>, ILookupService where TDto : class
{
    Task<long> SaveAsync(TDto dto);
    Task DeleteAsync(long id);
}
