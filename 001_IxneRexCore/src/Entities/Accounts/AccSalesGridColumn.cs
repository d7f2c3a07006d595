using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// A column of the sales entry grid of a branch, keyed by ColumnKey and placed by DisplayOrder.
/// </summary>
public class AccSalesGridColumn : BaseEntity
{
    public long AccSalesGridColumnId { get; set; }
    public long BranchId { get; set; }

    public string ColumnKey { get; set; } = string.Empty;
    public int DisplayOrder { get; set; }
}
