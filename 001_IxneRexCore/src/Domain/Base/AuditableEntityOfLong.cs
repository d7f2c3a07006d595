namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Auditable entity keyed by a long id.
/// </summary>
public abstract class AuditableEntity : AuditableEntity<long>
{
}
