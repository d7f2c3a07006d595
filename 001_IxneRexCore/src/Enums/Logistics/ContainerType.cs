/*
 * Container kinds. TwentyFt is zero and therefore the default.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum ContainerType
    {
        TwentyFt = 0,

        FortyFt = 1,

        FortyFtHC = 2,

        Reefer = 3,

        OpenTop = 4,

        FlatRack = 5
    }
}
