/*
 * Editable form of an approval that has no job ID and no approval date. It is carried inside the
 * Approvals list of SrvServiceJobEntryDto.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceApprovalEntryDto
{
    public long SrvServiceApprovalId { get; set; }
    public decimal EstimatedLabour { get; set; }
    public decimal EstimatedParts { get; set; }
    public decimal OtherCharges { get; set; }
    public decimal GstAmount { get; set; }
    public decimal TotalEstimate { get; set; }
    public SrvApprovalStatus ApprovalStatus { get; set; } = SrvApprovalStatus.Pending;
    public string? Remarks { get; set; }
}
