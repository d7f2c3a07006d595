/*
 * Exception whose message defaults to "Unauthorized" when none is given.
 */
namespace IxneRex.Core.Exceptions;

public class UnauthorizedException : Exception
{
    public UnauthorizedException(string message = "Unauthorized") : base(message)
    {
    }
}
