using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Vehicle load dispatch header+lines (cm_VehicleLoad/cm_Load) behind the
/// CtmVehicleLoad Outward flow.
/// </summary>
public interface ICtmVehicleLoadService
{
    /// <summary>
    /// Paging pairs with CountAsync, which uses the same branch filter.
    /// </summary>
    Task<List<CtmVehicleLoadDto>> SearchAsync(long branchId, int pageNo, int pageSize);
    Task<int> CountAsync(long branchId);
    Task<CtmVehicleLoadDto?> GetAsync(long id, long branchId);
    /// <summary>Atomic create/update + per-cylinder dispatch.</summary>
    Task<CtmSaveResultDto> SaveAsync(CtmVehicleLoadEntryDto dto, long branchId, string user);
    /// <summary>
    /// Cancel keeps the load as a record; Delete removes it.
    /// </summary>
    Task<CtmSaveResultDto> CancelAsync(long id, long branchId, string user);
    Task<CtmSaveResultDto> DeleteAsync(long id, long branchId);
    /// <summary>Loadable cylinder from a batch-qty key (12-digit InvSerial /
    /// plate / reg-no): StockIn always, Produce batch stock pre-txn only,
    /// dispatched-status rejection. Null if not found.</summary>
    Task<CtmCylinderDto?> FindLoadableCylinderAsync(long branchId, string key);
}
