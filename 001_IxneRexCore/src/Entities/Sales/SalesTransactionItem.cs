using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Sales;

namespace IxneRex.Core.Entities.Sales;

/// <summary>
/// Sales line item. Three discount levels:
/// - ItemDiscountPercent / ItemDiscountAmount - per-line "Item Discountable"
/// - ProductDiscountAmount - "Product Discountable" (e.g., category-level / volume-based)
/// </summary>
public class SalesTransactionItem : BaseEntity
{
    /// <summary>
    /// One invoice line. Header totals are sums of these values.
    /// </summary>
    public long SalesTransactionItemId { get; set; }
    public long SalesTransactionId { get; set; }
    public SalesTransaction SalesTransaction { get; set; } = null!;
    /// <summary>
    /// Orders the lines within the invoice; keep it unique per transaction.
    /// </summary>
    public int LineNo { get; set; }

    public SalesLineType LineType { get; set; }
    /// <summary>
    /// Null for lines with no stock item; Description then carries the text.
    /// </summary>
    public long? InvItemId { get; set; }
    public InvItem? Item { get; set; }
    public string Description { get; set; } = string.Empty;
    public string? HsnSacCode { get; set; }
    public long? InvUnitId { get; set; }
    public InvUnit? Unit { get; set; }

    public decimal Quantity { get; set; }
    /// <summary>
    /// Goods given free. It adds no gross value but may still move stock.
    /// </summary>
    public decimal FreeQuantity { get; set; }
    public decimal AlternateQuantity { get; set; }

    public decimal Rate { get; set; }
    public decimal NettRate { get; set; }
    public decimal Mrp { get; set; }

    // Pack information - e.g., "1x10" for tablets sold in packs of 10
    public string? PackInformation { get; set; }

    // ── Discounts ──────────────────────────────────────────────────
    // Item-level: Discountable checkbox enables these
    public decimal GrossAmount { get; set; }
    public decimal ItemDiscountPercent { get; set; }
    /// <summary>
    /// Derived from the percent. For example, 10% of 500 gives 50.
    /// </summary>
    public decimal ItemDiscountAmount { get; set; }
    // Product-level: separate column for "Product Discountable" items
    public decimal ProductDiscountAmount { get; set; }
    // (No line-level discount field - BillDiscount is on transaction header)

    public decimal TaxableAmount { get; set; }
    public decimal GstRate { get; set; }
    public decimal CgstAmount { get; set; }
    public decimal SgstAmount { get; set; }
    public decimal IgstAmount { get; set; }
    /// <summary>
    /// Taxable plus this line's GST.
    /// </summary>
    public decimal LineTotal { get; set; }

    // Sales claim - internal margin tracking
    public decimal SaleClaim { get; set; }

    public string? BatchNo { get; set; }
    public DateOnly? ExpiryDate { get; set; }

    public long? InvLocationId { get; set; }
    public InvLocation? Location { get; set; }
    public string? SerialNumbers { get; set; }

    /// <summary>
    /// Required: the sales account this line posts to.
    /// </summary>
    public long SalesLedgerId { get; set; }

    public long? AccCostCentreId { get; set; }
    public long? AccBudgetId { get; set; }
}
