using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Single debit / credit leg of a voucher. Multiple leg pairs let a single invoice
/// touch the customer, the sales ledger, and tax ledgers atomically.
/// </summary>
public class AccVoucherDetail:BaseEntity
{
    public long AccVoucherDetailId{get;set;}

    public long AccVoucherId{get;set;}
    public AccVoucher AccVoucher{get;set;}=null!;

    /// <summary>
    /// Orders the legs within one voucher.
    /// </summary>
    public int LineNo{get;set;}

    public long AccLedgerId{get;set;}
    public AccLedger AccLedger{get;set;}=null!;

    /// <summary>
    /// Both sides are non-null columns. A leg normally carries its amount on one side and 0 on the
    /// other.
    /// </summary>
    public decimal DebitAmount{get;set;}
    public decimal CreditAmount{get;set;}

    // Reference to a cost-centre / cost-allocation, kept here as a flat column so
    // the simple case (single cost centre per line) doesn't need a join.
    public long? CostCenterId{get;set;}

    public string? ReferenceNo{get;set;}
    public string? Narration{get;set;}

    // Multi-allocation financial dimensions (cost centre + bill allocation splits per line).
    public ICollection<AccVoucherCostAllocation> CostAllocations{get;set;}=new List<AccVoucherCostAllocation>();
    public ICollection<AccVoucherBillAllocation> BillAllocations{get;set;}=new List<AccVoucherBillAllocation>();
}
