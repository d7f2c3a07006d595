/*
 * Exception type carrying only the caller's message, caught by its type.
 */
namespace IxneRex.Core.Exceptions;

public class NotFoundException : Exception
{
    public NotFoundException(string message) : base(message)
    {
    }
}
