/*
 * Builds the Logistics menu tree under the MOD_LOG module by calling
 * MenuSeedHelper.AddOrUpdateAsync once per node, awaiting each call before the next. Top-level
 * groups sit directly under MOD_LOG, and leaf pages are attached to those groups through the
 * parent code argument. Each parent node is written by an earlier call than any of its children.
 * Every call passes true for both trailing flags.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

/// <summary>
/// Implements ISeeder, so it exposes the same SeedAsync(ErpDbContext) entry point as the number
/// series seeders.
/// </summary>
public class LogisticsMenuSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // Configuration is the only top-level Logistics node with a real page; Masters, Export and
        // Import use "#" as the URL because they only group child entries.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_CONFIGURATION", "Configuration", "MOD_LOG", "/Logistics/Configuration/Index", "fa-solid fa-gears", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_MASTERS", "Masters", "MOD_LOG", "#", "fa-solid fa-database", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_EXPORT", "Export", "MOD_LOG", "#", "fa-solid fa-arrow-up-from-bracket", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_IMPORT", "Import", "MOD_LOG", "#", "fa-solid fa-arrow-down-to-bracket", 40, true, true);
        // The sort order restarts at 10 for each parent, so it ranks a node only among its
        // siblings; Destinations (10) comes before Freight Rates (20) within LOG_MASTERS.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_DESTINATION", "Destinations", "LOG_MASTERS", "/Logistics/Masters/Destination/Index", "fa-solid fa-location-dot", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_FREIGHT_RATE", "Freight Rates", "LOG_MASTERS", "/Logistics/Masters/FreightRate/Index", "fa-solid fa-indian-rupee-sign", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_CONTAINER", "Containers", "LOG_MASTERS", "/Logistics/Masters/Container/Index", "fa-solid fa-box", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_EXPORT_INWARD", "Inward Cargo", "LOG_EXPORT", "/Logistics/Export/InwardCargo/Index", "fa-solid fa-truck-ramp-box", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_EXPORT_SHIPMENT", "Shipments", "LOG_EXPORT", "/Logistics/Export/Shipment/Index", "fa-solid fa-ship", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_EXPORT_OUTWARD", "Outward Cargo", "LOG_EXPORT", "/Logistics/Export/OutwardCargo/Index", "fa-solid fa-truck-moving", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_IMPORT_CARGO", "Import Cargo", "LOG_IMPORT", "/Logistics/Import/ImportCargo/Index", "fa-solid fa-boxes-packing", 10, true, true);
        // Shipping Lines and Vessels join LOG_MASTERS after the Export and Import nodes in call
        // order, but their sort values 40 and 50 place them after Containers (30) within that
        // group.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_SHIPPING_LINE", "Shipping Lines", "LOG_MASTERS", "/Logistics/Masters/ShippingLine/Index", "fa-solid fa-building", 40, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_VESSEL", "Vessels", "LOG_MASTERS", "/Logistics/Masters/Vessel/Index", "fa-solid fa-sailboat", 50, true, true);
        // Transactions (50) and Reports (60) are further "#" groups under MOD_LOG, ordered after
        // Import (40); their children follow below.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_TRANSACTIONS", "Transactions", "MOD_LOG", "#", "fa-solid fa-file-invoice-dollar", 50, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_REPORTS", "Reports", "MOD_LOG", "#", "fa-solid fa-chart-bar", 60, true, true);
        // Charges and Tracking hang under LOG_TRANSACTIONS, which is written by the call just
        // above.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_CHARGES", "Charges", "LOG_TRANSACTIONS", "/Logistics/Transactions/Charges/Index", "fa-solid fa-indian-rupee-sign", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_TRACKING", "Tracking", "LOG_TRANSACTIONS", "/Logistics/Transactions/Tracking/Index", "fa-solid fa-route", 20, true, true);
        // The four report pages share the LOG_REPORTS parent and are numbered 10 to 40 in steps of
        // ten.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_RPT_SHIPMENT_SUMMARY", "Shipment Summary", "LOG_REPORTS", "/Logistics/Reports/ShipmentSummary/Index", "fa-solid fa-ship", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_RPT_CARGO_REGISTER", "Cargo Register", "LOG_REPORTS", "/Logistics/Reports/CargoRegister/Index", "fa-solid fa-truck-ramp-box", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_RPT_FREIGHT_REVENUE", "Freight Revenue / Cost", "LOG_REPORTS", "/Logistics/Reports/FreightRevenueCost/Index", "fa-solid fa-indian-rupee-sign", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOG_RPT_CONTAINER_TRACKING", "Container Tracking", "LOG_REPORTS", "/Logistics/Reports/ContainerTracking/Index", "fa-solid fa-box", 40, true, true);
    }
}
