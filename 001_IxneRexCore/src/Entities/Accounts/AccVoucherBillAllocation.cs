using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Accounts;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Bill allocation under a voucher detail line — New Ref, Agst Ref, Advance, OnAccount.
/// Allows partial settlement and credit-period tracking.
/// </summary>
public class AccVoucherBillAllocation:BaseEntity
{
    public long AccVoucherBillAllocationId{get;set;}

    public long AccVoucherDetailId{get;set;}
    public AccVoucherDetail VoucherDetail{get;set;}=null!;

    public BillReferenceType ReferenceType{get;set;}
    public string ReferenceNo{get;set;}=string.Empty;
    /// <summary>
    /// Null when the reference carries no credit period.
    /// </summary>
    public DateOnly? DueDate{get;set;}
    /// <summary>
    /// This is the part of the detail line settled against this reference. For example, a 1000 line
    /// can be split into 600 Agst Ref and 400 On Account.
    /// </summary>
    public decimal Amount{get;set;}
}
