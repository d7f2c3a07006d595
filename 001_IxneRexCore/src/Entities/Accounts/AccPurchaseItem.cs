using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Accounts;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Sales-voucher style item line for a Purchase Voucher — captures the inventory
/// dimensions the SRS requires (Item / HSN / Batch / Expiry / Alternate Qty / MRP).
///
/// NEW DEDICATED TABLE — AccPurchaseItem is intentionally NOT aliased or reusing
/// AccSalesItem. The Sales module already owns AccSalesItem and its InvoiceType-keyed
/// line table; PriceList / SuspendedSales / ASP all read from that table. Reusing it
/// for purchases would have polluted sales-rate history and collided LineNos.
/// PurchaseVoucher transaction lines live HERE; the SALES/SALES RETURN equivalents
/// stay on AccSalesItem (unchanged).
/// </summary>
public class AccPurchaseItem:BaseEntity
{
    public long AccPurchaseItemId{get;set;}
    public long AccPurchaseId{get;set;}
    public AccPurchase Purchase{get;set;}=null!;

    public int LineNo{get;set;}
    /// <summary>
    /// Defaults to Goods, so a line built without setting LineType is treated as an item line and
    /// the item dimensions below apply to it.
    /// </summary>
    public PurchaseLineType LineType{get;set;}=PurchaseLineType.Goods;

    // ----------------------------------------------------------------
    // Item dimensions (only meaningful for LineType == Goods)
    // ----------------------------------------------------------------
    public long? InvItemId{get;set;}
    public InvItem Item{get;set;}=null!;
    public string? HsnSacCode{get;set;}

    /// <summary>Primary unit chosen on the line (caller-selectable).
    /// MUST exist in ConversionUnit's unit tree (primary or alternate). Pcs / Box /
    /// Carton — or any sub-packing unit declared on the item.</summary>
    public long? InvUnitId{get;set;}
    public InvUnit? Unit{get;set;}

    /// <summary>
    /// Quantity is in the unit chosen by InvUnitId. AlternateQuantity is stored separately in the
    /// operating unit, and neither value is derived from the other here.
    /// </summary>
    public decimal Quantity{get;set;}
    public decimal Rate{get;set;}

    // Batch / expiry — Expiry is required when the item has IsExpiryTracked.
    public string? BatchNo{get;set;}
    public DateOnly? ExpiryDate{get;set;}

    // Dual-UOM — caller (Android / web) passes this in the operating
    // unit. Service converts it to primary before stock mutation. NOT a ledger
    // line, NOT a tax basis — purely an operator-facing dimension. MaxLength
    // (18, 3) matches Quantity.
    public decimal AlternateQuantity{get;set;}

    // Pricing snapshots.
    public decimal SellingRate{get;set;}    // Captured for price-list comparison
    public decimal Mrp{get;set;}            // MRP ≥ Rate validated upstream

    /// <summary>Dealer Price snapshot. Default 0; 18,2.</summary>
    public decimal DealerPrice{get;set;}

    // ----------------------------------------------------------------
    // Line totals — same shape as SalesItem so reports can compare
    // sales vs purchase consistently.
    // ----------------------------------------------------------------
    public decimal GrossAmount{get;set;}
    /// <summary>
    /// Percent and amount are stored side by side and nothing here keeps them in step, so whatever
    /// computes the line has to write both.
    /// </summary>
    public decimal ItemDiscountPercent{get;set;}
    public decimal ItemDiscountAmount{get;set;}
    public decimal ProductDiscountAmount{get;set;}
    /// <summary>
    /// The per-line ledger note below relies on each line's debit equalling this amount, so
    /// changing how it is derived shifts the Dr side of the voucher.
    /// </summary>
    public decimal TaxableAmount{get;set;}
    public decimal GstRate{get;set;}
    public decimal CgstAmount{get;set;}
    public decimal SgstAmount{get;set;}
    public decimal IgstAmount{get;set;}
    /// <summary>
    /// All totals on this line are stored snapshots, not computed properties. Editing Rate or
    /// Quantity alone leaves them stale until they are recalculated.
    /// </summary>
    public decimal LineTotal{get;set;}

    /// <summary>
    /// This is a single nullable string. How several serial numbers are packed into it is not fixed
    /// by this type.
    /// </summary>
    public string? SerialNumbers{get;set;}
    public string Description{get;set;}=string.Empty;

    // ----------------------------------------------------------------
    // Per-line purchase ledger (Pharma purchase model). Pharma billing flow
    // needs Dr per-line (Item A → Medicine Account, Item B → Consumables
    // Account, service line → Service Expense) while keeping the totals-only
    // Cr ladder intact. Each line's Drcr still equals TaxableAmount per line,
    // so global Dr sum == global Cr sum (Σ TaxableAmount = GrossAmount, which
    // is what header Invoice stamps) with no new IgstLedgerId / CgstLedgerId /
    // SgstLedgerId resolver.
    // ----------------------------------------------------------------
    public long PurchaseLedgerId{get;set;}
    public AccLedger? PurchaseLedger{get;set;}

    /// <summary>Per-line cost-centre override. Optional; absence falls back to
    /// AccPurchase.AccCostCentreId (header-level Accounting Dimension selection
    /// up in BillAccountingSelectorPage). Posted as AccVoucherCostAllocation
    /// rows against the purchase-Dr detail (Dr lines only — never on the
    /// Cr-vendor / Cr-discount / Cr-tax / Cr-P-adj rows, matching the Sales
    /// pattern where AccCostCentre attaches via the per-line allocation row).
    /// Pharma report needs row-level CC distinction (e.g. anaesthesia vs
    /// consumables inside the same DOA bill); falling back to header keeps the
    /// existing accounting-dimension demo flow intact.</summary>
    public long? AccCostCentreId{get;set;}

    /// <summary>Per-line budget override. Mirrors AccCostCentreId pattern.</summary>
    public long? AccBudgetId{get;set;}
}
