/*
 * Job stages from Received (1) to Delivered (9). The two waiting stages sit at 4 and 5, and
 * Cancelled is 10.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvJobStatus
    {
        Received = 1,

        Assigned = 2,

        UnderInspection = 3,

        WaitingForApproval = 4,
        
        WaitingForSpare = 5,
        
        UnderRepair = 6,
        
        Testing = 7,
        
        ReadyForDelivery = 8,

        Delivered = 9,

        Cancelled = 10
    }
}
