/*
 * Inward states from Received (1) through Delivered (4), with Cancelled (5) last.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvInwardStatus
    {
        Received             = 1,

        InProgress           = 2,

        ReadyForDelivery     = 3,

        Delivered            = 4,

        Cancelled            = 5
    }
}
