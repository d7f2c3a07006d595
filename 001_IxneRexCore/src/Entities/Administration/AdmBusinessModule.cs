using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Administration;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A business module that can be licensed and switched on; its menus sit under the MOD_ entry
/// named after its code.
/// </summary>
public class AdmBusinessModule : BaseEntity
{
    [Key]
    public long BusinessModuleId { get; set; }
    public string ModuleCode { get; set; } = string.Empty;
    public string ModuleName { get; set; } = string.Empty;
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public int DisplayOrder { get; set; }
    public BusinessModuleStatus ModuleStatus { get; set; }
    public bool IsLicensed { get; set; }
    public DateTime? LicenseExpiryDate { get; set; }
    public bool IsEnabled { get; set; }
}
