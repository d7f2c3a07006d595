using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// Where a branch reaches Tally: the host and port of its server and the company open there.
/// </summary>
public class AdmTallyIntegrationSettings : MasterEntity
{
    [Key]
    public long TallyIntegrationSettingsId { get; set; }
    public long BranchId { get; set; }
    public string Host { get; set; } = string.Empty;
    public int Port { get; set; }
    public string TallyCompanyName { get; set; } = string.Empty;
}
