/*
 * Tracking depth: in and out movements only, or all transactions.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmCylinderTrackingLevel
    {
        InOutOnly = 1,
        AllTransactions = 2
    }
}
