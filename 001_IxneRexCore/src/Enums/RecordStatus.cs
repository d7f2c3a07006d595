/*
 * Status as an enum. Inactive is zero, so the default reads as inactive.
 */
namespace IxneRex.Core.Enums
{
    public enum RecordStatus
    {
        Inactive = 0,
        Active = 1
    }
}
