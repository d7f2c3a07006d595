/*
 * Branch-scoped contract for containers. SearchAsync pages a text-filtered list and CountAsync
 * takes the same filter for totals; SaveAsync reports success and a message but no saved id.
 */
using IxneRex.Core.DTOs.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsContainerService
{
    Task<List<LogisticsContainerDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsContainerDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message)> SaveAsync(LogisticsContainerDto dto,long branchId,string user);
    Task<(bool Success,string Message)> DeleteAsync(long id,long branchId);
}
