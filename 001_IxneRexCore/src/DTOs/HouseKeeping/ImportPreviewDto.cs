namespace IxneRex.Core.DTOs.HouseKeeping;

/// <summary>
/// An uploaded sheet read and checked against its table's template; the import starts from it.
/// </summary>
public class ImportPreviewDto
{
    public string TableKey { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public List<string> Headers { get; set; } = new();
    public List<string> ColumnErrors { get; set; } = new();
    public List<ImportColumnInfoDto> ColumnInfo { get; set; } = new();
    public List<ImportPreviewRowDto> Rows { get; set; } = new();
    public int TotalRecords { get; set; }
    public int ValidRecords { get; set; }
    public int ErrorRecords { get; set; }
    public int DuplicateRecords { get; set; }
}
