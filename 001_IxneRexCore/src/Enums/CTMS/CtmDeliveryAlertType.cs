/*
 * Delivery alert reasons numbered 1 to 4, with Other as the catch-all.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmDeliveryAlertType
    {
        Overdue = 1,
        Missing = 2,
        Damaged = 3,
        Other = 4
    }
}
