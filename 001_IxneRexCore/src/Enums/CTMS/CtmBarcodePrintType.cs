/*
 * Barcode print modes: single, reprint or bulk, numbered 1 to 3.
 */
namespace IxneRex.Core.Enums.CTMS
{
    public enum CtmBarcodePrintType
    {
        Single = 1,
        Reprint = 2,
        Bulk = 3
    }
}
