/*
 * Read model for one approval estimate on a service job, linked by SrvServiceJobId, with the
 * amounts, the approval status and who approved it and when.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceApprovalDto
{
    public long SrvServiceApprovalId { get; set; }
    public long SrvServiceJobId { get; set; }
    public decimal EstimatedLabour { get; set; }
    public decimal EstimatedParts { get; set; }
    public decimal OtherCharges { get; set; }
    public decimal GstAmount { get; set; }
    /// <summary>
    /// Stored as given; nothing here adds it up from the other amounts.
    /// </summary>
    public decimal TotalEstimate { get; set; }
    public SrvApprovalStatus ApprovalStatus { get; set; } = SrvApprovalStatus.Pending;
    public DateTime? ApprovalDate { get; set; }
    public string? ApprovedBy { get; set; }
    public string? Remarks { get; set; }
}
