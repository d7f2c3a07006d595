/*
 * Barcode symbologies. Code128 is zero and therefore the default.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum BarcodeType
    {
        Code128 =   0,

        Ean13   =   1,

        Ean8    =   2,

        Upc     =   3,

        QrCode  =   4
    }
}
