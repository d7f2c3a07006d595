namespace IxneRex.Core.DTOs.Payroll;

/// <summary>
/// Result of a payroll save or step; Id is null when the call failed or has no record to return.
/// </summary>
public class PaySaveResultDto
{
    public bool Success { get; set; }
    public long? Id { get; set; }
    public string Message { get; set; } = "";
}
