/*
 * Rounding modes. The values differ from RoundOffType, where Nearest is 3.
 */
namespace IxneRex.Core.Enums.Payroll
{
    public enum PayRoundingType
    {
        None = 0,
        Nearest = 1,
        Up = 2,
        Down = 3
    }
}
