using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory;

// Parent header for a group of related stock movements (GRN, delivery note, transfer
// voucher, issue voucher, inventory adjustment). Real per-line ledger entries live in
// InvStockMovement; a document groups them under one business number + date.
public class InvDocument : BaseEntity
{
    public long InvDocumentId { get; set; }
    public long BranchId { get; set; }

    /// <summary>
    /// Stored as a string code rather than an enum, so unknown codes are not rejected at this
    /// level.
    /// </summary>
    public string DocumentType { get; set; } = string.Empty; // InventoryDocumentType code
    public string DocumentNo { get; set; } = string.Empty;
    public DateOnly DocumentDate { get; set; }

    /// <summary>
    /// The movements under one document share its number and date.
    /// </summary>
    public ICollection<InvStockMovement> StockMovements { get; set; } = new List<InvStockMovement>();
}
