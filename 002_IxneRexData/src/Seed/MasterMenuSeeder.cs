/*
 * Writes the shared Accounts and Inventory master menu entries through
 * MenuSeedHelper.AddOrUpdateAsync, one awaited call per node. Group nodes MOD_ACC and MOD_INV get
 * "#" placeholder children, and master pages hang from those children or from a MASTERS parent.
 * Unlike the ISeeder classes, it is a static class, so it is called as
 * MasterMenuSeeder.SeedAsync(context) with no instance. Several MASTERS entries pass false for
 * both trailing flags while the rest pass true.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public static class MasterMenuSeeder
{
    /// <summary>
    /// The first two calls create the ACCOUNTS and INVENTORY_ITEMS parents before any child that
    /// names them as parent code.
    /// </summary>
    public static async Task SeedAsync(ErpDbContext context)
    {
        await MenuSeedHelper.AddOrUpdateAsync(context, "ACCOUNTS", "Accounts", "MOD_ACC", "#", "fa-solid fa-book-open", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "INVENTORY_ITEMS", "Item Master", "MOD_INV", "#", "fa-solid fa-box", 10, true, true);

        // Ledgers and Account Groups point under /Masters, while Cost Centres and Budgets point
        // under /Accounts, though all four sit beneath ACCOUNTS.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LEDGER", "Ledgers", "ACCOUNTS", "/Masters/AccLedgers/Index", "fa-solid fa-users", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ACC_GROUP", "Account Groups", "ACCOUNTS", "/Masters/AccGroups/Index", "fa-solid fa-truck", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "COST_CENTRE", "Cost Centres", "ACCOUNTS", "/Accounts/CostCentres/Index", "fa-solid fa-sitemap", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BUDGET", "Budgets", "ACCOUNTS", "/Accounts/Budgets/Index", "fa-solid fa-chart-pie", 40, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ACCOUNTING_CONFIG", "Accounting Configuration", "MOD_ACC", "/Accounts/Configuration/Index", "fa-solid fa-sliders", 40, true, true);
        // Inventory children start at sort 30 and rise by ten to 80 for Godowns.
        await MenuSeedHelper.AddOrUpdateAsync(context, "ITEMGROUP", "Inventory Item Groups", "INVENTORY_ITEMS", "/Inventory/ItemGroups", "fa-solid fa-layer-group", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ITEMCATEGORY", "Inventory Item Categories", "INVENTORY_ITEMS", "/Inventory/ItemCategories", "fa-solid fa-tags", 40, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BRAND", "Inventory Brands", "INVENTORY_ITEMS", "/Inventory/Brands", "fa-solid fa-copyright", 50, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "UOM", "Inventory Units", "INVENTORY_ITEMS", "/Inventory/Units", "fa-solid fa-ruler", 60, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ITEMS", "Inventory Items", "INVENTORY_ITEMS", "/Inventory/Items", "fa-solid fa-box", 70, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "GODOWN", "Godowns", "INVENTORY_ITEMS", "/Inventory/Godowns", "fa-solid fa-warehouse", 80, true, true);
        // Locations, racks and opening stock attach to MASTERS rather than INVENTORY_ITEMS and
        // pass false for both trailing flags.
        await MenuSeedHelper.AddOrUpdateAsync(context, "LOCATION", "Godown Locations", "MASTERS", "/Inventory/Locations", "fa-solid fa-location-dot", 90, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "RACK", "Racks and Bins", "MASTERS", "/Inventory/Racks", "fa-solid fa-boxes-stacked", 100, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "OPENING_STOCK", "Inventory Opening Stock", "MASTERS", "/Inventory/OpeningStock", "fa-solid fa-box-open", 110, false, false);
        // Inventory Configuration sits directly under MOD_INV at sort 20, after the
        // INVENTORY_ITEMS group (10).
        await MenuSeedHelper.AddOrUpdateAsync(context, "INV_SETTINGS", "Inventory Configuration", "MOD_INV", "/Inventory/Configuration", "fa-solid fa-sliders", 20, true, true);
        // Warehouse Management, at sort 75, is the one MASTERS entry here that passes true for
        // both flags.
        await MenuSeedHelper.AddOrUpdateAsync(context, "WAREHOUSE", "Warehouse Management", "MASTERS", "/Warehouse/Masters", "fa-solid fa-warehouse", 75, true, true);
        // Tax and Currency use high sort values (910, 920), so they rank after every other MASTERS
        // entry written here.
        await MenuSeedHelper.AddOrUpdateAsync(context, "TAX", "Tax", "MASTERS", "/Masters/Tax/Index", "fa-solid fa-percent", 910, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "CURRENCY", "Currency", "MASTERS", "/Masters/Currency/Index", "fa-solid fa-coins", 920, false, false);
    }
}
