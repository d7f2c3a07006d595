/*
 * Stores one barcode string for an item, with its symbology, an optional unit and the quantity one
 * scan stands for.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvItemBarcode : BaseEntity
    {
        public long InvItemBarcodeId { get; set; }

        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        /// <summary>
        /// Unit is optional, so a barcode may stand for the item without naming a unit.
        /// </summary>
        public long? InvUnitId { get; set; }
        public InvUnit? Unit { get; set; }

        public string Barcode { get; set; } = string.Empty;

        public BarcodeType BarcodeType { get; set; }

        /// <summary>
        /// Defaults to 1, so each scan counts as one unit unless a pack size is set.
        /// </summary>
        public decimal PackingQuantity { get; set; } = 1;

        public bool IsDefault { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }
    }
}
