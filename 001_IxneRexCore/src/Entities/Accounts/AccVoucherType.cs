using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;

namespace IxneRex.Core.Entities.Accounts;

/// <summary>
/// Master of voucher types — one row per VoucherType enum value, per branch.
/// Visibility flags drive the UI; DefaultDebitLedgerId / DefaultCreditLedgerId let
/// the entry page auto-fill the legs of a simple two-line voucher.
/// </summary>
public class AccVoucherType:BaseEntity
{
    public long AccVoucherTypeId{get;set;}
    public long BranchId{get;set;}

    public VoucherType VoucherType{get;set;}                    // enum identifier
    public string VoucherTypeCode{get;set;}=string.Empty;
    public string VoucherTypeName{get;set;}=string.Empty;

    public string? Prefix{get;set;}                             // e.g. "V-2026-"
    /// <summary>
    /// Starts at 1 for a new type. AllowManualNumber lets the operator enter a number instead of
    /// taking the counter.
    /// </summary>
    public int NextNumber{get;set;}=1;                         // counter — incremented on each save
    public bool AllowManualNumber{get;set;}

    public bool IsActive{get;set;}=true;
    /// <summary>
    /// Separates built-in rows from operator-created ones. Edit and delete are both allowed by
    /// default.
    /// </summary>
    public bool IsSystem{get;set;}                              // built-in vs operator-created
    public bool AllowEdit{get;set;}=true;
    public bool AllowDelete{get;set;}=true;
    public string? Remarks{get;set;}

    public ICollection<AccVoucher> Vouchers{get;set;}=new List<AccVoucher>();
}
