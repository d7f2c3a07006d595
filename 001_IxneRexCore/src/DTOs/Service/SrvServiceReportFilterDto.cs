/*
 * Optional service report criteria: a date range, ledger, item, technician, job status and inward
 * status. Each is nullable and unset by default.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvServiceReportFilterDto
{
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public long? LedgerId { get; set; }
    public long? ItemId { get; set; }
    public long? TechnicianId { get; set; }
    public SrvJobStatus? JobStatus { get; set; }
    public SrvInwardStatus? InwardStatus { get; set; }
}
