using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Service;

/// <summary>
/// Technician / service engineer master. Distinct from HrEmployee by design:
/// some shops employ outsourced technicians who should not appear in HR/Payroll.
/// Mobile + Specialization are useful for job-card filtering.
/// </summary>
public class SrvTechnician : MasterEntity
{
    /// <summary>
    /// Kept apart from HR so technicians stay out of payroll; jobs and labour lines point here, not
    /// at employees.
    /// </summary>
    public long SrvTechnicianId { get; set; }
    public long BranchId { get; set; }

    /// <summary>System-generated technician code, e.g. "TECH-001".</summary>
    public string TechnicianCode { get; set; } = string.Empty;
    public string TechnicianName { get; set; } = string.Empty;
    public string? MobileNo { get; set; }
    public string? Specialization { get; set; }
    public string? Remarks { get; set; }
}
