namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Base of the domain entities; TId is the type of their id.
/// </summary>
public abstract class Entity<TId>
{
}
