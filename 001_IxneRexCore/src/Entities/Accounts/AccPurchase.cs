using IxneRex.Core.Entities.Common;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Accounts;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Purchase voucher header: the supplier's invoice booked into a branch and financial year, with
/// its lines in Items and stored totals.
/// </summary>
public class AccPurchase : BaseEntity
{
    public long AccPurchaseId { get; set; }
    public long BranchId { get; set; }

    public long AccFinancialYearId { get; set; }
    public AccFinancialYear FinancialYear { get; set; } = null!;

    public string PurchaseNo { get; set; } = string.Empty;
    public DateOnly PurchaseDate { get; set; }
    public PurchaseStatus Status { get; set; } = PurchaseStatus.Draft;

    public long SupplierLedgerId { get; set; }
    public AccLedger SupplierLedger { get; set; } = null!;

    public string SupplierInvoiceNo { get; set; } = string.Empty;
    public DateOnly SupplierInvoiceDate { get; set; }
    public string? SupplierDcNo { get; set; }
    public string? BeNo { get; set; }
    public string? BlNo { get; set; }
    public string? TransporterName { get; set; }
    public string? VehicleNo { get; set; }
    public string? PaymentTerms { get; set; }
    public string? ReferenceNo { get; set; }
    public string? Narration { get; set; }

    /// <summary>
    /// The godown the goods are received into; when empty, label printing falls back to the
    /// branch's first godown.
    /// </summary>
    public long? InvGodownId { get; set; }
    public InvGodown? Godown { get; set; }

    /// <summary>
    /// The posted voucher; a draft has none.
    /// </summary>
    public long? AccVoucherId { get; set; }
    public AccVoucher? Voucher { get; set; }

    public decimal GrossAmount { get; set; }
    public decimal ItemDiscountAmount { get; set; }
    public decimal ProductDiscountAmount { get; set; }
    public decimal BillDiscountAmount { get; set; }
    public decimal TaxableAmount { get; set; }
    public decimal CgstAmount { get; set; }
    public decimal SgstAmount { get; set; }
    public decimal IgstAmount { get; set; }
    public decimal RoundOffAmount { get; set; }
    public decimal NetAmount { get; set; }

    public string? CancelledBy { get; set; }
    public string? RestoredBy { get; set; }

    public ICollection<AccPurchaseItem> Items { get; set; } = new List<AccPurchaseItem>();
}
