/*
 * Groups the figures for a service dashboard. SrvDashboardDto holds scalar counts and month
 * revenue, plus lists of job rows, AMC expiry rows and technician load rows. An inward register
 * row type is also declared here. Every list property starts as an empty list, so a dashboard
 * built without data holds empty lists rather than null.
 */
using IxneRex.Core.Enums.Service;

namespace IxneRex.Core.DTOs.Service;

public class SrvDashboardDto
{
    public int InwardToday { get; set; }
    public int OpenInwards { get; set; }
    public int ReadyForDelivery { get; set; }
    public int ActiveJobs { get; set; }
    public int PendingApprovals { get; set; }
    public int ExpiringAmcContracts { get; set; }
    public decimal MonthRevenue { get; set; }

    /// <summary>
    /// The further counts and technician load that the report service fills.
    /// </summary>
    public int ClosedJobCount { get; set; }
    public int WaitingPartCount { get; set; }
    public int DelayedJobCount { get; set; }
    public List<SrvTechnicianLoadRowDto> TechnicianLoad { get; set; } = new();

    public List<SrvJobStatusRowDto> PendingJobs { get; set; } = new();
    public List<SrvAmcExpiryRowDto> UpcomingAmc { get; set; } = new();
}

/// <summary>
/// One pending job line. It carries the job id, the id of the inward it belongs to, and both
/// document numbers, ServiceNumber and JobCardNumber.
/// </summary>
public class SrvJobStatusRowDto
{
    public long SrvServiceJobId { get; set; }
    public long SrvServiceInwardId { get; set; }
    public string ServiceNumber { get; set; } = "";
    public string JobCardNumber { get; set; } = "";
    public string? CustomerName { get; set; }
    public string? ItemName { get; set; }
    public string? SerialNumber { get; set; }
    public string? TechnicianName { get; set; }
    public SrvJobStatus Status { get; set; }
    public SrvPriority Priority { get; set; }
    public DateTime ServiceDate { get; set; }
    public DateTime? ExpectedDeliveryDate { get; set; }
}

/// <summary>
/// One inward register line. JobCount holds the number of jobs reported against that inward.
/// </summary>
public class SrvInwardRegisterRowDto
{
    public long SrvServiceInwardId { get; set; }
    public string ServiceNumber { get; set; } = "";
    public DateTime ServiceDate { get; set; }
    public string? CustomerName { get; set; }
    public string? ItemName { get; set; }
    public string? SerialNumber { get; set; }
    public SrvCoverageType CoverageType { get; set; }
    public SrvInwardStatus Status { get; set; }
    public DateTime? ExpectedDeliveryDate { get; set; }
    public int JobCount { get; set; }
}

/// <summary>
/// One AMC contract line for the expiry list. It is keyed by SrvAMCContractId, with EndDate as its
/// date and the contract status kept alongside.
/// </summary>
public class SrvAmcExpiryRowDto
{
    public long SrvAMCContractId { get; set; }
    public string AMCNumber { get; set; } = "";
    public string? CustomerName { get; set; }
    public string? AssetSerial { get; set; }
    public string? Plan { get; set; }
    public DateTime EndDate { get; set; }
    public SrvContractStatus Status { get; set; }
}
