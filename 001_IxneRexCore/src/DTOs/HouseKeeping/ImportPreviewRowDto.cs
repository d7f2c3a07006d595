namespace IxneRex.Core.DTOs.HouseKeeping;

/// <summary>
/// One data row of an uploaded sheet: its cells, its values by column header, and its status
/// (Valid, Error or Duplicate) with the error text.
/// </summary>
public class ImportPreviewRowDto
{
    public int RowNumber { get; set; }
    public List<string> Values { get; set; } = new();
    public Dictionary<string, string> Fields { get; set; } = new();
    public string Status { get; set; } = string.Empty;
    public string? Error { get; set; }
}
