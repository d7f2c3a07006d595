using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.HR;

/// <summary>
/// Designation of a branch, listed by DisplayOrder.
/// </summary>
public class HrDesignation : MasterEntity
{
    public long HrDesignationId { get; set; }
    public long BranchId { get; set; }

    public string DesignationCode { get; set; } = string.Empty;
    public string DesignationName { get; set; } = string.Empty;
    public int DisplayOrder { get; set; }
    public string? Remarks { get; set; }
}
