/*
 * Discount as a fixed amount (zero, the default) or as a percentage.
 */
namespace IxneRex.Core.Enums
{
    public enum DiscountType
    {
        Amount = 0,

        Percentage = 1
    }
}
