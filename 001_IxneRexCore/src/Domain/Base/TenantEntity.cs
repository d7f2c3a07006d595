namespace IxneRex.Core.Domain.Base;

/// <summary>
/// Company engira container-la every ERP record oda base.
/// </summary>
public abstract class TenantEntity : SoftDeleteEntity
{
    /// <summary>
    /// Every record carries both ids; nothing here checks that the branch belongs to the company.
    /// </summary>
    public long CompanyId { get; set; }

    public long BranchId { get; set; }
}
