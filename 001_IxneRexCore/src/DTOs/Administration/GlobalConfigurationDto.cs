namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// A company's global configuration switches.
/// </summary>
public class GlobalConfigurationDto
{
    public long GlobalConfigurationId { get; set; }
    public long CompanyId { get; set; }
    public bool EnableTallyIntegration { get; set; }
    public string? Remarks { get; set; }
}
