namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Common base for table-linked entities.
/// </summary>
public abstract class Entity : Entity<long>
{
}
