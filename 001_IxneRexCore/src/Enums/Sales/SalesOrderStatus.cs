/*
 * Sales order states with Draft at zero. PartiallyDelivered comes just before Delivered.
 */
namespace IxneRex.Core.Enums.Sales
{
    public enum SalesOrderStatus
    {
        Draft =             0,

        Open =              1,

        PartiallyDelivered = 2,

        Delivered =         3,

        Cancelled =         4
    }
}
