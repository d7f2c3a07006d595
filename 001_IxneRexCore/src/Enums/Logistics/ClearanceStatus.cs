/*
 * Clearance progress, with NotInitiated at zero. Exempt is a separate end state beside Completed.
 */
namespace IxneRex.Core.Enums.Logistics
{
    public enum ClearanceStatus
    {
        NotInitiated = 0,

        InProgress = 1,

        Completed = 2,

        Exempt = 3
    }
}
