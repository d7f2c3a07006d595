using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// A cylinder number a driver collected from a party that was not in the party's holding; it waits
/// for office verification.
/// </summary>
public class CtmEmptyReceiveException : BaseEntity
{
    public long CtmEmptyReceiveExceptionId { get; set; }
    public long BranchId { get; set; }
    public long LedgerId { get; set; }
    public AccLedger Ledger { get; set; } = null!;
    /// <summary>
    /// The number as scanned or typed by the driver.
    /// </summary>
    public string CylinderNo { get; set; } = string.Empty;
    public long? MatchedCylinderId { get; set; }
    public long DriverUserId { get; set; }
    public string? DriverName { get; set; }
    public long? VehicleId { get; set; }
    public string? LoadRefNo { get; set; }
    public DateTime CollectedOn { get; set; }
    /// <summary>
    /// Empty receipt posted in the same submit, if any cylinder matched.
    /// </summary>
    public string? EcrinRefNo { get; set; }
    public CtmEmptyReceiveExceptionStatus Status { get; set; }
    public string? VerifiedBy { get; set; }
    public DateTime? VerifiedOn { get; set; }
    public string? VerificationRemarks { get; set; }
    public string? Remarks { get; set; }
}
