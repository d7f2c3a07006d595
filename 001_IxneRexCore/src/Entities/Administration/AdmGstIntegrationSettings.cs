using System.ComponentModel.DataAnnotations;
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Administration;

/// <summary>
/// GST integration settings; no code reads them yet, so only the key is mapped.
/// </summary>
public class AdmGstIntegrationSettings : BaseEntity
{
    [Key]
    public long GstIntegrationSettingsId { get; set; }
}
