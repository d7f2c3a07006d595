/*
 * Tracking granularity: Normal (0, the default), Batch (1) or Serial (2).
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum ItemTrackLevel
    {
        Normal  = 0,

        Batch   = 1,

        Serial  = 2
    }
}
