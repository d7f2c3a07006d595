using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.HouseKeeping;

/// <summary>
/// One master-data import run in a branch, with its row counts and final status.
/// </summary>
public class ImportLog : BaseEntity
{
    public long ImportLogId { get; set; }
    public long BranchId { get; set; }
    public string TableKey { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public int TotalRecords { get; set; }
    public int ImportedRecords { get; set; }
    public int SkippedRecords { get; set; }
    public int ErrorRecords { get; set; }
    public string Status { get; set; } = string.Empty;
    public string? ErrorMessage { get; set; }
    public DateTime StartedOn { get; set; }
    public DateTime? CompletedOn { get; set; }
}
