namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Entity trail fields aadha irukrey audit system adhey use pannum.
/// </summary>
public abstract class AuditableEntity<TId> : Entity<TId>
{
    /// <summary>
    /// Null when the creator is not known; nothing here requires it to be set.
    /// </summary>
    public string? CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public string? ModifiedBy { get; set; }

    /// <summary>
    /// Null until the first modification; CreatedOn has no such null state.
    /// </summary>
    public DateTime? ModifiedOn { get; set; }
}
