namespace IxneRex.Core.DTOs.Inventory;

/// <summary>
/// One event in a traced unit's history; Direction is "In" or "Out".
/// </summary>
public class TraceEventDto
{
    public DateTime Date { get; set; }
    public string Type { get; set; } = string.Empty;
    public string Number { get; set; } = string.Empty;
    public string Party { get; set; } = string.Empty;
    public string Direction { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
}
