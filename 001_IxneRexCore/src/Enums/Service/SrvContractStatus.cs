/*
 * Contract states from Draft (1). Expired and Cancelled are separate end states.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvContractStatus
    {
        Draft = 1,

        Active = 2,

        Expired = 3,

        Cancelled = 4
    }
}
