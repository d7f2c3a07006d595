/*
 * Priority values 1 to 5, from Normal to Urgent. Zero is unnamed.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvPriority
    {
        Normal = 1,

        Low = 2,

        Medium = 3,

        High = 4,

        Urgent = 5
    }
}
