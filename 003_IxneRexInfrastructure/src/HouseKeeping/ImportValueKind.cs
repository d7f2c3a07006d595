/*
 * Says how an imported value is read: text, boolean, decimal, integer, enum or lookup.
 */
namespace IxneRex.Infrastructure.HouseKeeping;

public enum ImportValueKind
{
    String = 0,
    Bool = 1,
    Decimal = 2,
    Int = 3,
    Enum = 4,
    Lookup = 5,
}
