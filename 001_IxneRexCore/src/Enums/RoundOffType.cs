/*
 * Round-off modes. Nearest is 3 here but 1 in PayRoundingType.
 */
namespace IxneRex.Core.Enums
{
    public enum RoundOffType
    {
        None = 0,

        Up = 1,

        Down = 2,

        Nearest = 3

    }
}
