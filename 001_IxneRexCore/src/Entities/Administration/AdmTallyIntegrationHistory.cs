using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// One Tally import or export run of a master type, with its outcome.
/// </summary>
public class AdmTallyIntegrationHistory : BaseEntity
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
