/*
 * Payment methods 0 to 5, with Cash at zero as the default.
 */
namespace IxneRex.Core.Enums
{
    public enum PaymentType
    {
        Cash = 0,

        Bank = 1,

        Card = 2,

        Upi = 3,

        Cheque = 4,

        Online = 5
    }
}
