namespace IxneRex.Core.DTOs.Sales;

/// <summary>Result of pre-export DTO validation.</summary>
public sealed class Gstr1B2bValidationResult
{
    /// <summary>Validation error list.</summary>
    public List<Gstr1B2bValidationError> Errors { get; set; } = new();

    /// <summary>True if validation passed without errors.</summary>
    public bool IsValid => Errors.Count == 0;
}
