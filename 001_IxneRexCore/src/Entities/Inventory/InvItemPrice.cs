/*
 * Holds one price for an item in a given unit and price type, with optional minimum/maximum rates
 * and discounts, a validity window and a tax-inclusive flag.
 */
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums.Inventory;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvItemPrice : BaseEntity
    {
        public long InvItemPriceId { get; set; }

        public long BranchId { get; set; }

        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        public long InvUnitId { get; set; }
        public InvUnit Unit { get; set; } = null!;

        public ItemPriceType PriceType { get; set; }

        public decimal Rate { get; set; }

        /// <summary>
        /// Min/max bounds and both discount forms are nullable, so "not set" is kept apart from
        /// zero.
        /// </summary>
        public decimal? MinimumRate { get; set; }

        public decimal? MaximumRate { get; set; }

        public decimal? DiscountPercentage { get; set; }

        public decimal? DiscountAmount { get; set; }

        /// <summary>
        /// EffectiveFrom is required while EffectiveTo is nullable, so each row has a start date
        /// but may have no end date.
        /// </summary>
        public DateTime EffectiveFrom { get; set; }

        public DateTime? EffectiveTo { get; set; }

        /// <summary>
        /// Marks whether Rate already includes tax; defaults to false.
        /// </summary>
        public bool IsTaxInclusive { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }
    }
}
