/*
 * Master record of a complaint type for a branch, with a code and name; service inwards refer to
 * it through ComplaintId.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Service;

public class SrvComplaint : MasterEntity
{
    public long SrvComplaintId { get; set; }
    public long BranchId { get; set; }
    public string? Remarks { get; set; }
    public string ComplaintCode { get; set; } = string.Empty;
    public string ComplaintName { get; set; } = string.Empty;
}
