/*
 * Shares values 1 to 3 with ApprovalStatus but has no Draft or Cancelled.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvApprovalStatus
    {
        Pending = 1,

        Approved = 2,

        Rejected = 3
    }
}
