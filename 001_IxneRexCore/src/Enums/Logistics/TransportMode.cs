/*
 * Transport mode: Sea (zero, the default), Air or Road.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum TransportMode
    {
        Sea =   0,

        Air =   1,

        Road =  2
    }
}
