/*
 * Read shape of a technician master row with branch, mobile number and specialization. IsActive is
 * false unless set.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvTechnicianDto
{
    public long SrvTechnicianId { get; set; }
    public long BranchId { get; set; }
    public string TechnicianCode { get; set; } = "";
    public string TechnicianName { get; set; } = "";
    public string? MobileNo { get; set; }
    public string? Specialization { get; set; }
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}
