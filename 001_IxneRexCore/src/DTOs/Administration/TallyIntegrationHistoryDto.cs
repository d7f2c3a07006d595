namespace IxneRex.Core.DTOs.Administration;

/// <summary>
/// One row of the Tally integration message log. On add, the id and ExecutedOn are set by the
/// service.
/// </summary>
public class TallyIntegrationHistoryDto
{
    public long TallyIntegrationHistoryId { get; set; }
    public long CompanyId { get; set; }
    public long BranchId { get; set; }
    public string MasterType { get; set; } = string.Empty;
    public string Direction { get; set; } = string.Empty;
    public int RecordCount { get; set; }
    public bool Success { get; set; }
    public string? Message { get; set; }
    public DateTime ExecutedOn { get; set; }
}
