/*
 * Supplies the current UTC time through an injectable interface rather than DateTime directly.
 */
namespace IxneRex.Core.Services
{
    public interface IClock
    {
        DateTime UtcNow { get; }
    }
}
