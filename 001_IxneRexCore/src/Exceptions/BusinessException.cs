/*
 * Exception type that carries only the message passed to it.
 */
namespace IxneRex.Core.Exceptions;

public class BusinessException : Exception
{
    public BusinessException(string message) : base(message)
    {
    }
}
