/*
 * Creates the six top-level menu entries, each with a null parent code and ordering numbers from
 * 10 to 60 in steps of 10. Other seeders hang entries from these codes, such as REPORTS and
 * TRANSACTIONS.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public static class RootMenuSeeder
{
    public static async Task SeedAsync(ErpDbContext context)
    {
        // Dashboard is the only root entry with a page path; the other five pass "#".
        await MenuSeedHelper.AddOrUpdateAsync(context, "DASHBOARD", "Dashboard", null, "/", "fa-solid fa-gauge-high", 10);
        await MenuSeedHelper.AddOrUpdateAsync(context, "MASTERS", "Masters", null, "#", "fa-solid fa-folder-open", 20);
        await MenuSeedHelper.AddOrUpdateAsync(context, "TRANSACTIONS", "Transactions", null, "#", "fa-solid fa-right-left", 30);
        await MenuSeedHelper.AddOrUpdateAsync(context, "REPORTS", "Reports", null, "#", "fa-solid fa-chart-column", 40);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ADMIN", "Administration", null, "#", "fa-solid fa-gears", 50);
        await MenuSeedHelper.AddOrUpdateAsync(context, "UTILITIES", "Utilities", null, "#", "fa-solid fa-screwdriver-wrench", 60);
    }
}
