/*
 * Grants ADMIN and DEVELOPER every permission flag on each menu they have no permission row for.
 * It then gives the DRIVER role view-only rows on the menus listed in DriverMenuCodes. Existing
 * rows are never changed, so rerunning only fills gaps. New rows are added to the context and not
 * saved here.
 */
using System.Linq;
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class RoleMenuPermissionSeeder : ISeeder
{
    /// <summary>
    /// These are the menu codes the DRIVER role may view. A code with no matching menu is simply
    /// not returned by the query below.
    /// </summary>
    private static readonly string[] DriverMenuCodes = { "CTMS_VEHICLE_MASTER", "CTMS_VEHICLE_LOAD" };

    public async Task SeedAsync(ErpDbContext context)
    {
        var roleCodes = new[] { "ADMIN", "DEVELOPER" };

        var roles = await context.AdmRoles
            .Where(x => roleCodes.Contains(x.RoleCode))
            .ToListAsync();

        // Returning here also skips the DRIVER grants further down whenever neither ADMIN nor
        // DEVELOPER exists.
        if (roles.Count == 0) return;

        // This query reads saved rows only. Menus that were added to the context but not yet saved
        // get no permission rows in this pass.
        var menus = await context.AdmMenus.ToListAsync();

        foreach (var role in roles)
        {
            var permittedMenuIds = await context.AdmRoleMenuPermissions
                .Where(x => x.RoleId == role.RoleId)
                .Select(x => x.MenuId)
                .ToListAsync();

            // This is a lazy filter over the loaded menus against this role's ids. With 50 menus
            // and 48 already permitted, two rows are added.
            var missingMenus = menus.Where(m => !permittedMenuIds.Contains(m.MenuId));

            foreach (var menu in missingMenus)
            {
                await context.AdmRoleMenuPermissions.AddAsync(new AdmRoleMenuPermission
                {
                    RoleId = role.RoleId,
                    MenuId = menu.MenuId,
                    CanView = true,
                    CanAdd = true,
                    CanEdit = true,
                    CanDelete = true,
                    CanPrint = true,
                    CanExport = true,
                    CanApprove = true,
                    UserCreated = "SYSTEM"
                });
            }
        }

        var driverRole = await context.AdmRoles.FirstOrDefaultAsync(x => x.RoleCode == "DRIVER");
        if (driverRole == null) return;

        var driverMenus = await context.AdmMenus
            .Where(x => DriverMenuCodes.Contains(x.MenuCode))
            .ToListAsync();

        foreach (var menu in driverMenus)
        {
            var existing = await context.AdmRoleMenuPermissions
                .AnyAsync(x => x.RoleId == driverRole.RoleId && x.MenuId == menu.MenuId);

            // The check reads the database, so it would not see rows added earlier in this run.
            // The rows added above all carry the ADMIN or DEVELOPER role ids.
            if (!existing)
            {
                await context.AdmRoleMenuPermissions.AddAsync(new AdmRoleMenuPermission
                {
                    RoleId = driverRole.RoleId,
                    MenuId = menu.MenuId,
                    CanView = true,
                    CanAdd = false,
                    CanEdit = false,
                    CanDelete = false,
                    CanPrint = false,
                    CanExport = false,
                    CanApprove = false,
                    UserCreated = "SYSTEM"
                });
            }
        }
    }
}
