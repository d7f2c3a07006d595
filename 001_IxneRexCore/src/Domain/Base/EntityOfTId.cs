namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Base of the domain entities, keyed by an id of type TId.
/// </summary>
public abstract class Entity<TId>
{
    public TId Id { get; set; } = default!;
}
