/*
 * Production entry states: Draft (the default), then Posted, then Cancelled.
 */
namespace IxneRex.Core.Enums.Manufacturing
{
    public enum MfgProductionStatus
    {
        Draft = 0,

        Posted = 1,

        Cancelled = 2
    }
}
