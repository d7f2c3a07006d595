/*
 * Entry shape of a technician master row, without BranchId. IsActive starts true, so a new
 * technician is active by default.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvTechnicianEntryDto
{
    public long SrvTechnicianId { get; set; }   // 0 = new
    public string TechnicianCode { get; set; } = "";
    public string TechnicianName { get; set; } = "";
    public string? MobileNo { get; set; }
    public string? Specialization { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
