using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Dispatch groups are keyed by (loadId, ledgerId); every group call below needs both ids and the
/// branch.
/// </summary>
public interface ICtmDispatchService
{
    /// <summary>Load and branch-group a date window of dispatch movements. This
    /// is the server-side equivalent of the legacy client-side grid loop.</summary>
    Task<List<CtmDispatchGroupDto>> GetDispatchGroupsAsync(long branchId, CtmDispatchSearchDto search);

    /// <summary>One group by its (loadId, ledgerId) natural key, re-derived from
    /// DB state (not a cached client payload). Null when no dispatch rows exist.</summary>
    Task<CtmDispatchGroupDto?> GetGroupAsync(long branchId, long loadId, long ledgerId);

    /// <summary>Monitoring panel: dispatched/received/empty-return quantities
    /// aggregated per vehicle over the already-loaded dispatch movements. No
    /// extra DB round-trip; every figure derives from the same quantity-line
    /// tuples the variance tab reads.</summary>
    Task<List<CtmVehicleSummaryDto>> GetVehicleSummariesAsync(long branchId);

    /// <summary>Reverse and repost a group's accounting entry (channel order
    /// mirrors Post's: direct synchronous call, then outbox enqueue). Only
    /// operator-status Posted groups are eligible; the pre-existing posted flag
    /// alone is not sufficient.</summary>
    Task<CtmDispatchDcResultDto> RepostDcAsync(long branchId, long loadId, long ledgerId, DateTime rateDate, string reason, string user);

    /// <summary>Create a properly posted CTMS delivery challan from an existing
    /// dispatch group's quantity lines - the replacement for the legacy DC flow,
    /// which only inserted a header with no rate/amount and no Accounts posting.
    /// Rejects a group that already has a posted DC (a repost of the group's own
    /// rental type needs to reverse the old voucher first, so the doc number
    /// must be released too - that is what the accounting engine does
    /// elsewhere); any other flow may create a fresh DC instead.</summary>
    Task<CtmDispatchDcResultDto> CreateDcAsync(long branchId, long loadId, long ledgerId, string user);
}
