/*
 * Direction: Export is zero and the default; Import is one.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum LogisticsDirection
    {
        Export = 0,

        Import = 1
    }
}
