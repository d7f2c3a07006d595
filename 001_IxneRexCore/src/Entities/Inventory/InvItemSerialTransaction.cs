/*
 * Records one movement or state change of a serial unit: its type, an optional voucher link, date,
 * source and target godowns, party and reference.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
    // Audit history for every movement or state change of a serial-numbered unit
    public class InvItemSerialTransaction : BaseEntity
    {
        public long InvItemSerialTransactionId { get; set; }

        public long BranchId { get; set; }

        public long InvItemSerialId { get; set; }
        public InvItemSerial ItemSerial { get; set; } = null!;

        /// <summary>
        /// Carries the item id as well as the serial id, so history can be filtered by item without
        /// joining through InvItemSerial.
        /// </summary>
        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        public SerialTransactionType TransactionType { get; set; }

        /// <summary>
        /// Voucher ids are optional, so a change of state with no voucher can still be logged.
        /// </summary>
        public long? VoucherId { get; set; }

        public long? VoucherDetailId { get; set; }

        public DateTime TransactionDate { get; set; }

        /// <summary>
        /// Godown ids are plain values with no navigation properties; either may be null, depending
        /// on the movement.
        /// </summary>
        public long? FromGodownId { get; set; }

        public long? ToGodownId { get; set; }

        public long? PartyLedgerId { get; set; }

        public string? ReferenceNo { get; set; }

        public string? Remarks { get; set; }
    }
}
