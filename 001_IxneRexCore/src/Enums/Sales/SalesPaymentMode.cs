/*
 * Payment modes 1 to 6. The numbering differs from PaymentType, where Cash is zero.
 */
namespace IxneRex.Core.Enums.Sales
{
    public enum SalesPaymentMode
    {
        Cash =          1,

        Cheque =        2,

        BankTransfer =  3,

        Card =          4,

        Online =        5,

        Other =         6
    }
}
