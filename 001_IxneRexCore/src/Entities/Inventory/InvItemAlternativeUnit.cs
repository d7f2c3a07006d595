/*
 * Links an item to an extra unit of measure with a conversion factor, default purchase/sales
 * markers, display decimals and per-use permissions.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvItemAlternativeUnit : BaseEntity
    {
        public long InvItemAlternativeUnitId { get; set; }

        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        public long AlternativeUnitId { get; set; }
        public InvUnit AlternativeUnit { get; set; } = null!;

        /// <summary>
        /// Starts at 1 rather than 0, so an unset factor leaves quantities unchanged instead of
        /// zeroing them.
        /// </summary>
        public decimal ConversionFactor { get; set; } = 1m;

        /// <summary>
        /// Default purchase/sales markers are plain flags; nothing here keeps them unique per item.
        /// </summary>
        public bool IsDefaultPurchaseUnit { get; set; }

        public bool IsDefaultSalesUnit { get; set; }

        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Purchase, sales and transfer use are allowed by default and must be turned off
        /// explicitly.
        /// </summary>
        public bool AllowPurchase { get; set; } = true;

        public bool AllowSales { get; set; } = true;

        public bool AllowStockTransfer { get; set; } = true;

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }
    }
}
