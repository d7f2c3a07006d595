/*
 * Billing states Draft, Billed and Cancelled, numbered 1 to 3.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvBillingStatus
    {
        Draft = 1,

        Billed = 2,

        Cancelled = 3
    }
}
