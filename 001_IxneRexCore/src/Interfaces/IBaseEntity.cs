/*
 * Exposes a read-only long Id for an entity.
 */
namespace IxneRex.Core.Interfaces
{
    public interface IBaseEntity
    {
        long Id { get; }
    }
}
