/*
 * Exception states for empty receipts, starting at PendingVerification (1). Zero is unnamed.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmEmptyReceiveExceptionStatus
    {
        PendingVerification = 1,
        Registered = 2,
        Rejected = 3,
        OnHold = 4
    }
}
