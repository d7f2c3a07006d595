using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.HR;

/// <summary>
/// Department of a branch; departments may nest under a parent department.
/// </summary>
public class HrDepartment : MasterEntity
{
    public long HrDepartmentId { get; set; }
    public long BranchId { get; set; }

    public string DepartmentCode { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;

    public long? ParentDepartmentId { get; set; }
    public string? Remarks { get; set; }
}
