/*
 * Logistics charge categories 0 to 9. FreightCost and FreightRevenue are separate members, and
 * Other is the catch-all.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum ChargeType
    {
        FreightCost = 0,

        FreightRevenue = 1,

        Handling = 2,

        Transport = 3,

        Documentation = 4,

        PortCharges = 5,
        
        Customs = 6,

        Storage = 7,

        Insurance = 8,
        
        Other = 9
    }
}
