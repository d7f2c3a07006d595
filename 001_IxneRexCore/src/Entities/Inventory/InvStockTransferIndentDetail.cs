using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory;

/// <summary>
/// A line of a stock transfer indent, tracking the requested, approved, transferred, received and
/// cancelled quantities of one item.
/// </summary>
public class InvStockTransferIndentDetail : BaseEntity
{
    public long InvStockTransferIndentDetailId { get; set; }

    public long InvStockTransferIndentId { get; set; }
    public InvStockTransferIndent Indent { get; set; } = null!;

    public long InvItemId { get; set; }
    public InvItem Item { get; set; } = null!;

    public long InvUnitId { get; set; }
    public InvUnit Unit { get; set; } = null!;

    /// <summary>
    /// Set when a particular serial is asked for.
    /// </summary>
    public long? InvItemSerialId { get; set; }
    public InvItemSerial? ItemSerial { get; set; }
    public string? RequestedSerialNo { get; set; }

    public decimal RequestedQuantity { get; set; }
    public decimal ApprovedQuantity { get; set; }
    public decimal TransferredQuantity { get; set; }
    public decimal ReceivedQuantity { get; set; }
    public decimal CancelledQuantity { get; set; }

    public string? Remarks { get; set; }
}
