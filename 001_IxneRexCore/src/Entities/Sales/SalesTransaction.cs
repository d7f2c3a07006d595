/*
 * Header of a sales invoice or return for a branch and financial year. It links customer and
 * ship-to ledgers, an optional sales order, a godown and location, the posted accounting voucher
 * and the Tally export state, with line items and payment rows as child collections. Money totals
 * are stored on the header rather than summed on read, so code that edits items, discounts, tax or
 * payments must refresh them together. The Enable flags record which discount levels and extra
 * dimensions are switched on for this document.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Sales;

namespace IxneRex.Core.Entities.Sales;

/// <summary>
/// A Sales Invoice / Sales Return.
/// Mirrors PurPurchaseInvoice with these tailored changes:
/// - Only 3 discount levels: ItemDiscountable / ProductDiscountable / BillDiscount.
/// - Pack information and multi-payment mode shown in the items grid.
/// </summary>
public class SalesTransaction : BaseEntity
{
    public long SalesTransactionId { get; set; }
    public long BranchId { get; set; }
    public long AccFinancialYearId { get; set; }
    public AccFinancialYear FinancialYear { get; set; } = null!;

    public string SalesNo { get; set; } = string.Empty;
    public DateOnly SalesDate { get; set; }

    public long CustomerLedgerId { get; set; }
    public AccLedger CustomerLedger { get; set; } = null!;
    /// <summary>
    /// Only the customer ledger is required; the ship-to ledger is optional.
    /// </summary>
    public long? ShipToLedgerId { get; set; }
    public AccLedger? ShipToLedger { get; set; }

    // ── Order / Challan ─────────────────────────────────────────────
    public long? InvSalesOrderId { get; set; }
    public InvSalesOrder? SalesOrder { get; set; }
    /// <summary>
    /// Order and challan numbers are plain strings beside the optional SalesOrder link, so they can
    /// be filled even when no order record is linked.
    /// </summary>
    public string? OrderNo { get; set; }
    public string? DeliveryChallanNo { get; set; }
    public DateOnly? DeliveryChallanDate { get; set; }
    public DateOnly? DeliveryDate { get; set; }

    // ── Payment Terms ──────────────────────────────────────────────
    public string? PaymentTerms { get; set; }
    public int? DueDays { get; set; }

    // ── Sales Information ──────────────────────────────────────────
    public string? VehicleNo { get; set; }
    public string? Representative { get; set; }
    public string? DoctorName { get; set; }
    public string? AdditionalSalesDetails { get; set; }
    public string? SalesRemarks { get; set; }

    public long? InvGodownId { get; set; }
    public InvGodown? Godown { get; set; }
    public long? InvLocationId { get; set; }
    public InvLocation? Location { get; set; }

    // ── Calculated Totals (stored for performance and reporting) ───
    public decimal GrossAmount { get; set; }
    public decimal ItemDiscountAmount { get; set; }       // Item-level total
    public decimal ProductDiscountAmount { get; set; }    // Product-level total
    public decimal BillDiscountAmount { get; set; }       // Bill-level (user enters)
    public decimal TaxableAmount { get; set; }
    /// <summary>
    /// Under GST, intra-state sales carry CGST and SGST while inter-state sales carry IGST.
    /// IsInterState records which case applies, but nothing here forces the other fields to zero.
    /// </summary>
    public decimal CgstAmount { get; set; }
    public decimal SgstAmount { get; set; }
    public decimal IgstAmount { get; set; }
    public decimal RoundOffAmount { get; set; }
    public decimal NetAmount { get; set; }
    /// <summary>
    /// Holds the unpaid part of NetAmount. For example, a NetAmount of 1000 with payment rows of
    /// 600 leaves 400 here.
    /// </summary>
    public decimal BalanceAmount { get; set; }

    public bool IsInterState { get; set; }
    /// <summary>
    /// The three discount flags and GST start enabled, while cost centre and budget start disabled.
    /// </summary>
    public bool EnableItemDiscount { get; set; } = true;
    public bool EnableProductDiscount { get; set; } = true;
    public bool EnableBillDiscount { get; set; } = true;
    public bool EnableGst { get; set; } = true;
    public bool EnableCostCentre { get; set; }
    public bool EnableBudget { get; set; }

    // ── Lifecycle ──────────────────────────────────────────────────
    public SalesStatus Status { get; set; }
    /// <summary>
    /// A second, nullable SalesStatus beside Status, so the status held before cancellation is not
    /// lost when Status changes. The cancel and restore user and time fields record both steps.
    /// </summary>
    public SalesStatus? StatusBeforeCancellation { get; set; }
    public string? CancelledBy { get; set; }
    public DateTime? CancelledOn { get; set; }
    public string? RestoredBy { get; set; }
    public DateTime? RestoredOn { get; set; }

    /// <summary>
    /// Nullable, so a transaction can exist with no voucher linked.
    /// </summary>
    public long? AccVoucherId { get; set; }
    public AccVoucher? Voucher { get; set; }

    public string? Narration { get; set; }

    // ── Tally export tracking (parallel to PurPurchaseInvoice) ─────
    public TallyExportStatus TallyExportStatus { get; set; }
    /// <summary>
    /// The GUID, last export time and last error text stay null until an export is recorded.
    /// </summary>
    public string? TallyVoucherGuid { get; set; }
    public DateTime? TallyLastExportedOn { get; set; }
    public string? TallyLastExportError { get; set; }

    // ── Items + Payments ──────────────────────────────────────────
    public ICollection<SalesTransactionItem> Items { get; set; } = new List<SalesTransactionItem>();
    /// <summary>
    /// Both collections start as empty lists, so a new transaction can take items and payments
    /// without a null check.
    /// </summary>
    public ICollection<SalesPayment> Payments { get; set; } = new List<SalesPayment>();
}
