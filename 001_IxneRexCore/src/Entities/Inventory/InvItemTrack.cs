/*
 * Holds one tracked stock unit or group per item and godown at a given ItemTrackLevel, keyed by a
 * TrackId string. It carries an optional serial, batch, expiry, source purchase, status and label
 * payload.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvItemTrack : BaseEntity
    {
        public long InvItemTrackId { get; set; }

        public long BranchId { get; set; }

        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        public ItemTrackLevel TrackLevel { get; set; }

        /// <summary>
        /// TrackId is never null (defaults to an empty string); nothing here makes it unique.
        /// </summary>
        public string TrackId { get; set; } = string.Empty;

        public string? SerialNo { get; set; }

        public string? BatchNo { get; set; }

        /// <summary>
        /// Expiry is a DateOnly, so it carries no time of day.
        /// </summary>
        public DateOnly? ExpiryDate { get; set; }

        public long InvGodownId { get; set; }
        public InvGodown Godown { get; set; } = null!;

        /// <summary>
        /// Defaults to InStock, the same as InvItemSerial.
        /// </summary>
        public SerialStockStatus Status { get; set; } = SerialStockStatus.InStock;

        /// <summary>
        /// Optional link to the purchase that brought the stock in.
        /// </summary>
        public long? AccPurchaseId { get; set; }
        public AccPurchase? Purchase { get; set; }

        public string? QrPayload { get; set; }

        public string? Remarks { get; set; }
    }
}
