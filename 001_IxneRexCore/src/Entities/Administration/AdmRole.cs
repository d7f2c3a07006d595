using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A role; users hold one, and menu permissions and branch access are granted to it.
/// </summary>
public class AdmRole : BaseEntity
{
    [Key]
    public long RoleId { get; set; }
    public string RoleCode { get; set; } = string.Empty;
    public string RoleName { get; set; } = string.Empty;
    public bool IsSystemRole { get; set; }
}
