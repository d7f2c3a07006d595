/*
 * Move kinds 1 to 8. The numbers differ from CtmCylinderMovementStatus; for example, SalesReturn
 * is 5 here but 4 there.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmMoveType
    {
        StockIn = 1,
        Sales = 2,
        EmptyCylinderReturn = 3,
        EmptyOutward = 4,
        SalesReturn = 5,
        EmptyOutwardReturn = 6,
        DamageReturn = 7,
        Scrap = 8,
    }
}
