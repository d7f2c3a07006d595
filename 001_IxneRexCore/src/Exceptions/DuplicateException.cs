/*
 * Separate exception type whose only content is the message given.
 */
namespace IxneRex.Core.Exceptions;

public class DuplicateException : Exception
{
    public DuplicateException(string message) : base(message)
    {
    }
}
