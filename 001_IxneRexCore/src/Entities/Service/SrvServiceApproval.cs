/*
 * Records a cost estimate for one service job and whether it was approved, by whom and when.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceApproval : BaseEntity
{
    public long SrvServiceApprovalId { get; set; }
    public long SrvServiceJobId { get; set; }
    public SrvServiceJob Job { get; set; } = null!;
    public decimal EstimatedLabour { get; set; }
    public decimal EstimatedParts { get; set; }
    public decimal OtherCharges { get; set; }
    public decimal GstAmount { get; set; }
    /// <summary>
    /// TotalEstimate is stored, not computed here, so whoever writes the parts must keep it in step
    /// with labour, parts, other charges and GstAmount.
    /// </summary>
    public decimal TotalEstimate { get; set; }
    public SrvApprovalStatus ApprovalStatus { get; set; } = SrvApprovalStatus.Pending;
    public DateTime? ApprovalDate { get; set; }
    public string? ApprovedBy { get; set; }
    public string? Remarks { get; set; }
}
