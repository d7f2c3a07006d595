/*
 * Import cargo stages from Draft (0) to Closed (8), plus Cancelled (9). The clearance stages 4 and
 * 5 come before InTransport.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum ImportCargoStatus
    {
        Draft = 0,

        Booked = 1,

        InTransit = 2,

        Arrived = 3,

        ClearanceInProgress = 4,

        Cleared = 5,

        InTransport = 6,
        
        Delivered = 7,

        Closed = 8,

        Cancelled = 9
    }
}
