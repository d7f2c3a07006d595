/*
 * Holds one record of on/off switches for inventory features, keyed by its own id and tagged with
 * a BranchId. It has no logic: every member is a plain get/set property, so defaults come only
 * from initializers, and enforcing any switch is up to whatever code reads the record.
 */
using IxneRex.Core.Entities.Common;

namespace IxneRex.Core.Entities.Inventory
{
    public class InvFeatureSettings : BaseEntity
    {
        /// <summary>
        /// Primary identifier of the settings record.
        /// </summary>
        public long InvFeatureSettingsId { get; set; }

        /// <summary>
        /// Branch the switches belong to; the record itself does not stop two records from sharing
        /// a BranchId.
        /// </summary>
        public long BranchId { get; set; }

        /// <summary>
        /// Every flag from here through EnableSerialScanInStockTransfer has no initializer, so a
        /// freshly constructed instance has all of them false until they are set.
        /// </summary>
        public bool EnablePartNumbers { get; set; }

        public bool EnableMultipleUnits { get; set; }

        public bool EnableBarcodes { get; set; }

        public bool EnableBarcodePrinting { get; set; }

        public bool EnableLocations { get; set; }

        public bool EnableRacks { get; set; }

        public bool EnableBatchTracking { get; set; }

        public bool EnableExpiryTracking { get; set; }

        public bool EnableSerialNumberTracking { get; set; }

        public bool EnableNegativeStock { get; set; }

        public bool EnableMultiplePriceLevels { get; set; }

        public bool EnablePriceHistory { get; set; }

        public bool EnableItemDiscount { get; set; }

        public bool EnableMinimumStock { get; set; }

        public bool EnableMaximumStock { get; set; }

        public bool EnableReorderLevel { get; set; }

        public bool EnableManufacturingDate { get; set; }

        public bool EnableWarrantyTracking { get; set; }

        public bool EnableItemDimensions { get; set; }

        public bool EnableItemWeight { get; set; }

        public bool EnableFreeQuantity { get; set; }

        public bool EnableStockReservation { get; set; }

        public bool EnableStockApproval { get; set; }

        /// <summary>
        /// Four separate serial-scan switches, one for each document kind named (purchase, sales,
        /// returns, stock transfer), so each can be turned on independently.
        /// </summary>
        public bool EnableSerialScanInPurchase { get; set; }

        public bool EnableSerialScanInSales { get; set; }

        public bool EnableSerialScanInReturns { get; set; }

        public bool EnableSerialScanInStockTransfer { get; set; }

        /// <summary>
        /// Every flag from here to the end of the class is initialized to true, so a new instance
        /// starts with these features on and they must be cleared explicitly.
        /// </summary>
        public bool EnableItemGroups { get; set; } = true;

        public bool EnableItemCategories { get; set; } = true;

        public bool EnableBrands { get; set; } = true;

        public bool EnableGodowns { get; set; } = true;

        public bool EnableOpeningStock { get; set; } = true;

        public bool EnableMrp { get; set; } = true;

        public bool EnableHsnSac { get; set; } = true;

        public bool EnableGst { get; set; } = true;

        public bool EnableUom { get; set; } = true;

        /// <summary>
        /// The two auto-on-scan flags and AllowManualSerialEntry are stored values only; nothing
        /// here ties them to EnableSerialScanIn* being true.
        /// </summary>
        public bool AutoAddItemOnSerialScan { get; set; } = true;

        public bool AutoIncreaseQuantityOnSerialScan { get; set; } = true;

        public bool AllowManualSerialEntry { get; set; } = true;

        public bool EnableInterBranchStockCheck { get; set; } = true;

        public bool EnableTransferIndent { get; set; } = true;

        public bool EnableIndentApproval { get; set; } = true;

        public bool EnableSerialReservation { get; set; } = true;

        public bool ShowOtherBranchQuantity { get; set; } = true;

        public bool ShowOtherBranchGodown { get; set; } = true;

        public bool AllowIndentFromSalesEntry { get; set; } = true;

        /// <summary>
        /// IsActive also defaults to true, like the flags above it.
        /// </summary>
        public bool IsActive { get; set; } = true;
    }
}
