/*
 * Vehicle load states from Draft (1) to Cancelled (6). PartiallyDelivered (4) comes just before
 * Completed (5).
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmVehicleLoadStatus
    {
        Draft               = 1,
        Loaded              = 2,
        InTransit           = 3,
        PartiallyDelivered  = 4,
        Completed           = 5,
        Cancelled           = 6
    }
}
