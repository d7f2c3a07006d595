/*
 * Indent states from Draft (0) to Closed (10). Each partial state sits just before its full state;
 * for example, PartiallyReceived is 7 and Received is 8.
 */
namespace IxneRex.Core.Enums.Inventory
{
    public enum StockTransferIndentStatus
    {
        Draft               = 0,

        Submitted           = 1,

        PartiallyApproved   = 2,

        Approved            = 3,

        Rejected            = 4,

        PartiallyTransferred = 5,

        Transferred         = 6,

        PartiallyReceived   = 7,

        Received            = 8,

        Cancelled           = 9,

        Closed              = 10
    }
}
