/*
 * Voucher states from Draft (1) to Cancelled (4). Zero is unnamed.
 */
namespace IxneRex.Core.Enums.Accounts
{
    public enum VoucherStatus
    {
        Draft       = 1,

        Approved    = 2,

        Posted      = 3,

        Cancelled   = 4
    }
}
