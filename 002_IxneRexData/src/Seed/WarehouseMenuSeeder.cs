/*
 * Builds a two-level warehouse menu under the "MOD_WH" entry, which this seeder does not create.
 * First come three groups for masters, transactions and reports, then the pages inside each group.
 * Every entry goes through AddOrUpdateAsync and is identified by its menu code. Sort orders start
 * again at 10 under each parent, so they only rank entries among siblings.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public class WarehouseMenuSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // The three group entries are written before any entry that names them as parent.
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_MASTERS", "Warehouse Master", "MOD_WH", "/Warehouse/Masters", "fa-solid fa-database", 10, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_TRANSACTIONS", "Warehouse Transactions", "MOD_WH", "/Warehouse/Transactions", "fa-solid fa-right-left", 20, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_REPORTS", "Warehouse Reports", "MOD_WH", "/Warehouse/Reports", "fa-solid fa-chart-column", 30, isSystem: true);
        // The master pages share one create route and differ only in the level query value. For
        // example, "Rack" opens /Warehouse/Masters/Create?level=Rack. Orders 10 to 60 go from
        // warehouse down to bin, and storage type comes last at 70.
        await MenuSeedHelper.AddOrUpdateAsync(context, "WAREHOUSE", "Warehouse", "WH_MASTERS", "/Warehouse/Masters/Create?level=Warehouse", "fa-solid fa-warehouse", 10, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_LOCATION", "Location", "WH_MASTERS", "/Warehouse/Masters/Create?level=Location", "fa-solid fa-location-dot", 20, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_ZONE", "Zone", "WH_MASTERS", "/Warehouse/Masters/Create?level=Zone", "fa-solid fa-border-all", 30, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_AISLE", "Aisle", "WH_MASTERS", "/Warehouse/Masters/Create?level=Aisle", "fa-solid fa-road", 40, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_RACK", "Rack", "WH_MASTERS", "/Warehouse/Masters/Create?level=Rack", "fa-solid fa-layer-group", 50, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_BIN", "Bin", "WH_MASTERS", "/Warehouse/Masters/Create?level=Bin", "fa-solid fa-box", 60, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_STORAGE_TYPE", "Storage Type", "WH_MASTERS", "/Warehouse/Masters/Create?level=StorageType", "fa-solid fa-temperature-half", 70, isSystem: true);
        // Transaction pages sit under WH_TRANSACTIONS and report pages under WH_REPORTS. Each
        // group numbers its own pages from 10 in steps of 10.
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_CARGO_INWARD", "Cargo Inward", "WH_TRANSACTIONS", "/Warehouse/Transactions/CargoInward", "fa-solid fa-truck-ramp-box", 10, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_CARGO_SHIFTING", "Cargo Shifting", "WH_TRANSACTIONS", "/Warehouse/Transactions/CargoShifting", "fa-solid fa-arrows-left-right-to-line", 20, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_STOCK_REPORT", "Warehouse Stock", "WH_REPORTS", "/Warehouse/Reports/Stock", "fa-solid fa-boxes-stacked", 10, isSystem: true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "WH_MOVEMENT_REPORT", "Cargo Movement", "WH_REPORTS", "/Warehouse/Reports/Movement", "fa-solid fa-route", 20, isSystem: true);
    }
}
