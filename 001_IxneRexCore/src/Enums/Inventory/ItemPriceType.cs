/*
 * Item price kinds. Purchase is zero and therefore the default.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum ItemPriceType
    {
        Purchase = 0,

        Sales = 1,
        
        Mrp = 2,

        Wholesale = 3,

        Retail = 4
    }
}
