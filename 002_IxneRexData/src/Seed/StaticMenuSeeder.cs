using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

/// <summary>
/// Runs the static menu seeders, root menus first, so that the seeding run includes them.
/// </summary>
public class StaticMenuSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        await RootMenuSeeder.SeedAsync(context);
        await AdministrationMenuSeeder.SeedAsync(context);
        await MasterMenuSeeder.SeedAsync(context);
        await TransactionMenuSeeder.SeedAsync(context);
        await ReportMenuSeeder.SeedAsync(context);
        await UtilityMenuSeeder.SeedAsync(context);
    }
}
