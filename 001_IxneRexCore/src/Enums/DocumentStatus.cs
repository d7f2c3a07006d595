/*
 * Document states. Draft is zero and therefore the default, followed by Submitted through
 * Cancelled.
 */
namespace IxneRex.Core.Enums
{
    public enum DocumentStatus
    {
        Draft = 0,

        Submitted = 1,

        Approved = 2,

        Rejected = 3,

        Cancelled = 4
    }
}
