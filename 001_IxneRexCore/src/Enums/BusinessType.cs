/*
 * Business kinds numbered 1 to 14 without gaps, with MultiBusiness last. Zero matches no member,
 * so an unset value names no kind.
 */
namespace IxneRex.Core.Enums
{
    public enum BusinessType
    {
        Trading = 1,
        Manufacturing = 2,
        Service = 3,

        Warehouse = 4,
        Logistics = 5,
        Transport = 6,

        ContainerDepot = 7,
        Retail = 8,
        Pharmaceutical = 9,

        Hospital = 10,

        EducationalInstitution = 11,

        HotelRestaurant = 12,

        ChitFund = 13,

        MultiBusiness = 14
    }
}
