/*
 * Cargo stages from Draft (0) to Delivered (7), plus Cancelled (8). Draft is the default.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum CargoStatus
    {
        Draft = 0,

        Received = 1,

        Consolidated = 2,

        ContainerBooked = 3,

        Dispatched = 4,

        InTransit = 5,
        
        Arrived = 6,

        Delivered = 7,

        Cancelled = 8
    }
}
