/*
 * Purchase lifecycle states. Draft is zero and so is the default value.
 */
namespace IxneRex.Core.Enums.Accounts
{
    public enum PurchaseStatus
    {
        Draft =     0,

        Saved =     1,

        Posted =    2,

        Cancelled = 3
    }
}
