/*
 * Part number source: Internal (zero, the default), Customer or Supplier.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum PartyPartNumberType
    {
        Internal = 0,

        Customer = 1,

        Supplier = 2
    }
}
