/*
 * Contract for import cargo records in a branch. It offers a paged search with a count, a single
 * fetch, and a save that returns the stored id.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Enums.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsImportCargoService
{
    Task<List<LogisticsImportCargoDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsImportCargoDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message,long SavedId)> SaveAsync(LogisticsImportCargoDto dto,long branchId,string user);
    /// <summary>
    /// Status changes go through their own call using ImportCargoStatus and the acting user,
    /// separate from SaveAsync.
    /// </summary>
    Task<(bool Success,string Message)> UpdateStatusAsync(long id,ImportCargoStatus status,long branchId,string user);
}
