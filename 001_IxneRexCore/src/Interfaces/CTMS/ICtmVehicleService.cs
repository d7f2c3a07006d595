/*
 * Contract for the vehicle master: paged search with a matching count, an active-vehicle count,
 * and fetch, save and delete. Every call is scoped by branch id.
 */
using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

public interface ICtmVehicleService
{
    Task<List<CtmVehicleDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize);
    /// <summary>
    /// Takes the same search text as SearchAsync, so the total lines up with its pages.
    /// </summary>
    Task<int> CountAsync(long branchId, string? search);
    Task<int> CountActiveAsync(long branchId);
    Task<CtmVehicleDto?> GetAsync(long id, long branchId);
    Task<CtmSaveResultDto> SaveAsync(CtmVehicleEntryDto dto, long branchId, string user);
    Task<CtmSaveResultDto> DeleteAsync(long id, long branchId);
}
