/*
 * Employee states numbered 1 to 4. Zero matches none of them.
 */
namespace IxneRex.Core.Enums.HR
{
    public enum HrEmployeeStatus
    {
        Active = 1,
        Inactive = 2,
        OnNotice = 3,
        Relieved = 4
    }
}
