using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Empty-cylinder returns from parties: holdings, submitted receipts, their exceptions and
/// per-driver drafts. Draft calls check the driver id as well as the branch.
/// </summary>
public interface ICtmEmptyReceiveService
{
    /// <summary>Party's dispatched cylinders still in the field (net-of-gas, never
    /// returned, not already in an active same-party EmptyReceive draft), each
    /// with historical-only last returned + challan dates.</summary>
    Task<List<CtmEmptyHoldingDto>> GetPartyHoldingAsync(long branchId, long ledgerId);

    /// <summary>Submit one empty-return receipt atomically. Scan and manual paths
    /// both build lines off a `key` -> cylinder resolution, reusing the Vehicle
    /// Load lookup shapes (FindLoadableCylinderAsync is overkill here - no
    /// dispatched-status/age gate applies, and returning an unknown empty is
    /// allowed via manual entry, so this path uses its own lighter lookups).</summary>
    Task<CtmEmptyReceiveResultDto> SubmitAsync(CtmEmptyReceiveRequestDto request, long branchId, long driverUserId, string driverName);

    /// <summary>
    /// Returns one page plus the unpaged total so the grid can page without a second query.
    /// </summary>
    Task<(List<CtmEmptyExceptionRowDto> Rows, int TotalCount)> SearchExceptionsAsync(
        long branchId, CtmEmptyReceiveExceptionStatus? status, string? q,
        int pageNo, int pageSize);

    /// <summary>Transition a Mismatch/Extra row (the only two the UI drives).
    /// Resolved flips the cylinder back to empty custody (movement_status_id=2);
    /// UnderInvestigation/ClosedWrittenOff leave the cylinder untouched.</summary>
    Task<CtmSaveResultDto> SetExceptionStatusAsync(
        long id, long branchId, CtmEmptyReceiveExceptionStatus status,
        string user, string? remarks);

    /// <summary>Save (or update in place when request.Id is set) an Open
    /// EmptyReceive draft. Unlike SubmitAsync no cylinder exists yet at this
    /// point - DraftCylinderId/DraftSource carries the handset-side identity so
    /// Resume can re-resolve it; return-check/exception rows only apply to a
    /// Dispatch anchor (a new anchor outside one is submitted without them for
    /// the same reason SubmitAsync does not run them for EmptyReceive).</summary>
    Task<CtmSaveResultDto> SaveDraftAsync(CtmEmptyDraftSaveDto dto, long branchId, long driverUserId, string driverName);

    /// <summary>All Open drafts for the driver's date (defaults to today - the
    /// same-day clear/no-trail pattern Outward/Inward drafts use). `date` is a
    /// nullable parameter so a future multi-day view needs no signature change.</summary>
    Task<List<CtmEmptyDraftRowDto>> GetMyDraftsAsync(long branchId, long driverUserId, DateTime? date);

    /// <summary>One draft's full header + lines for Resume. Returns null (not a
    /// distinct status) when the draft is missing, belongs to another driver,
    /// is off-branch, or is no longer Open - matching VehicleLoad GetAsync's
    /// null-on-miss pattern so the API's 404 path is uniform.</summary>
    Task<CtmEmptyDraftDetailDto?> GetDraftAsync(long draftId, long branchId, long driverUserId);

    /// <summary>Discard an Open draft. Application code removes the draft lines
    /// first and the header second. A draft finished by another session, deleted,
    /// or belonging to another driver resolves to Refused rather than throwing.</summary>
    Task<CtmSaveResultDto> DeleteDraftAsync(long draftId, long branchId, long driverUserId);

    /// <summary>Call-end clear-out summary - the same-day-scoped Clear/Late
    /// split every Outward/Inward Save Draft success path uses. Empty Return has
    /// no Save Draft button today (submits directly), but SubmitAsync treats any
    /// of this driver's still-Open drafts whose returned lines all resolve to
    /// newly-submitted cylinders as finished in the same transaction, so drafts
    /// the driver saved-then-finished show here as Clear too.</summary>
    Task<CtmEmptySummaryDto> GetDriverSummaryAsync(long branchId, long driverUserId, string driverName, DateTime date, bool allDrivers);

    /// <summary>Read-only detail for one EmptyReceive transaction's Details
    /// modal - branch-scoped, non-locking. See CtmEmptyReceiptDetailDto for the
    /// exact shape this backs.</summary>
    Task<CtmEmptyReceiptDetailDto?> GetReceiptDetailAsync(long transactionId, long branchId);
}
