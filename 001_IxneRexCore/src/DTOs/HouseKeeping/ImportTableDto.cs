namespace IxneRex.Core.DTOs.HouseKeeping;

/// <summary>
/// One importable master table with the number of rows it holds for the branch.
/// </summary>
public class ImportTableDto
{
    public string TableKey { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public long RecordCount { get; set; }
}
