/*
 * Shipment stages from Planning (zero) through Completed, plus Cancelled.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum ShipmentStatus
    {
        Planning = 0,

        Confirmed = 1,

        InTransit = 2,

        Arrived = 3,

        Completed = 4,

        Cancelled = 5
    }
}
