/*
 * Contract for inward cargo records in a branch. It offers a paged search with a count, a single
 * fetch, and a save that returns the stored id.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Enums.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsInwardCargoService
{
    Task<List<LogisticsInwardCargoDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsInwardCargoDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message,long SavedId)> SaveAsync(LogisticsInwardCargoDto dto,long branchId,string user);
    /// <summary>
    /// Status is changed through this call with a CargoStatus value and the acting user, not
    /// through SaveAsync.
    /// </summary>
    Task<(bool Success,string Message)> UpdateStatusAsync(long id,CargoStatus status,long branchId,string user);
}
