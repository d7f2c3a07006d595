using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Read-only CTMS reports, each filtered to one branch.
/// </summary>
public interface ICtmReportService
{
    /// <summary>
    /// Full movement trail of one cylinder, for the cylinder-history views.
    /// </summary>
    Task<List<CtmCylinderHistoryDto>> CylinderHistoryAsync(long branchId, long cylinderId);
    Task<List<CtmCylinderDto>> CurrentStatusAsync(long branchId, long? itemId, long? ownerLedgerId);
    /// <summary>
    /// Date window bounds both ends; a null moveType returns every movement type.
    /// </summary>
    Task<List<CtmMovementDto>> MovementRegisterAsync(long branchId, DateTime from, DateTime to, CtmMoveType? moveType);
    Task<List<CtmReconciliationDto>> ReconciliationAsync(long branchId);
    /// <summary>
    /// Lists cylinders whose test falls due within withinDays of today; 0 means already due only.
    /// </summary>
    Task<List<CtmCylinderDto>> TestDueAsync(long branchId, int withinDays);
    /// <summary>
    /// Cylinder stock (menu code "Stock") - port of sp_cm_RptCylStock. Defaults
    /// to StockIn (full-filled cylinders actually in stock), matching the legacy
    /// kendo grid's `varStatus = 1` clause, so partner's shortfall-cylinder
    /// migration workflow can enumerate the sibling set from here.
    /// </summary>
    Task<List<CtmCylinderDto>> CylinderStocksAsync(long branchId, string? search, long? itemId, CtmCylinderMovementStatus movementStatus = CtmCylinderMovementStatus.StockIn);

    /// <summary>
    /// Item Change History report - reads cm_CylinderItemHistory with an outer
    /// join to cylinder/item/branch/user lookups. Mirrors the partner's legacy
    /// `SP_cm_Report_ItemChangeHistory` (where a) `Previous` / `NEW Item Code`
    /// come straight from these four candidate columns in order, preferring
    /// exp_item then pur_item, never from the whole-history chain-derived
    /// "original item" used elsewhere in this file / in the web
    /// cylinder-history panel. `pageNo`/`pageSize` are an offset-based
    /// extension this repo needs (client-side sorting over
    /// potentially-unbounded history) but NOT part of the partner's contract
    /// - a caller that omits them gets everything, matching the legacy SP.
    /// </summary>
    Task<List<CtmCylinderItemHistory>> ItemChangeHistoryAsync(long branchId, int pageNo = 1, int pageSize = int.MaxValue);

    /// <summary>Count-only companion to <see cref="ItemChangeHistoryAsync"/> for
    /// the same unpaged search, used for pagination without materialising every row.</summary>
    Task<int> ItemChangeHistoryCountAsync(long branchId);
}
