namespace IxneRex.Core.DTOs.HR;

/// <summary>
/// Designation row for lists and for the save form.
/// </summary>
public class HrDesignationDto
{
    public long Id { get; set; }
    public string? Code { get; set; }
    public string Name { get; set; } = string.Empty;
    public int DisplayOrder { get; set; }
    public bool IsActive { get; set; } = true;
    public string? Remarks { get; set; }
}
