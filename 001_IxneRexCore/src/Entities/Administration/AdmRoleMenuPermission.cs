/*
 * Holds one role's permission flags on one menu, with RoleId kept as a plain id and MenuId backed
 * by the Menu navigation.
 */
using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// What a role may do on one menu.
/// </summary>
public class AdmRoleMenuPermission : BaseEntity
{
    /// <summary>
    /// [Key] is needed because the name matches neither Id nor AdmRoleMenuPermissionId, EF Core's
    /// key conventions.
    /// </summary>
    [Key]
    public long RoleMenuPermissionId { get; set; }
    public long RoleId { get; set; }
    public long MenuId { get; set; }
    public AdmMenu Menu { get; set; } = null!;

    /// <summary>
    /// Each flag starts false, so a new row grants nothing until a flag is set.
    /// </summary>
    public bool CanView { get; set; }
    public bool CanAdd { get; set; }
    public bool CanEdit { get; set; }
    public bool CanDelete { get; set; }
    public bool CanPrint { get; set; }
    public bool CanExport { get; set; }
    public bool CanApprove { get; set; }
}
