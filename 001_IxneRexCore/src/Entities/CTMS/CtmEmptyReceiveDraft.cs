using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// A driver's saved, not yet submitted empty-receive scan for one party; the lines are kept as JSON.
/// </summary>
public class CtmEmptyReceiveDraft : BaseEntity
{
    public long CtmEmptyReceiveDraftId { get; set; }
    public long BranchId { get; set; }
    public long LedgerId { get; set; }
    public AccLedger Ledger { get; set; } = null!;
    public long DriverUserId { get; set; }
    public string? DriverName { get; set; }
    public DateTime DraftDate { get; set; }
    public string LinesJson { get; set; } = string.Empty;
    public int LineCount { get; set; }
    /// <summary>
    /// A new draft starts Open.
    /// </summary>
    public CtmEmptyReceiveDraftStatus Status { get; set; } = CtmEmptyReceiveDraftStatus.Open;
    public string? SubmittedRefNo { get; set; }
    public string? Remarks { get; set; }
}
