/*
 * Transaction states with Draft at zero. Closed (4) follows Cancelled.
 */
namespace IxneRex.Core.Enums
{
    public enum TransactionStatus
    {
        Draft = 0,

        Open = 1,

        Posted = 2,

        Cancelled = 3,

        Closed = 4
    }
}
