/*
 * Records an opening stock entry for one item per financial year, branch and godown, with optional
 * location and rack. It holds the entered quantity, unit and conversion factor together with a
 * base quantity, rate, value and batch/serial details.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvItemOpeningStock : BaseEntity
    {
        public long InvItemOpeningStockId { get; set; }

        public long BranchId { get; set; }

        public long AccFinancialYearId { get; set; }
        /// <summary>
        /// Fully qualified type name because this file does not import the Accounts namespace.
        /// </summary>
        public IxneRex.Core.Entities.Accounts.AccFinancialYear FinancialYear { get; set; } = null!;

        public long InvItemId { get; set; }
        public InvItem Item { get; set; } = null!;

        public long InvGodownId { get; set; }
        public InvGodown Godown { get; set; } = null!;

        /// <summary>
        /// Location and rack are optional, so stock can be opened at godown level only.
        /// </summary>
        public long? InvLocationId { get; set; }
        public InvLocation? Location { get; set; }

        public long? InvRackId { get; set; }
        public InvRack? Rack { get; set; }

        public long InvUnitId { get; set; }
        public InvUnit Unit { get; set; } = null!;

        public decimal Quantity { get; set; }

        /// <summary>
        /// Defaults to 1, so an entry in the base unit needs no factor.
        /// </summary>
        public decimal ConversionFactor { get; set; } = 1m;

        /// <summary>
        /// Stored next to Quantity and ConversionFactor; nothing in this class derives it, so the
        /// code that sets these must keep them consistent.
        /// </summary>
        public decimal BaseQuantity { get; set; }

        public decimal Rate { get; set; }

        /// <summary>
        /// StockValue is a stored figure and is not recomputed from Quantity and Rate here.
        /// </summary>
        public decimal StockValue { get; set; }

        public string? BatchNo { get; set; }

        public DateTime? ManufacturingDate { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public string? SerialNo { get; set; }

        public string? ReferenceNo { get; set; }

        public DateTime OpeningDate { get; set; }

        /// <summary>
        /// IsPosted has no initializer, so new entries start unposted.
        /// </summary>
        public bool IsPosted { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }
    }
}
