/*
 * Declares obtaining the next long number in a sequence identified by a key.
 */
namespace IxneRex.Core.Services
{
    public interface ISequenceGenerator
    {
        long Next(string key);
    }
}
