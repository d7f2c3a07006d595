namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Base masters enna delete panaalum ERP data intact irukkanum mari.
/// </summary>
public abstract class SoftDeleteEntity : AuditableEntity
{
    /// <summary>
    /// Rows are flagged rather than removed, so records that reference a master keep resolving.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Null while IsDeleted is false.
    /// </summary>
    public DateTime? DeletedOn { get; set; }

    public string? DeletedBy { get; set; }
}
