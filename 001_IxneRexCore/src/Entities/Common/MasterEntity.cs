namespace IxneRex.Core.Entities.Common;

/// <summary>
/// Base of the master tables that can be switched off without being deleted.
/// </summary>
public abstract class MasterEntity : BaseEntity
{
    public bool IsActive { get; set; } = true;
}
