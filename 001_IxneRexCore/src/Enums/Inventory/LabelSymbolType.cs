/*
 * Label symbols. QrCode is zero here but four in BarcodeType.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum LabelSymbolType
    {
        QrCode      = 0,

        Code128     = 1
    }
}
