/*
 * Approval states. Draft is zero and therefore the default value.
 */
namespace IxneRex.Core.Enums
{
    public enum ApprovalStatus
    {
        Draft = 0,

        Pending = 1,

        Approved = 2,
        
        Rejected = 3,

        Cancelled = 4
    }
}
