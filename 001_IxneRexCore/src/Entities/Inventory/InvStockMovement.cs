/*
 * Records one stock ledger movement of an item in a godown and unit, with inward and outward
 * quantities, rate and value, tied to a document and optional source line. A movement can point at
 * an earlier movement and be marked as a reversal, so stock changes are undone by adding rows, not
 * by editing old ones.
 */
using IxneRex.Core.Entities.Common;
using System;

namespace IxneRex.Core.Entities.Inventory
{
  public class InvStockMovement : BaseEntity
  {
    public long InvStockMovementId { get; set; }

    public long BranchId { get; set; }

    public DateOnly TransactionDate { get; set; }

    /// <summary>
    /// TransactionType is free text, not an enum, so values are not checked against a fixed set.
    /// </summary>
    public string TransactionType { get; set; } = string.Empty;

    public string TransactionNo { get; set; } = string.Empty;

    public long DocumentId { get; set; }
    public InvDocument Document { get; set; } = null!;

    public long? SourceDocumentLineId { get; set; }

    /// <summary>
    /// Self-reference to the movement this row relates to; it is null for ordinary movements and
    /// pairs with IsReversal.
    /// </summary>
    public long? OriginalMovementId { get; set; }

    public InvStockMovement? OriginalMovement { get; set; }

    public bool IsReversal { get; set; }

    public long InvItemId { get; set; }

    public InvItem Item { get; set; } = null!;

    public long InvGodownId { get; set; }

    public InvGodown Godown { get; set; } = null!;

    public long InvUnitId { get; set; }

    public InvUnit Unit { get; set; } = null!;

    /// <summary>
    /// Inward and outward quantities are separate fields, so a net change is inward minus outward,
    /// e.g. 0 in and 5 out is -5.
    /// </summary>
    public decimal InwardQuantity { get; set; }

    public decimal OutwardQuantity { get; set; }

    public decimal Rate { get; set; }

    /// <summary>
    /// StockValue is stored, not computed from the quantities and Rate.
    /// </summary>
    public decimal StockValue { get; set; }
  }
}
