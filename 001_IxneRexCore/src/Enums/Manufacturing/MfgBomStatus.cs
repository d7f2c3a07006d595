/*
 * BOM states. Draft is zero and the default, followed by Active and Inactive.
 */
namespace IxneRex.Core.Enums.Manufacturing
{
    public enum MfgBomStatus
    {
        Draft = 0,

        Active = 1,

        Inactive = 2
    }
}
