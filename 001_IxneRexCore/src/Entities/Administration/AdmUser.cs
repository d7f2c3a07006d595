using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// A login, tied to one branch and one role. The password is kept only as a hash.
/// </summary>
public class AdmUser : MasterEntity
{
    [Key]
    public long UserId { get; set; }
    public long BranchId { get; set; }
    public AdmBranch Branch { get; set; } = null!;
    public long RoleId { get; set; }
    public AdmRole Role { get; set; } = null!;

    public string UserCode { get; set; } = string.Empty;
    public string LoginName { get; set; } = string.Empty;
    public string FullName { get; set; } = string.Empty;
    public string? Email { get; set; }
    public string? MobileNo { get; set; }
    public string? PasswordHash { get; set; }
    public bool IsSystemUser { get; set; }
    public DateTime? LastLoginOn { get; set; }
}
