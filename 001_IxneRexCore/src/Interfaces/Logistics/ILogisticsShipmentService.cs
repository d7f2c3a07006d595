/*
 * Contract for shipments in a branch. It offers a paged search with a count, a single fetch, and a
 * save that returns the stored id.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Enums.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsShipmentService
{
    Task<List<LogisticsShipmentDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<LogisticsShipmentDto?> GetAsync(long id,long branchId);
    Task<(bool Success,string Message,long SavedId)> SaveAsync(LogisticsShipmentDto dto,long branchId,string user);
    /// <summary>
    /// Moves a shipment to a ShipmentStatus value for the acting user, separately from saving its
    /// other fields.
    /// </summary>
    Task<(bool Success,string Message)> UpdateStatusAsync(long id,ShipmentStatus status,long branchId,string user);
}
