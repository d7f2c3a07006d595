/*
 * Pending or invoiced. Zero is unnamed, so an unset value is neither state.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmInvoiceStatus
    {
        Pending = 1,
        Invoiced = 2,
    }
}
