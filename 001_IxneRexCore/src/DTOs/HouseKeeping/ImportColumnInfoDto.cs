namespace IxneRex.Core.DTOs.HouseKeeping;

/// <summary>
/// One template column as shown with a preview: header, whether required, data type and hint.
/// </summary>
public class ImportColumnInfoDto
{
    public string Header { get; set; } = string.Empty;
    public bool Required { get; set; }
    public string DataType { get; set; } = string.Empty;
    public string? HelpText { get; set; }
}
