namespace IxneRex.Core.DTOs.HR;

/// <summary>
/// Department row for lists and for the save form.
/// </summary>
public class HrDepartmentDto
{
    public long Id { get; set; }
    public string? Code { get; set; }
    public string Name { get; set; } = string.Empty;
    public long? ParentDepartmentId { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
