namespace IxneRex.Core.DTOs.HouseKeeping;

/// <summary>
/// Progress of a background import run: Running, Completed, CompletedWithErrors or Failed.
/// </summary>
public class ImportProgressDto
{
    public long RunId { get; set; }
    public string TableKey { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public int Total { get; set; }
    public int Current { get; set; }
    public int Imported { get; set; }
    public int Skipped { get; set; }
    public int Failed { get; set; }
    public string? ErrorMessage { get; set; }
}
