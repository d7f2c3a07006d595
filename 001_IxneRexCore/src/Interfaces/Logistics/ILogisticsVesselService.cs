/*
 * Branch-scoped contract for vessels. SearchAsync pages a text-filtered list and CountAsync takes
 * the same filter for totals; SaveAsync and DeleteAsync return a success flag with a message.
 */
using IxneRex.Core.DTOs.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsVesselService
{
    Task<List<LogisticsVesselDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsVesselDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message)> SaveAsync(LogisticsVesselDto dto,long branchId,string user);
    Task<(bool Success,string Message)> DeleteAsync(long id,long branchId);
}
