/*
 * Serial transaction kinds numbered 1 to 14. The production consume, receipt and reversal kinds
 * sit at 12 to 14, after the stock, sale, service, scrap and restore kinds.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum SerialTransactionType
    {
        OpeningStock       = 1,

        Purchase           = 2,

        PurchaseReturn     = 3,

        Sale               = 4,

        SalesReturn        = 5,

        StockTransfer      = 6,

        Adjustment         = 7,

        ServiceOut         = 8,

        ServiceReturn      = 9,

        Scrap              = 10,

        PurchaseRestore    = 11,

        ProductionConsume  = 12,

        ProductionReceipt  = 13,

        ProductionReversal = 14
    }
}
