using System.ComponentModel.DataAnnotations.Schema;

namespace IxneRex.Core.Entities.Common;

/// <summary>
/// Audit and soft-delete columns shared by every table-linked entity. Entities name their own keys.
/// </summary>
public abstract class BaseEntity
{
    /// <summary>
    /// Branch of a branch-scoped entity; each such entity declares its own mapped BranchId, which
    /// hides this one. Not a column of its own.
    /// </summary>
    [NotMapped]
    public long BranchId { get; set; }

    public bool IsDeleted { get; set; }
    public DateTime? DeletedOn { get; set; }
    public string? DeletedBy { get; set; }

    public string? UserCreated { get; set; }
    public DateTime UserCreatedOn { get; set; }
    public string? UserModified { get; set; }
    public DateTime? UserModifiedOn { get; set; }
}
