using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A branch that a role may work in.
/// </summary>
public class AdmRoleBranchAccess : MasterEntity
{
    [Key]
    public long RoleBranchAccessId { get; set; }
    public long RoleId { get; set; }
    public long BranchId { get; set; }
    public bool CanSwitchBranch { get; set; }
    public bool CanViewConsolidated { get; set; }
}
