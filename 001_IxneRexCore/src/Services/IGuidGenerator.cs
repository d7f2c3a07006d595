/*
 * Supplies new GUIDs through an injectable interface rather than Guid.NewGuid directly.
 */
namespace IxneRex.Core.Services
{
    public interface IGuidGenerator
    {
        Guid NewGuid();
    }
}
