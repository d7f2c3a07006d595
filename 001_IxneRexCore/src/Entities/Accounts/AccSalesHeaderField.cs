using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// A header field of the sales entry form of a branch, keyed by FieldKey and placed by
/// DisplayOrder.
/// </summary>
public class AccSalesHeaderField : BaseEntity
{
    public long AccSalesHeaderFieldId { get; set; }
    public long BranchId { get; set; }

    public string FieldKey { get; set; } = string.Empty;
    public int DisplayOrder { get; set; }
}
