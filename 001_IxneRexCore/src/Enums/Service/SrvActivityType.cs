/*
 * Service activity kinds numbered 1 to 10, from Repair to Training, with Other (10) as the
 * catch-all. Zero is unnamed.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvActivityType
    {
        Repair = 1,

        Installation = 2,
        
        PreventiveMaintenance = 3,
        
        Inspection = 4,

        Breakdown = 5,
        
        OnSiteService = 6,
        
        PickupDelivery = 7,
        
        Upgrade = 8,
        
        Training = 9,
        
        Other = 10
    }
}
