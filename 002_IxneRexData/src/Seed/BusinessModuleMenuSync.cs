using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

/// <summary>
/// Keeps the menu tree in step with the business modules: each module has a top-level
/// MOD_&lt;code&gt; menu, and every menu under it carries the module's id.
/// </summary>
public static class BusinessModuleMenuSync
{
    private const string ModuleMenuPrefix = "MOD_";

    /// <summary>
    /// Adds or updates the MOD_ menu of every module (name, icon and order from the module), then
    /// gives each menu the module of the MOD_ menu at the top of its branch, or none. Saves.
    /// </summary>
    public static async Task SyncAllAsync(ErpDbContext context)
    {
        var modules = await context.AdmBusinessModules.ToListAsync();
        var menus = await context.AdmMenus.ToListAsync();

        foreach (var module in modules)
        {
            var code = ModuleMenuPrefix + module.ModuleCode;
            var menu = menus.FirstOrDefault(x => x.MenuCode == code);
            if (menu == null)
            {
                menu = new AdmMenu { MenuCode = code, Url = "#", UserCreated = "SYSTEM" };
                context.AdmMenus.Add(menu);
            }
            else
            {
                menu.UserModified = "SYSTEM";
            }

            menu.MenuName = module.ModuleName;
            menu.Icon = module.Icon;
            menu.DisplayOrder = module.DisplayOrder;
            menu.ParentMenuId = null;
            menu.BusinessModuleId = module.BusinessModuleId;
        }

        var moduleIdByMenuCode = modules.ToDictionary(x => ModuleMenuPrefix + x.ModuleCode, x => x.BusinessModuleId);
        var menuById = menus.ToDictionary(x => x.MenuId);

        foreach (var menu in menus)
        {
            var top = menu;
            while (top.ParentMenuId.HasValue && menuById.TryGetValue(top.ParentMenuId.Value, out var parent))
            {
                top = parent;
            }

            long? moduleId = moduleIdByMenuCode.TryGetValue(top.MenuCode, out var id) ? id : null;
            if (menu.BusinessModuleId != moduleId)
            {
                menu.BusinessModuleId = moduleId;
                menu.UserModified = "SYSTEM";
            }
        }

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Gives each role view rights on every ancestor of a menu it may view, so the path to that
    /// menu shows. Existing permission rows are left as they are. Saves.
    /// </summary>
    public static async Task EnsureAncestorPermissionsAsync(ErpDbContext context)
    {
        var parentIdById = await context.AdmMenus.ToDictionaryAsync(x => x.MenuId, x => x.ParentMenuId);
        var permissions = await context.AdmRoleMenuPermissions
            .Select(x => new { x.RoleId, x.MenuId, x.CanView })
            .ToListAsync();

        var existing = permissions.Select(x => (x.RoleId, x.MenuId)).ToHashSet();

        foreach (var permission in permissions.Where(x => x.CanView && parentIdById.ContainsKey(x.MenuId)))
        {
            var parentId = parentIdById[permission.MenuId];
            while (parentId.HasValue && parentIdById.ContainsKey(parentId.Value))
            {
                if (existing.Add((permission.RoleId, parentId.Value)))
                {
                    context.AdmRoleMenuPermissions.Add(new AdmRoleMenuPermission
                    {
                        RoleId = permission.RoleId,
                        MenuId = parentId.Value,
                        CanView = true,
                        UserCreated = "SYSTEM"
                    });
                }

                parentId = parentIdById[parentId.Value];
            }
        }

        await context.SaveChangesAsync();
    }
}
