/*
 * Tax added on top of the amount (Exclusive, the default) or contained within it (Inclusive).
 */
namespace IxneRex.Core.Enums
{
    public enum TaxCalculationType
    {
        Exclusive = 0,

        Inclusive = 1
    }
}
