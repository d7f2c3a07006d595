/*
 * Package kinds 0 to 9, with Carton as the default. Loose and Other cover goods outside the named
 * kinds.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum PackageType
    {
        Carton = 0,

        Pallet = 1,

        Crate = 2,

        Drum = 3,

        Bag = 4,

        Bundle = 5,
        
        Roll = 6,
        
        Container = 7,

        Loose = 8,
        
        Other = 9
    }
}
