namespace IxneRex.Core.DTOs.Accounts;

/// <summary>
/// One row of the account group list, flattened from the tree; Level is the depth below the root.
/// </summary>
public class AccGroupDto
{
    public long Id { get; set; }
    public string GroupCode { get; set; } = string.Empty;
    public string GroupName { get; set; } = string.Empty;
    public long? ParentGroupId { get; set; }
    public string ParentGroupName { get; set; } = string.Empty;
    public bool IsActive { get; set; }
    public int Level { get; set; }
}
