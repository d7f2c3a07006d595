/*
 * Declares validating an instance into a ValidationResult; because T is contravariant, a validator
 * for a base type also serves derived types.
 */
namespace IxneRex.Core.Validation
{
    public interface IValidator<in T>
    {
        ValidationResult Validate(T instance);
    }
}
