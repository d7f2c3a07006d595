/*
 * Exception whose message defaults to "Forbidden" when none is given.
 */
namespace IxneRex.Core.Exceptions;

public class ForbiddenException : Exception
{
    public ForbiddenException(string message = "Forbidden") : base(message)
    {
    }
}
