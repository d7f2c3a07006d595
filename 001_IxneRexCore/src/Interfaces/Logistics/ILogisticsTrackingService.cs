/*
 * Declares only read operations on tracking entries. It offers a paged, text-filtered search with
 * a count, plus the entries linked to one inward cargo, outward cargo, shipment or import cargo,
 * each call taking a branch id.
 */
using IxneRex.Core.DTOs.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsTrackingService
{
    Task<List<LogisticsTrackingDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<List<LogisticsTrackingDto>> GetByInwardCargoAsync(long inwardCargoId,long branchId);
    Task<List<LogisticsTrackingDto>> GetByOutwardCargoAsync(long outwardCargoId,long branchId);
    Task<List<LogisticsTrackingDto>> GetByShipmentAsync(long shipmentId,long branchId);
    Task<List<LogisticsTrackingDto>> GetByImportCargoAsync(long importCargoId,long branchId);
}
