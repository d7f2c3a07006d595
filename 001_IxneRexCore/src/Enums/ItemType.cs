/*
 * Item kinds. Product is zero and therefore the default.
 */
namespace IxneRex.Core.Enums
{
    public enum ItemType
    {
        Product = 0,

        Service = 1,
        
        Asset = 2
    }
}
