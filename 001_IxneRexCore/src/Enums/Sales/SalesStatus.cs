/*
 * Sales states with the same values as PurchaseStatus: Draft 0 through Cancelled 3.
 */
namespace IxneRex.Core.Enums.Sales
{
    public enum SalesStatus
    {
        Draft =     0,

        Saved =     1,

        Posted =    2,

        Cancelled = 3
    }
}
