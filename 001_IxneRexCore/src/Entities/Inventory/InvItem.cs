/*
 * Describes an inventory item master: its identity, classification, units, posting ledgers, tax
 * data, stock-control switches and reorder figures, plus child collections for part numbers,
 * barcodes, prices, alternative units, opening stock and serial units. Foreign-key ids sit next to
 * their navigation properties. Nullable ids (category, brand, ledgers) mark optional links, while
 * non-nullable group and base-unit ids mean every item carries a value for them. All child
 * collections start as empty lists, so a new item can take children straight away.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Common;
using IxneRex.Core.Enums;
using IxneRex.Core.Enums.Inventory;
namespace IxneRex.Core.Entities.Inventory
{
    public class InvItem : BaseEntity
    {
        public long InvItemId { get; set; }

        public long BranchId { get; set; }

        public string ItemCode { get; set; } = string.Empty;

        public string ItemName { get; set; } = string.Empty;

        public string? AliasName { get; set; }

        public string? PrintName { get; set; }

        public ItemType ItemType { get; set; }

        /// <summary>
        /// Non-nullable, unlike category and brand below, so every item holds a group id even when
        /// the ItemGroup navigation is not loaded.
        /// </summary>
        public long InvItemGroupId { get; set; }

        public InvItemGroup? ItemGroup { get; set; }

        public long? InvItemCategoryId { get; set; }

        public InvItemCategory? Category { get; set; }

        public long? InvBrandId { get; set; }

        public InvBrand? Brand { get; set; }

        /// <summary>
        /// Base unit id is required; the alternative units and opening stock rows elsewhere each
        /// carry their own unit and conversion factor.
        /// </summary>
        public long BaseUnitId { get; set; }

        public InvUnit? BaseUnit { get; set; }

        /// <summary>
        /// Item-level ledgers are optional; InvItemGroup carries the same pair of ledger fields.
        /// </summary>
        public long? PurchaseLedgerId { get; set; }

        public AccLedger? PurchaseLedger { get; set; }

        public long? SalesLedgerId { get; set; }

        public AccLedger? SalesLedger { get; set; }

        public string? HsnSacCode { get; set; }

        /// <summary>
        /// GST rate kept as a decimal on the item; TaxCalculationType sets how it is applied.
        /// </summary>
        public decimal GstRate { get; set; }

        public TaxCalculationType TaxCalculationType { get; set; }

        // Mandatory Stock Master Features
        public bool MaintainStock { get; set; } = true;

        public bool AllowNegativeStock { get; set; }

        /// <summary>
        /// Batch, expiry and serial tracking each have their own TrackingMode, so one item can
        /// track serials without tracking batches.
        /// </summary>
        public TrackingMode BatchTrackingMode { get; set; }

        public TrackingMode ExpiryTrackingMode { get; set; }

        public TrackingMode SerialNumberTrackingMode { get; set; }

        public bool AutoGenerateSerialNumber { get; set; }

        public bool TrackWarrantyBySerial { get; set; }

        public bool EnableMultipleUnits { get; set; }

        public bool EnableBarcodes { get; set; }

        public bool EnableMultiplePrices { get; set; }

        public bool EnableReorderControl { get; set; }

        /// <summary>
        /// Minimum, maximum, reorder level and reorder quantity are plain decimals defaulting to 0,
        /// and nothing here checks that MinimumStock &lt;= ReorderLevel &lt;= MaximumStock.
        /// </summary>
        public decimal MinimumStock { get; set; }

        public decimal MaximumStock { get; set; }

        public decimal ReorderLevel { get; set; }

        public decimal ReorderQuantity { get; set; }

        public bool IsActive { get; set; } = true;

        public string? Remarks { get; set; }

        public DateTime? TallyLastExportedOn { get; set; }

        /// <summary>
        /// Optional one-to-one extra details; InvItemAddl points back with InvItemId.
        /// </summary>
        public InvItemAddl? AdditionalInfo { get; set; }

        /// <summary>
        /// Child collections are initialized empty, so adding to them before saving needs no null
        /// check.
        /// </summary>
        public ICollection<InvPartNo> PartNumbers { get; set; } = new List<InvPartNo>();

        public ICollection<InvItemBarcode> Barcodes { get; set; } = new List<InvItemBarcode>();

        public ICollection<InvItemPrice> Prices { get; set; } = new List<InvItemPrice>();

        public ICollection<InvItemAlternativeUnit> AlternativeUnits { get; set; } = new List<InvItemAlternativeUnit>();

        public ICollection<InvItemOpeningStock> OpeningStocks { get; set; } = new List<InvItemOpeningStock>();

        public ICollection<InvItemSerial> Serials { get; set; } = new List<InvItemSerial>();
    }
}
