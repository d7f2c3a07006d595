/*
 * States of a serialized unit, from InStock (1) to Consumed (10). Zero is unnamed, so an unset
 * status names no state.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum SerialStockStatus
    {
        InStock            = 1,

        ReservedForTransfer = 2,

        InTransit          = 3,

        Sold               = 4,

        ReturnedByCustomer = 5,

        ReturnedToSupplier = 6,

        Damaged            = 7,
        
        UnderService       = 8,
        
        Scrapped           = 9,
        
        Consumed           = 10
    }
}
