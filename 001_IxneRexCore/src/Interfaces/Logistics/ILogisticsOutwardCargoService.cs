/*
 * Contract for outward cargo records in a branch. It offers a paged, text-filtered search with a
 * count, a single fetch, and a save that returns the stored id.
 */
using IxneRex.Core.DTOs.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsOutwardCargoService
{
    Task<List<LogisticsOutwardCargoDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsOutwardCargoDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message,long SavedId)> SaveAsync(LogisticsOutwardCargoDto dto,long branchId,string user);
}
