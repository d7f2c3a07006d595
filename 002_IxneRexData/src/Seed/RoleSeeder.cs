/*
 * Adds each of the four built-in roles whose code is not yet stored, marking it as a system role
 * created by SYSTEM. Roles that are already stored keep their current names and flags.
 */
using System.Linq;
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class RoleSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        var existingCodes = await context.Set<AdmRole>()
            .Select(x => x.RoleCode)
            .ToListAsync();

        // FirstAsync throws when the company table is empty, so seeding stops before any role is
        // added.
        await context.AdmCompanies.FirstAsync();

        var roles = new[]
        {
            new AdmRole { RoleCode = "ADMIN", RoleName = "Administrator", IsSystemRole = true, UserCreated = "SYSTEM" },
            new AdmRole { RoleCode = "DEVELOPER", RoleName = "Developer", IsSystemRole = true, UserCreated = "SYSTEM" },
            new AdmRole { RoleCode = "USER", RoleName = "Standard User", IsSystemRole = true, UserCreated = "SYSTEM" },
            new AdmRole { RoleCode = "DRIVER", RoleName = "Driver", IsSystemRole = true, UserCreated = "SYSTEM" }
        };

        foreach (var role in roles)
        {
            // Codes are compared in memory against the list read above, using exact,
            // case-sensitive string equality.
            if (!existingCodes.Contains(role.RoleCode))
            {
                context.Set<AdmRole>().Add(role);
            }
        }
    }
}
