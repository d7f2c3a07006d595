using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory;

/// <summary>
/// A request from one branch for stock held by another; its lines are in Details.
/// </summary>
public class InvStockTransferIndent : BaseEntity
{
    public long InvStockTransferIndentId { get; set; }

    public string IndentNo { get; set; } = string.Empty;
    public DateOnly IndentDate { get; set; }

    public long RequestingBranchId { get; set; }
    public long SupplyingBranchId { get; set; }

    public StockTransferIndentStatus Status { get; set; } = StockTransferIndentStatus.Draft;
    public string? RejectionReason { get; set; }
    public string? CustomerReference { get; set; }
    public string? Remarks { get; set; }

    public ICollection<InvStockTransferIndentDetail> Details { get; set; } = new List<InvStockTransferIndentDetail>();
}
