using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;
using IxneRex.Core.Enums.Accounts;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Vouchers — financial document headers. All financial transactions originate from here.
/// VoucherTypes drive the operational workflow:
///   Sales       → Debit Customer, Credit Sales, optional inventory reduction
///   Purchase    → Debit Purchase, Credit Supplier, inventory increase
///   Receipt     → Debit Bank / Cash, Credit Customer
///   Payment     → Debit Supplier, Credit Bank / Cash
///   Contra      → Bank ↔ Cash movements without GST/inventory
///   Transfer    → Internal ledger movements (often for write-offs and reclass)
/// </summary>
public class AccVoucher:BaseEntity
{
    public long AccVoucherId{get;set;}
    public long BranchId{get;set;}

    public long AccFinancialYearId{get;set;}
    public AccFinancialYear AccFinancialYear{get;set;}=null!;

    public long AccVoucherTypeId{get;set;}
    public AccVoucherType AccVoucherType{get;set;}=null!;

    public string VoucherNo{get;set;}=string.Empty;
    public DateOnly VoucherDate{get;set;}
    /// <summary>
    /// New vouchers default to double entry and, below, to Draft status.
    /// </summary>
    public VoucherEntryMode EntryMode{get;set;}=VoucherEntryMode.DoubleEntry;

    public string? ReferenceNo{get;set;}
    public string? Narration{get;set;}

    /// <summary>
    /// These header totals are stored alongside Details rather than computed from them, so they
    /// must be rewritten whenever a detail amount changes.
    /// </summary>
    public decimal TotalDebit{get;set;}
    public decimal TotalCredit{get;set;}

    public VoucherStatus Status{get;set;}=VoucherStatus.Draft;
    /// <summary>
    /// Nullable, and expected to stay empty for vouchers that are not cancelled.
    /// </summary>
    public string? CancelReason{get;set;}

    public ICollection<AccVoucherDetail> Details{get;set;}=new List<AccVoucherDetail>();
}
