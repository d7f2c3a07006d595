/*
 * Entry shape of a complaint master row, without BranchId. IsActive starts true when the caller
 * does not send it.
 */
namespace IxneRex.Core.DTOs.Service;

public class SrvComplaintEntryDto
{
    public long SrvComplaintId { get; set; }
    public string ComplaintCode { get; set; } = "";
    public string ComplaintName { get; set; } = "";
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
