/*
 * Transaction states: Draft (1), Posted (2), Cancelled (3). Zero is unnamed.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmTransactionStatus
    {
        Draft = 1,
        Posted = 2,
        Cancelled = 3
    }
}
