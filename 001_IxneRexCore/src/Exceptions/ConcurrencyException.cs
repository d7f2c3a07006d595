/*
 * Distinct exception type holding just a message, so callers can catch it separately.
 */
namespace IxneRex.Core.Exceptions;

public class ConcurrencyException : Exception
{
    public ConcurrencyException(string message) : base(message)
    {
    }
}
