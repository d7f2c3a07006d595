/*
 * Builds the navigation menu list for a role, filtered by permission, module licensing and the
 * company's per-branch module configuration. It first works out whether the role is an
 * administrator. It then looks up the company's business type and, given a branch, the module
 * codes disabled for that pair. These values feed a single database query over the role's menu
 * permissions. A final pass in memory drops top-level header entries that have no granted child.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Services;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services;

public class MenuService : IMenuService
{
    private readonly ErpDbContext _context;

    public MenuService(ErpDbContext context)
    {
        _context = context;
    }

    public Task<List<AdmMenu>> GetMenusAsync(long roleId)
    {
        // Passing zero for branch and company skips the business-type lookup and the
        // disabled-module filter, leaving only the permission and licence checks.
        return GetMenusAsync(roleId, 0L, 0L);
    }

    public async Task<List<AdmMenu>> GetMenusAsync(long roleId, long branchId, long companyId)
    {
        // Administrators, meaning role code ADMIN or DEVELOPER, also see menus whose module status
        // is Disabled. Other roles see only Active or Trial modules.
        var isAdministrator = await _context.AdmRoles.AnyAsync(x => x.RoleId == roleId && (x.RoleCode == "ADMIN" || x.RoleCode == "DEVELOPER"));

        Core.Enums.BusinessType? companyBusinessType = null;
        if (companyId > 0)
        {
            companyBusinessType = await _context.AdmCompanies.Where(x => x.CompanyId == companyId).Select(x => (Core.Enums.BusinessType?)x.BusinessType).FirstOrDefaultAsync();
        }

        var disabledModules = new HashSet<string>();
        // Without a business type (unknown company or companyId 0) or without a branch, the set
        // stays empty, and the query's Count == 0 test lets every module through.
        if (companyBusinessType.HasValue && branchId > 0)
        {
            var disabled = await _context.AccBusinessTypeConfigurations.Where(x => x.BranchId == branchId && x.BusinessType == companyBusinessType.Value && !x.IsEnabled).Select(x => x.ModuleCode).ToListAsync();
            disabledModules = disabled.ToHashSet();
        }

        // Get menus according to role's permission AND module license/company filtering
        var menus = await _context.AdmRoleMenuPermissions
            .Where(x => x.RoleId == roleId
                        && x.CanView
                        && x.Menu.IsActive
                        && x.Menu.IsVisible
                        && (x.Menu.BusinessModuleId == null
                            || (x.Menu.BusinessModule != null
                                && x.Menu.BusinessModule.IsLicensed
                                && (x.Menu.BusinessModule.LicenseExpiryDate == null || x.Menu.BusinessModule.LicenseExpiryDate.Value >= DateTime.UtcNow.Date)
                                && (x.Menu.BusinessModule.ModuleStatus == Core.Enums.Administration.BusinessModuleStatus.Active
                                    || x.Menu.BusinessModule.ModuleStatus == Core.Enums.Administration.BusinessModuleStatus.Trial
                                    || (isAdministrator && x.Menu.BusinessModule.ModuleStatus == Core.Enums.Administration.BusinessModuleStatus.Disabled))
                                && (disabledModules.Count == 0 || !disabledModules.Contains(x.Menu.BusinessModule.ModuleCode))
                            )))
            .Select(x => x.Menu)
            .OrderBy(x => x.DisplayOrder)
            .ToListAsync();


        // Load menus/headers that are already granted...
        var includedIds = menus.Select(x => x.MenuId).ToHashSet();

        return menus.Where(x =>
        {
            if (x.BusinessModuleId.HasValue)
                return true; // Module menus already filtered above

            // If it's a header (no parent, no URL), only show it if it has visible children
            if (x.ParentMenuId == null && x.Url == "#")
            {
                // Example: a header with MenuId 10 is kept only if some menu in the list has
                // ParentMenuId 10. includedIds is built from the same list, so the Contains check
                // always holds here.
                return menus.Any(child => child.ParentMenuId == x.MenuId && includedIds.Contains(child.MenuId));
            }

            return true;
        }).ToList();
    }
}
