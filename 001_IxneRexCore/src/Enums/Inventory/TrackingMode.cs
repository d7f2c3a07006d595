/*
 * Tracking requirement: Disabled (zero, the default), Optional or Required.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum TrackingMode
    {
        Disabled = 0,

        Optional = 1,

        Required = 2
    }
}
