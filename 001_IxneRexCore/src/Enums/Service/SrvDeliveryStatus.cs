/*
 * Delivery states Pending, Delivered and Cancelled, numbered 1 to 3.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvDeliveryStatus
    {
        Pending = 1,

        Delivered = 2,

        Cancelled = 3
    }
}
