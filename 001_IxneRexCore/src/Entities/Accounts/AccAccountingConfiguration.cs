using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Accounting settings row; no caller reads a setting from it yet, so only its key is mapped.
/// </summary>
public class AccAccountingConfiguration : BaseEntity
{
    public long AccAccountingConfigurationId { get; set; }
}
