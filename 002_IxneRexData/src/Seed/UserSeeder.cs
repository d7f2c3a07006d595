/*
 * Creates the default "admin" and "developer" login accounts, tying both to the "HO" branch and
 * giving them the "ADMIN" and "DEVELOPER" roles. It must run after the branch and roles are
 * seeded, because it looks them up by code. Each account is checked by login name on its own, so a
 * rerun adds only the one that is missing. New users are only added to the context and reach the
 * database when the context's changes are saved.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Services;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class UserSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        var branch = await context.AdmBranches.FirstOrDefaultAsync(x => x.BranchCode == "HO");
        var adminRole = await context.AdmRoles.FirstOrDefaultAsync(x => x.RoleCode == "ADMIN");
        var developerRole = await context.AdmRoles.FirstOrDefaultAsync(x => x.RoleCode == "DEVELOPER");

        // Both users take their foreign keys from these three lookups, so if any one is missing
        // the whole seeding stops with an exception before a user is built.
        if (branch == null || adminRole == null || developerRole == null)
        {
            throw new InvalidOperationException("Default branch or system roles were not seeded.");
        }

        var passwordHasher = new PasswordHasherService();

        // AnyAsync queries the database, so a user added earlier to this unsaved context is not
        // seen by the check.
        if (!await context.AdmUsers.AnyAsync(x => x.LoginName == "admin"))
        {
            var user = new AdmUser
            {
                BranchId = branch.BranchId,
                RoleId = adminRole.RoleId,
                UserCode = "ADM001",
                LoginName = "admin",
                FullName = "System Administrator",
                Email = "admin@company.example",
                IsActive = true,
                UserCreated = "SYSTEM"
            };
            user.PasswordHash = passwordHasher.HashPassword(user, "<ADMIN_PASSWORD>");
            await context.AdmUsers.AddAsync(user);
        }

        if (!await context.AdmUsers.AnyAsync(x => x.LoginName == "developer"))
        {
            // Only the developer account sets IsSystemUser; the admin account leaves it at its
            // default value.
            var developer = new AdmUser
            {
                BranchId = branch.BranchId,
                RoleId = developerRole.RoleId,
                UserCode = "DEV001",
                LoginName = "developer",
                FullName = "System Developer",
                Email = "developer@company.example",
                IsActive = true,
                IsSystemUser = true,
                UserCreated = "SYSTEM"
            };
            developer.PasswordHash = passwordHasher.HashPassword(developer, "<DEVELOPER_PASSWORD>");
            await context.AdmUsers.AddAsync(developer);
        }
    }
}
