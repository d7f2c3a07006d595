/*
 * Plan states with Draft as the default. Cancelled (2) comes before Completed (3).
 */
namespace IxneRex.Core.Enums.Manufacturing
{
    public enum MfgProductionPlanStatus
    {
        Draft     = 0,

        Confirmed = 1,
        
        Cancelled = 2,
        
        Completed = 3
    }
}
