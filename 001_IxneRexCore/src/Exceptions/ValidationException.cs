/*
 * Exception holding a copied list of error messages under the message "Validation failed"; the
 * single-message constructor makes its message the only error.
 */
namespace IxneRex.Core.Exceptions;

public class ValidationException : Exception
{
    public IReadOnlyList<string> Errors { get; }

    public ValidationException(IEnumerable<string> errors)
        : base("Validation failed")
    {
        Errors = errors.ToList();
    }

    public ValidationException(string message) : base(message)
    {
        Errors = new[] { message };
    }
}
