/*
 * Read model for a service job card under an inward. It holds copies of the customer contact
 * details, the assigned technician, the diagnosis and work notes, and the assignment and
 * completion times. Parts, labour and approval rows come attached as lists that start empty.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceJobDto
{
    #region Properties
    public long SrvServiceJobId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public string? ServiceNumber { get; set; }
    public string JobCardNumber { get; set; } = "";
    public string? CustomerName { get; set; }
    public long? SrvServiceCustomerId { get; set; }
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
    public long BranchId { get; set; }
    public long? TechnicianId { get; set; }
    public string? TechnicianName { get; set; }
    /// <summary>
    /// A new instance starts at Received.
    /// </summary>
    public SrvJobStatus Status { get; set; } = SrvJobStatus.Received;
    public string? Diagnosis { get; set; }
    public string? FaultFound { get; set; }
    public string? WorkRequired { get; set; }
    public string? WorkPerformed { get; set; }
    public string? TechnicianRemarks { get; set; }
    public string? TestingResult { get; set; }
    /// <summary>
    /// Both times are nullable and exist only on this read model; SrvServiceJobEntryDto has
    /// neither.
    /// </summary>
    public DateTime? AssignedOn { get; set; }
    public DateTime? CompletedOn { get; set; }
    #endregion

    #region Child Collections
    public List<SrvServiceJobPartDto> Parts { get; set; } = new();
    public List<SrvServiceJobLabourDto> Labour { get; set; } = new();
    public List<SrvServiceApprovalDto> Approvals { get; set; } = new();
    #endregion
}
