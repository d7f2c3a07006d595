/*
 * Gives the ADMIN and DEVELOPER roles an access row for each active branch they lack, adding the
 * rows to the context without saving them. Existing rows are left untouched, including rows for
 * branches that are no longer active.
 */
using System.Linq;
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class RoleBranchAccessSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        var roleCodes = new[] { "ADMIN", "DEVELOPER" };

        var roles = await context.AdmRoles
            .Where(r => roleCodes.Contains(r.RoleCode))
            .ToListAsync();

        // If neither role exists there is nothing to grant, so the branch query is skipped.
        if (roles.Count == 0) return;

        var branchIds = await context.AdmBranches
            .Where(b => b.IsActive)
            .Select(b => b.BranchId)
            .ToListAsync();

        foreach (var role in roles)
        {
            var existingBranchIds = await context.AdmRoleBranchAccess
                .Where(a => a.RoleId == role.RoleId)
                .Select(a => a.BranchId)
                .ToListAsync();

            // Except yields only the branch ids that have no row yet, so a second run adds
            // nothing. With active branches 1, 2 and 3 and an existing row for 2, rows are added
            // for 1 and 3.
            foreach (var branchId in branchIds.Except(existingBranchIds))
            {
                context.AdmRoleBranchAccess.Add(new AdmRoleBranchAccess
                {
                    RoleId = role.RoleId,
                    BranchId = branchId,
                    CanSwitchBranch = true,
                    CanViewConsolidated = true,
                    IsActive = true,
                    UserCreated = "SYSTEM"
                });
            }
        }
    }
}
