/*
 * Runs the business module menu sync, then the ancestor permission pass, awaiting each in that
 * order.
 */
using IxneRex.Core.Extensions;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public class MenuBusinessModuleSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        await BusinessModuleMenuSync.SyncAllAsync(context);
        await BusinessModuleMenuSync.EnsureAncestorPermissionsAsync(context);
    }
}
