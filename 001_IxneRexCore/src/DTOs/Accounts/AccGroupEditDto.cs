namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// Create and edit form of an account group; the code is generated on create.
/// </summary>
public class AccGroupEditDto
{
    public long AccGroupId { get; set; }
    public string GroupCode { get; set; } = string.Empty;
    public string GroupName { get; set; } = string.Empty;
    public long? ParentGroupId { get; set; }
    public string? Remarks { get; set; }
    public bool IsActive { get; set; }
}
