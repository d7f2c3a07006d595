/*
 * Voucher kinds 0 to 12, with Journal at zero as the default. Members 6 to 12 carry Display names
 * that split their two-word member names with a space; members 0 to 5 have no Display name.
 */
using System.ComponentModel.DataAnnotations;

namespace IxneRex.Core.Enums
{
    public enum VoucherType
    {
        Journal = 0,

        Receipt = 1,

        Payment = 2,

        Contra = 3,

        Sales = 4,

        Purchase = 5,

        [Display(Name = "Cash Payment")]
        CashPayment = 6,

        [Display(Name = "Cash Receipt")]
        CashReceipt = 7,

        [Display(Name = "Bank Payment")]
        BankPayment = 8,

        [Display(Name = "Bank Receipt")]
        BankReceipt = 9,

        [Display(Name = "Debit Note")]
        DebitNote = 10,

        [Display(Name = "Credit Note")]
        CreditNote = 11,

        [Display(Name = "Sales Return")]
        SalesReturn = 12
    }
}
