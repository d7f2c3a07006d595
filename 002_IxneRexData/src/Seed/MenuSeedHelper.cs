using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

/// <summary>
/// Adds or updates one menu by its code, so every seeding run leaves one row per code. Each call
/// saves at once, so later calls (and queries) find the menu, e.g. as a parent.
/// </summary>
public static class MenuSeedHelper
{
    /// <summary>
    /// A parent code that has no menu leaves the entry without a parent. The entry takes its
    /// parent's business module, so menus under a MOD_ entry belong to that module.
    /// </summary>
    public static async Task AddOrUpdateAsync(
        ErpDbContext context,
        string menuCode,
        string menuName,
        string? parentMenuCode,
        string url,
        string icon,
        int displayOrder,
        bool isActive = true,
        bool isVisible = true,
        bool isSystem = false)
    {
        AdmMenu? parent = null;
        if (!string.IsNullOrEmpty(parentMenuCode))
        {
            parent = await context.AdmMenus.FirstOrDefaultAsync(x => x.MenuCode == parentMenuCode);
        }

        var menu = await context.AdmMenus.FirstOrDefaultAsync(x => x.MenuCode == menuCode);
        if (menu == null)
        {
            menu = new AdmMenu { MenuCode = menuCode, UserCreated = "SYSTEM" };
            context.AdmMenus.Add(menu);
        }
        else
        {
            menu.UserModified = "SYSTEM";
        }

        menu.MenuName = menuName;
        menu.ParentMenuId = parent?.MenuId;
        menu.Url = url;
        menu.Icon = icon;
        menu.DisplayOrder = displayOrder;
        menu.IsActive = isActive;
        menu.IsVisible = isVisible;
        menu.IsSystem = isSystem;
        menu.BusinessModuleId = parent?.BusinessModuleId;

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Removes the menu with this code, if there is one; the save makes it a soft delete.
    /// </summary>
    public static async Task RemoveAsync(ErpDbContext context, string menuCode)
    {
        var menu = await context.AdmMenus.FirstOrDefaultAsync(x => x.MenuCode == menuCode);
        if (menu == null)
            return;

        context.AdmMenus.Remove(menu);
        await context.SaveChangesAsync();
    }
}
