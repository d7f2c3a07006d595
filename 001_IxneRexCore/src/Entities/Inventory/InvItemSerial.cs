/*
 * Tracks a single serial-numbered unit: which item it is, its identifying numbers, where it sits,
 * its stock status, its warranty dates and any reservation. Its history is kept as
 * InvItemSerialTransaction rows in Transactions.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
    // Represents a single serial-numbered physical unit of an inventory item
    public class InvItemSerial : BaseEntity
    {
        public long InvItemSerialId { get; set; }

        public long BranchId { get; set; }

        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        /// <summary>
        /// The primary serial defaults to an empty string and is never null; the other serial forms
        /// below are optional.
        /// </summary>
        public string SerialNo { get; set; } = string.Empty;
        public string? ManufacturerSerialNo { get; set; }

        public string? InternalSerialNo { get; set; }

        public string? SerialBarcode { get; set; }

        /// <summary>
        /// Godown, location and rack are all nullable, so a unit that is not in stock can have no
        /// position.
        /// </summary>
        public long? InvGodownId { get; set; }
        public InvGodown? Godown { get; set; }

        public long? InvLocationId { get; set; }
        public InvLocation? Location { get; set; }

        public long? InvRackId { get; set; }
        public InvRack? Rack { get; set; }

        /// <summary>
        /// New serial units start as InStock unless given another status.
        /// </summary>
        public SerialStockStatus Status { get; set; } = SerialStockStatus.InStock;

        public DateTime? WarrantyStartDate { get; set; }

        public DateTime? WarrantyExpiryDate { get; set; }

        public int? WarrantyPeriodMonths { get; set; }

        /// <summary>
        /// Reservation target branch, ledger and voucher, plus an expiry time; all nullable, so an
        /// unreserved unit leaves them all null.
        /// </summary>
        public long? ReservedForBranchId { get; set; }

        public long? ReservedForLedgerId { get; set; }

        public long? ReservedForVoucherId { get; set; }

        public DateTime? ReservationExpiry { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }

        /// <summary>
        /// History rows for this unit; the list starts empty.
        /// </summary>
        public ICollection<InvItemSerialTransaction> Transactions { get; set; } = new List<InvItemSerialTransaction>();
    }
}
