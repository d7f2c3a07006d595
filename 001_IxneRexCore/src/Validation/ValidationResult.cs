namespace IxneRex.Core.Validation
{
    /// <summary>
    /// What IValidator.Validate returns; nothing in these parts reads it yet.
    /// </summary>
    public class ValidationResult
    {
    }
}
