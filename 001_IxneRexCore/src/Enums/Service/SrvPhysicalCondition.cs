/*
 * Physical condition values 1 to 8, with Normal first and Other last. Zero is unnamed.
 */
namespace IxneRex.Core.Enums.Service
{
    public enum SrvPhysicalCondition
    {
        Normal = 1,

        Damaged = 2,

        Scratched = 3,

        Broken = 4,

        MissingParts = 5,

        LiquidDamage = 6,

        PhysicalDamage = 7,

        Other = 8
    }
}
