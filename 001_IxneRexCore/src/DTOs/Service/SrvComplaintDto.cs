/*
 * Read shape of a complaint master row, with its branch. IsActive is false unless set.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvComplaintDto
{
    public long SrvComplaintId { get; set; }
    public long BranchId { get; set; }
    public string ComplaintCode { get; set; } = "";
    public string ComplaintName { get; set; } = "";
    public bool IsActive { get; set; }
    public string? Remarks { get; set; }
}
