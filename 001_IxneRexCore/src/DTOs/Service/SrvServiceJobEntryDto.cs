/*
 * Editable job card with the same contact and work note fields as the read model, but without
 * branch, technician name or times. It nests the entry versions of parts, labour and approvals.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceJobEntryDto
{
    #region Properties
    public long SrvServiceJobId { get; set; }
    public long SrvServiceInwardId { get; set; }
    /// <summary>
    /// Nullable here, while SrvServiceJobDto holds a non-null JobCardNumber that starts empty.
    /// </summary>
    public string? JobCardNumber { get; set; }
    public long? TechnicianId { get; set; }
    public long? SrvServiceCustomerId { get; set; }
    public string? CustomerName { get; set; }
    public string? ContactPerson { get; set; }
    public string? ContactNo { get; set; }
    public string? EmailId { get; set; }
    public string? City { get; set; }
    public string? PinCode { get; set; }
    public SrvJobStatus Status { get; set; } = SrvJobStatus.Received;
    public string? Diagnosis { get; set; }
    public string? FaultFound { get; set; }
    public string? WorkRequired { get; set; }
    public string? WorkPerformed { get; set; }
    public string? TechnicianRemarks { get; set; }
    public string? TestingResult { get; set; }
    #endregion

    #region Child Collections
    /// <summary>
    /// Each child list starts empty, so all three can be filled without null checks.
    /// </summary>
    public List<SrvServiceJobPartEntryDto> Parts { get; set; } = new();
    public List<SrvServiceJobLabourEntryDto> Labour { get; set; } = new();
    public List<SrvServiceApprovalEntryDto> Approvals { get; set; } = new();
    #endregion
}
