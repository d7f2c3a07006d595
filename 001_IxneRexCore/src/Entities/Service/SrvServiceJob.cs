/*
 * Job card for one service inward in a branch. It holds a status that starts at Received and an
 * optional technician. It also keeps its own copy of the customer's contact details and the
 * technician's diagnosis and work report. Parts, labour and approval rows hang off it as child
 * collections.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.Entities.Service;

public class SrvServiceJob : BaseEntity
{
    public long SrvServiceJobId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public SrvServiceInward Inward { get; set; } = null!;
    public long BranchId { get; set; }
    public string JobCardNumber { get; set; } = string.Empty;
    public SrvJobStatus Status { get; set; } = SrvJobStatus.Received;

    // Optional assignment - technician may not yet be assigned when job card is created
    public long? TechnicianId { get; set; }
    public SrvTechnician? Technician { get; set; }

    // ── Denormalized Customer (from Inward) ──────────────────────────
    public long? SrvServiceCustomerId { get; set; }
    public SrvServiceCustomer? ServiceCustomer { get; set; }
    /// <summary>
    /// The null! initializer only silences the compiler warning; the property is null until a name
    /// is assigned.
    /// </summary>
    public string CustomerName { get; set; } = null!;
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }

    // ── Technician's Diagnosis & Report ──────────────────────────────
    public string? Diagnosis { get; set; }
    public string? FaultFound { get; set; }
    public string? WorkRequired { get; set; }
    public string? WorkPerformed { get; set; }
    public string? TechnicianRemarks { get; set; }
    public string? TestingResult { get; set; }

    /// <summary>
    /// Both timestamps stay null until they are set.
    /// </summary>
    public DateTime? AssignedOn { get; set; }
    public DateTime? CompletedOn { get; set; }

    // Navigation
    public ICollection<SrvServiceJobPart> Parts { get; set; } = new List<SrvServiceJobPart>();
    public ICollection<SrvServiceJobLabour> Labour { get; set; } = new List<SrvServiceJobLabour>();
    public ICollection<SrvServiceApproval> Approvals { get; set; } = new List<SrvServiceApproval>();
}
