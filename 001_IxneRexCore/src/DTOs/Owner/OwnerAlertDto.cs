namespace IxneRex.Core.DTOs.Owner;

/// <summary>
/// One dashboard alert with its severity and the page it links to.
/// </summary>
public class OwnerAlertDto
{
    public string Type { get; set; } = string.Empty;
    public string Severity { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string Detail { get; set; } = string.Empty;
    public string LinkUrl { get; set; } = string.Empty;
}
