using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Switches a module on or off for a business type in a branch; a module with no row is allowed.
/// </summary>
public class AccBusinessTypeConfiguration : BaseEntity
{
    public long AccBusinessTypeConfigurationId { get; set; }
    public long BranchId { get; set; }

    public BusinessType BusinessType { get; set; }
    public string ModuleCode { get; set; } = string.Empty;
    public bool IsEnabled { get; set; }
}
