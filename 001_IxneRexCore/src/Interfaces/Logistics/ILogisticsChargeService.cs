/*
 * Branch-scoped contract for logistics charges. It offers a paged, text-filtered search with a
 * matching count, a single fetch, a save that returns the stored id, a delete, and charge lists
 * for one shipment or one outward cargo.
 */
using IxneRex.Core.DTOs.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsChargeService
{
    Task<List<LogisticsChargeDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsChargeDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message,long SavedId)> SaveAsync(LogisticsChargeDto dto,long branchId,string user);
    Task<(bool Success,string Message)> DeleteAsync(long id,long branchId);
    Task<List<LogisticsChargeDto>> GetByShipmentAsync(long shipmentId,long branchId);
    Task<List<LogisticsChargeDto>> GetByOutwardCargoAsync(long outwardCargoId,long branchId);
}
