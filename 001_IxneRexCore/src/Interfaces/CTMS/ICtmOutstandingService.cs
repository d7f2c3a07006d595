using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// CTMS outstanding reports and the quantity and cylinder openings they start from, all
/// branch-scoped.
/// </summary>
public interface ICtmOutstandingService
{
    /// <summary>Party balances from posted movements: outgoing = outward - inward - emptyReceipt,
    /// receivable derived against party quantity opening; converted via pair equivalence lookup.</summary>
    Task<List<CtmPartyOutstandingDto>> PartyOutstandingAsync(long branchId);
    /// <summary>Item balances from StockIn/StockOut cylinder statuses.</summary>
    Task<List<CtmItemOutstandingDto>> ItemOutstandingAsync(long branchId);
    /// <summary>Cylinder ownership balances grouped by owner.</summary>
    Task<List<CtmOwnerOutstandingDto>> OwnerOutstandingAsync(long branchId);
    /// <summary>Open outgoing movements bucketed by the branch-configurable day bands.</summary>
    Task<List<CtmAgeingDto>> AgeingAsync(long branchId, DateTime asOf);
    /// <summary>Open outgoing movements classified as rental exposure.</summary>
    Task<List<CtmAgeingDto>> RentalAsync(long branchId, DateTime asOf);
    /// <summary>
    /// Quantity openings are the per-party starting counts that party outstanding nets movements
    /// against.
    /// </summary>
    Task<List<CtmQuantityOpeningDto>> QuantityOpeningsAsync(long branchId);
    /// <summary>
    /// Cylinder openings list individual cylinders held at start; saves only insert, so duplicates
    /// show here.
    /// </summary>
    Task<List<CtmCylinderOpeningDto>> CylinderOpeningsAsync(long branchId);
    /// <summary>Upsert on (branch, module, item, ledger) - sp_cm_InsertFirstNoFromLoginForQty.</summary>
    Task<CtmSaveResultDto> SaveQuantityOpeningAsync(CtmQuantityOpeningDto dto, long branchId, string user);
    /// <summary>Insert only - sp_cm_InsertFirstNoFromLoginForCyl does not match by ledger, so
    /// re-saving the same cylinder/item/ledger duplicates rather than updates. No edit path exists.</summary>
    Task<CtmSaveResultDto> SaveCylinderOpeningAsync(CtmCylinderOpeningDto dto, long branchId, string user);
    /// <summary>
    /// Deletes are branch-scoped; an id from another branch is not removed.
    /// </summary>
    Task<CtmSaveResultDto> DeleteQuantityOpeningAsync(long id, long branchId);
    Task<CtmSaveResultDto> DeleteCylinderOpeningAsync(long id, long branchId);
    /// <summary>Ledger statement zoom: OPEN items (opening + outward legs - inward
    /// legs - issues + receipts) per item, with the whole open balance under the
    /// ledger's standard item (aggregated from cm_PartyItemRate).</summary>
    Task<List<CtmZoomItemSummaryDto>> ZoomItemSummaryAsync(long branchId, long ledgerId);
    /// <summary>Per cylinder owner (SP_ZoomInOutstanding_Cyl).</summary>
    Task<List<CtmZoomOwnerSummaryDto>> ZoomOwnerSummaryAsync(long branchId, long ledgerId);
    /// <summary>Open cylinders via the SP_ZoomInSummaryDetail fold (outward adds,
    /// inward subtracts). Status filter optional: null = every status tie.</summary>
    Task<List<CtmZoomCylinderDetailDto>> ZoomCylinderDetailAsync(long branchId, long ledgerId, long? itemId, long? ownerLedgerId, string? status = null);
    /// <summary>Party Outstanding count popup: net qty per item from movements
    /// (optionally per cylinder owner), with cylinder numbers aggregated.
    /// Status filter optional: null keeps every SP tie.</summary>
    Task<List<CtmZoomCountDetailDto>> ZoomCountDetailAsync(long branchId, long ledgerId, long? itemId, string? status = null);
}
