/*
 * Checks that startup seeding fills a new database and that running the seeder a second time adds
 * nothing. Row counts of twelve core tables are taken after startup, all must be above zero, and
 * they must match again after IDbSeeder runs once more in its own scope. No menu code may appear
 * twice after the rerun.
 */
using IxneRex.Data.Context;
using IxneRex.Data.Seed;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace IxneRex.Tests;

public class StartTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _factory;

    public StartTests(ErpFactory factory) => _factory = factory;

    [Fact]
    public async Task Start_seeds_a_new_database_once()
    {
        async Task<int[]> CountAsync() => await _factory.DbAsync(async db => new[]
        {
            await db.AdmCompanies.CountAsync(), await db.AdmBranches.CountAsync(), await db.AdmFinancialYears.CountAsync(),
            await db.AdmRoles.CountAsync(), await db.AdmUsers.CountAsync(), await db.AdmBusinessModules.CountAsync(),
            await db.AdmMenus.CountAsync(), await db.AdmRoleMenuPermissions.CountAsync(), await db.AdmRoleBranchAccess.CountAsync(),
            await db.AccGroups.CountAsync(), await db.AdmNumberSeries.CountAsync(), await db.InvItemGroups.CountAsync()
        });

        var first = await CountAsync();
        Assert.All(first, count => Assert.True(count > 0));
        Assert.True(await _factory.DbAsync(db => db.AdmMenus.AnyAsync(m => m.MenuCode.StartsWith("MOD_"))));
        // Branch switching and the consolidated view go to the administrative roles only.
        Assert.False(await _factory.DbAsync(db => db.AdmRoleBranchAccess.AnyAsync(a => db.AdmRoles.Any(r => r.RoleId == a.RoleId && r.RoleCode == "DRIVER"))));

        // A second start runs the same seeding again on the same database.
        using (var scope = _factory.Services.CreateScope())
        {
            // The seeder is resolved in its own scope, which is disposed once seeding ends.
            await scope.ServiceProvider.GetRequiredService<IDbSeeder>().SeedAsync();
        }

        // Equal counts show the second run added no row to any of the twelve tables.
        Assert.Equal(first, await CountAsync());
        Assert.False(await _factory.DbAsync(db => db.AdmMenus.GroupBy(m => m.MenuCode).AnyAsync(g => g.Count() > 1)));
    }
}
