using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// Company-wide switches, one row per company.
/// </summary>
public class AdmGlobalConfiguration : BaseEntity
{
    public long GlobalConfigurationId { get; set; }
    public long CompanyId { get; set; }
    public bool EnableTallyIntegration { get; set; }
    public string? Remarks { get; set; }
}
