using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.CTMS;

namespace IxneRex.Core.Entities.CTMS;

/// <summary>
/// Header of a cylinder stock movement (stock in, sales DC, empty receipt, ...) with one party.
/// </summary>
public class CtmTransaction : BaseEntity
{
    public long CtmTransactionId { get; set; }
    public long BranchId { get; set; }
    public string RefNo { get; set; } = string.Empty;
    public DateTime RefDate { get; set; }
    public int RefYear { get; set; }
    public string? FYear { get; set; }
    /// <summary>
    /// Number from the printed book, unique per branch and move type while set.
    /// </summary>
    public string? BookRefNo { get; set; }
    public CtmMoveType MoveType { get; set; }
    public CtmTransactionStatus Status { get; set; }
    public long LedgerId { get; set; }
    public AccLedger? Ledger { get; set; }
    public long? DeliveryCompanyId { get; set; }
    public AccLedger? DeliveryCompany { get; set; }
    /// <summary>
    /// Destination branch of an outward to another branch.
    /// </summary>
    public long? ToBranchId { get; set; }
    public AdmBranch? ToBranch { get; set; }
    public long? InvSalesOrderId { get; set; }
    public InvSalesOrder? InvSalesOrder { get; set; }
    public string? TruckNo { get; set; }
    public string? OrderNo { get; set; }
    public decimal? EmptyTotal { get; set; }
    public decimal? GrandTotal { get; set; }
    public string? Remarks { get; set; }
    public ICollection<CtmTransactionDetail> Details { get; set; } = new List<CtmTransactionDetail>();
}
