/*
 * Records one import run of a file into a table. It holds the row total beside the imported,
 * skipped and error counts, a status, the start and an optional end time, and the creating user.
 */
namespace IxneRex.Core.DTOs.HouseKeeping;

/// <summary>
/// One past import run of a branch with its counts.
/// </summary>
public class ImportLogDto
{
    public long ImportLogId { get; set; }
    public string TableName { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public int TotalRecords { get; set; }
    public int ImportedRecords { get; set; }
    public int SkippedRecords { get; set; }
    public int ErrorRecords { get; set; }
    public string Status { get; set; } = string.Empty;
    public DateTime StartedOn { get; set; }
    public DateTime? CompletedOn { get; set; }
    public string UserCreated { get; set; } = string.Empty;
}
