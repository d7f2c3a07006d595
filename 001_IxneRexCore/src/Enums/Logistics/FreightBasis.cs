/*
 * Freight basis: Weight (the default), Cbm, Package or Fixed.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum FreightBasis
    {
        Weight =    0,

        Cbm =       1,

        Package =   2,

        Fixed =     3
    }
}
