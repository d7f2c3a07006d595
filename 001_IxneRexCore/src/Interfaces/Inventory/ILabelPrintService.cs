using IxneRex.Core.DTOs.Inventory;

namespace IxneRex.Core.Interfaces.Inventory;

/// <summary>
/// Inventory label printing: per-branch config, the purchase-invoice print wizard, and trace
/// lookups.
/// </summary>
public interface ILabelPrintService
{
    /// <summary>Per-branch label config; defaults when no row exists.</summary>
    Task<InvLabelConfigDto> GetConfigAsync(long branchId);
    /// <summary>Save config.</summary>
    Task<(bool Success, string Message)> SaveConfigAsync(InvLabelConfigDto dto, long branchId, string user);
    /// <summary>
    /// Wizard step-1 source: a saved tax invoice with its guideline lines
    /// (ItemTrack materialized or not) and label types. Null when the
    /// invoice is absent or cross-branch.
    /// </summary>
    Task<PurchaseLabelPrintContext?> LoadPurchaseForPrintAsync(long purchaseId, long branchId);
    /// <summary>
    /// Wizard print step: materialize outstanding ItemTracks for one
    /// invoice from its 090 guideline and build the label payload for the
    /// chosen per-line qty. Returns (true, null, labels) or (false, reason, null).
    /// </summary>
    Task<(bool Success, string? Message, List<LabelLine>? Labels)> MaterializeAndBuildLabelsAsync(
        long accPurchaseId, long branchId, IReadOnlyDictionary<long, decimal> printableByItemId, string user);
    /// <summary>
    /// Each resolver returns null when nothing matches in this branch.
    /// </summary>
    Task<ItemTraceDto?> ResolveByTrackIdAsync(string trackId, long branchId);
    Task<ItemTraceDto?> ResolveBySerialAsync(string serial, long branchId);
    /// <summary>
    /// Batch numbers are unique only within an item, so the item code is needed to resolve one.
    /// </summary>
    Task<ItemTraceDto?> ResolveByBatchNoAsync(string batch, string itemCode, long branchId);
    /// <summary>
    /// Decodes a scanned label payload and resolves it like the specific lookups above.
    /// </summary>
    Task<ItemTraceDto?> ResolveByQrPayloadAsync(string payload, long branchId);

    /// <summary>Code-prefix search over purchase-invoice Items (editable 090
    /// columns only), newest purchase first, capped at 20.</summary>
    Task<List<(string DocNo, string ItemCode, string ItemName, string Trackability)>> SearchByItemCodeAsync(string itemCode, long branchId);
}
