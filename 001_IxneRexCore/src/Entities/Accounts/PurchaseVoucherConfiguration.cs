using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Per-branch toggles surfaced to Purchase Voucher entry forms (Android Compose
/// and WPF/web BillEntryPage). Mirrors the <see cref="AccSalesConfiguration"/>
/// shape — UI uses these to show / hide / require individual fields so the
/// operator only sees what's relevant to the demo's company policy.
///
/// Migration-safe defaults: the same "true unless mandatory" pattern as
/// <see cref="AccSalesConfiguration"/> so existing rows keep
/// the full bill-entry layout (adding the table itself is additive — no
/// existing rows to update).
///
/// DESIGN NOTE — configuration is INPUT UX guidance, never an enforcement
/// gate at the service layer unless a separate explicit "MandatoryX" flag
/// is followed by throwing. Today we only honour the explicit "Mandatory"
/// flags (EnableCostCentre / EnableBudget / EnableReferenceNo) at the
/// service layer; everything else is purely a hint to the UI.
/// </summary>
public class AccPurchaseConfiguration:BaseEntity
{
    public long AccPurchaseConfigurationId{get;set;}
    public long BranchId{get;set;}

    // ---- Header-level accounting dimensions ----
    public bool EnableCostCentre{get;set;}       // explicit Mandatory flag — enforced
    public bool EnableBudget{get;set;}           // explicit Mandatory flag — enforced
    public bool EnableReferenceNo{get;set;}      // explicit Mandatory flag — enforced

    // ---- Row 1: item-line inventory dimensions ----
    public bool EnableSerialNo{get;set;}
    public bool EnableAlternateQuantity{get;set;}
    public bool EnableBatch{get;set;}
    public bool EnableExpiry{get;set;}
    public bool EnableSellingRate{get;set;}
    public bool EnableMrp{get;set;}
    /// <summary>Show/require Dealer Price line column.</summary>
    public bool EnableDealerPrice{get;set;}

    // Service-only line scope — when EnableServicePurchase = true the UI enables
    // the LineType = Service toggle and suppresses the unit + item dimensions on
    // Service rows. Account ledger is configured against ServiceExpenseLedgerId
    // (the default Dr L target for Service lines when the user doesn't override).
    public long? ServiceExpenseLedgerId{get;set;}
    public AccLedger? ServiceExpenseLedger{get;set;}

    // ---- Row 2: per-line rate / charge options ----
    public bool EnableItemDiscount{get;set;}=true;     // show Item Disc % + amount columns
    public bool EnableProductDiscount{get;set;}=true;  // show Product Disc form column
    public bool EnableBillDiscount{get;set;}=true;     // show Bill Discount footer field

    // ---- Row 6: tax + delivery + narration ----
    public bool EnableGst{get;set;}=true;            // show GST inclusive flag etc.
    public bool EnableDCNo{get;set;}=true;           // delivery challan number
    public bool EnableDCDate{get;set;}=true;         // delivery challan date
    public bool EnableBeNo{get;set;}=true;           // bill of entry number
    public bool EnableBeDate{get;set;}=true;         // bill of entry date
    public bool EnableBlNo{get;set;}=true;           // bill of lading number
    public bool EnableBlDate{get;set;}=true;         // bill of lading date
    public bool EnableTransporterName{get;set;}=true;
    public bool EnableVehicleNo{get;set;}=true;
    public bool EnablePaymentTerms{get;set;}=true;   // Credit / Cash select
    public bool EnableDueDays{get;set;}=true;        // DueDays numeric input
    public bool EnableNarration{get;set;}=true;      // bottom narration box

    /// <summary>Default DueDays seeded into PaymentTerms-empty fresh entries. -1 = "use preference fallback" signal.</summary>
    public int DueDaysDefault{get;set;}=30;
}

/// <summary>
/// Per-branch sales entry toggles, keyed by BranchId like the purchase configuration. Most flags
/// have no initializer and start false; only the GST and discount toggles default to true.
/// </summary>
public class AccSalesConfiguration:BaseEntity
{
    public long AccSalesConfigurationId{get;set;}
    public long BranchId{get;set;}

    public bool AllowSystemDateOnly{get;set;}
    public bool AdditionalSalesDetails{get;set;}
    public bool SalesRemarks{get;set;}
    public bool ShowVehicleNo{get;set;}
    public bool ShowRepresentative{get;set;}
    public bool ShowDoctorName{get;set;}

    public bool EnableSalesOrder{get;set;}
    public bool SalesOrderRequired{get;set;}

    public bool ItemDescription{get;set;}
    public bool AlternateQuantity{get;set;}
    public bool SaleClaim{get;set;}
    public bool ShowMaximumRetailPrice{get;set;}
    public bool ShowPackInformation{get;set;}

    public bool UseNettRate{get;set;}
    public bool RateInclusive{get;set;}
    public bool AllowSalesWithoutStock{get;set;}
    // EnableLocation must be wired to a stock-location / godown entity that
    // does not exist yet. When false, surface-only — UI hides the location
    // column.
    public bool EnableLocation{get;set;}

    public bool ItemBatch{get;set;}
    public bool FreeQuantity{get;set;}
    public bool Expiry{get;set;}

    public bool BillToBillTransferToAccount{get;set;}
    public bool ShowCashReceiptWindow{get;set;}
    public bool DisableRoundedOff{get;set;}

    public bool PrintImmediate{get;set;}
    public bool EnablePrePrint{get;set;}

    public bool EnableCostCentre{get;set;}
    public bool EnableBudget{get;set;}

    /// <summary>
    /// Null means no default sales ledger is set for the branch.
    /// </summary>
    public long? DefaultSalesLedgerId{get;set;}
    public AccLedger? DefaultSalesLedger{get;set;}

    /// <summary>Master toggle for the GST group on the Sales / SalesReturn
    /// bill-entry page. When true the page MUST render the four explicit GST
    /// controls (GST ledger picker, GST mode toggle, IGST/CGST/SGST split) and
    /// respect ItemGstMode = FromMaster — i.e. enforce the master hierarchy.
    /// When false the UI collapses to a single
    /// manual GST % input. Defaults to true.</summary>
    public bool EnableGst{get;set;}=true;

    /// <summary>Master toggle for the "Product Discount" column in the item
    /// grid. When false the per-line ProductDiscountAmount input is hidden
    /// and falls back to 0 — admin can still apply discount at the bill
    /// level (BillDiscount). Defaults to true.</summary>
    public bool ProductDiscount{get;set;}=true;

    /// <summary>Master toggle for the "Bill Discount" footer field. When false
    /// the BillDiscountAmount entry is hidden and BillDiscountAmount stays
    /// at 0; admin can still apply per-line discounts via ProductDiscount.
    /// Defaults to true.</summary>
    public bool BillDiscount{get;set;}=true;

    /// <summary>Master toggle for the per-line discount columns (Discount %
    /// AND Discount Amount). When false these inputs are hidden and both
    /// ItemDiscountPercent + ItemDiscountAmount fall back to 0 — admin
    /// can still apply discount via the product or bill level. Defaults
    /// to true.</summary>
    public bool EnableItemDiscount{get;set;}=true;
}

/// <summary>
/// Per-branch print settings. Titles, prefix, suffix and footer are optional text, and only the
/// output model is non-null.
/// </summary>
public class AccSalesPrintConfiguration:BaseEntity
{
    public long AccSalesPrintConfigurationId{get;set;}
    public long BranchId{get;set;}

    public string? CreditTitle{get;set;}
    public string? CashTitle{get;set;}
    public string? SalesPrefix{get;set;}
    public string? Suffix{get;set;}
    public string? BillFooter{get;set;}

    /// <summary>
    /// PDF preview / print model — distinguishes Thermal vs A4 layouts. Stored
    /// as the canonical labels driving SalesBillPrintPage.BuildFullDocument
    /// (with "Thermal 80mm" as the Android safe-area proxy). Default is
    /// "A4 Size Plain Paper (GST)".
    /// </summary>
    public string PrintingOutputModel{get;set;}="A4 Size Plain Paper (GST)";
}
