/*
 * Registers the administration screens as menu entries under the ADMIN parent code. Each screen
 * gets one MenuSeedHelper.AddOrUpdateAsync call with its code, title, route, icon class, an
 * ordering number and two flags. The calls are awaited one after another because a DbContext does
 * not support concurrent operations. This method does not call SaveChangesAsync itself.
 */
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public static class AdministrationMenuSeeder
{
    public static async Task SeedAsync(ErpDbContext context)
    {
        // The ordering numbers rise down the list with gaps, so ROLE_BRANCH_ACCESS at 25 sits
        // between BRANCH at 20 and FINYEAR at 30.
        await MenuSeedHelper.AddOrUpdateAsync(context, "COMPANY", "Company", "ADMIN", "/Administration/Company/Index", "fa-solid fa-building", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BRANCH", "Branch", "ADMIN", "/Administration/Branch/Index", "fa-solid fa-code-branch", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ROLE_BRANCH_ACCESS", "Role Branch Access", "ADMIN", "/Administration/RoleBranchAccess/Index", "fa-solid fa-building-lock", 25, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "FINYEAR", "Financial Year", "ADMIN", "/Administration/FinancialYear/Index", "fa-solid fa-calendar-days", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "ROLE", "Role", "ADMIN", "/Administration/Role/Index", "fa-solid fa-user-shield", 40, true, true);

        await MenuSeedHelper.AddOrUpdateAsync(context, "USER", "User", "ADMIN", "/Administration/User/Index", "fa-solid fa-users", 50, true, true);
        // MENU is the only entry that passes false for both flags, and it shares its route with
        // PERMISSION below.
        await MenuSeedHelper.AddOrUpdateAsync(context, "MENU", "Menu", "ADMIN", "/Administration/Permission/Index", "fa-solid fa-bars", 60, false, false);
        await MenuSeedHelper.AddOrUpdateAsync(context, "PERMISSION", "User Permissions", "ADMIN", "/Administration/Permission/Index", "fa-solid fa-key", 70, true, true);

        await MenuSeedHelper.AddOrUpdateAsync(context, "NUMBERSERIES", "Number Series", "ADMIN", "/Administration/NumberSeries/Index", "fa-solid fa-hashtag", 80, true, true);

        await MenuSeedHelper.AddOrUpdateAsync(context, "BUSINESS_MODULE", "Business Modules", "ADMIN", "/Administration/BusinessModules/Index", "fa-solid fa-cubes", 85, true, true);

        // GLOBALCONFIG at 95 follows BUSINESS_MODULE at 85, which leaves 90 unused.
        await MenuSeedHelper.AddOrUpdateAsync(context, "GLOBALCONFIG", "Global Configuration", "ADMIN", "/Administration/GlobalConfiguration/Index", "fa-solid fa-sliders-h", 95, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "BRANCHCONFIG", "Branch Configuration", "ADMIN", "/Administration/BranchConfiguration/Index", "fa-solid fa-sliders", 100, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "GSTINTEGRATION", "GST Integration", "ADMIN", "/Administration/GstIntegration/Index", "fa-solid fa-cloud-arrow-up", 110, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "TALLYINTEGRATION", "Tally Integration", "ADMIN", "/Administration/TallyIntegration/Index", "fa-solid fa-right-left", 120, true, true);
    }
}
