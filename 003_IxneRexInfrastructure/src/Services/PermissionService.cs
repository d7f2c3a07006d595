/*
 * Answers whether a role may view a menu, looked up by menu code, and lists the menu codes a role
 * can view. HasPermissionAsync checks only the role's grant on an active menu.
 * HasEffectivePermissionAsync adds the company's business type and the per-branch module
 * configuration. It allows access whenever any piece of that context or configuration is missing.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Services;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services;

public class PermissionService : IPermissionService
{
    private readonly ErpDbContext _context;

    public PermissionService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<bool> HasPermissionAsync(long roleId, string menuCode)
    {
        return await _context.AdmRoleMenuPermissions
            .Include(x => x.Menu)
            .AnyAsync(x =>
                x.RoleId == roleId &&
                x.Menu.MenuCode == menuCode &&
                x.CanView &&
                x.Menu.IsActive);
    }

    public async Task<bool> HasEffectivePermissionAsync(long roleId, string menuCode, long branchId, long companyId)
    {
        var hasPerm = await _context.AdmRoleMenuPermissions
            .Include(x => x.Menu)
                .ThenInclude(m => m.BusinessModule)
            .AnyAsync(x =>
                x.RoleId == roleId &&
                x.Menu.MenuCode == menuCode &&
                x.CanView &&
                x.Menu.IsActive);

        if (!hasPerm) return false; // User lacks RBAC permission

        if (companyId <= 0) return true; // No company filtering, assume OK

        // Get the module code for this menu
        var menuModuleCode = await _context.AdmMenus
            .Where(x => x.MenuCode == menuCode)
            .Select(x => x.BusinessModule!.ModuleCode)
            .FirstOrDefaultAsync();

        // A menu without a business module projects a null module code, so access rests on the
        // role grant alone.
        if (string.IsNullOrEmpty(menuModuleCode)) return true; // Not a module menu, just rely on RBAC

        if (branchId <= 0) return true; // No branch context, assume OK

        // Get Company Type
        var companyBusinessType = await _context.AdmCompanies
            .Where(x => x.CompanyId == companyId)
            .Select(x => (Core.Enums.BusinessType?)x.BusinessType)
            .FirstOrDefaultAsync();

        if (!companyBusinessType.HasValue) return true; // Fallback

        // Only a matching row with IsEnabled false denies access; a missing row allows it. So a
        // branch gets every module until it is configured otherwise. Unlike menu building, licence
        // state and module status are not checked here.
        var config = await _context.AccBusinessTypeConfigurations
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.ModuleCode == menuModuleCode && x.BusinessType == companyBusinessType.Value);

        // Not configured: allowed
        if (config == null) return true;

        return config.IsEnabled;
    }

    public async Task<List<string>> GetRoleMenusAsync(long roleId)
    {
        // There is no Distinct, so several permission rows for the same menu yield its code more
        // than once.
        return await _context.AdmRoleMenuPermissions
            .Include(x => x.Menu)
            .Where(x => x.RoleId == roleId && x.CanView && x.Menu.IsActive)
            .Select(x => x.Menu.MenuCode)
            .ToListAsync();
    }
}
