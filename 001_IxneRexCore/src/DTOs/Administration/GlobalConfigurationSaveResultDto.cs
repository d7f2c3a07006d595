namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// Outcome of saving the global configuration, with the id of the saved row.
/// </summary>
public class GlobalConfigurationSaveResultDto
{
    public bool Success { get; set; }
    public string Message { get; set; } = string.Empty;
    public long Id { get; set; }
}
