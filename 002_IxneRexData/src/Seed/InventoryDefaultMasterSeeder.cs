/*
 * For every active, non-deleted branch, adds a default feature setting, item group, category,
 * brand and godown. Each is added only when that branch has no row at all in the matching table.
 * The checks ignore global query filters, so rows those filters would hide still count as
 * existing. New rows are only tracked here and are written by the save DbSeeder runs after this
 * seeder.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class InventoryDefaultMasterSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // Inactive or deleted branches get no defaults, and with no qualifying branches the loop
        // does nothing.
        var branchIds = await context.AdmBranches
            .Where(x => x.IsActive && !x.IsDeleted)
            .Select(x => x.BranchId)
            .ToListAsync();

        // Each table is checked on its own, so a branch that already has a brand but no godown
        // gets only the godown. The check looks for any row of that branch, not for the PRIMARY or
        // MAIN code.
        foreach (var branchId in branchIds)
        {
            if (!await context.InvFeatureSettings.IgnoreQueryFilters().AnyAsync(x => x.BranchId == branchId))
                context.InvFeatureSettings.Add(new InvFeatureSettings { BranchId = branchId, EnableGodowns = true, IsActive = true, UserCreated = "SYSTEM" });

            if (!await context.InvItemGroups.IgnoreQueryFilters().AnyAsync(x => x.BranchId == branchId))
                context.InvItemGroups.Add(new InvItemGroup { BranchId = branchId, GroupCode = "PRIMARY", GroupName = "Primary", FullPath = "Primary", AllowChildGroup = true, AllowItem = true, IsSystem = true, AllowEdit = false, AllowDelete = false, IsActive = true, UserCreated = "SYSTEM" });

            if (!await context.InvItemCategories.IgnoreQueryFilters().AnyAsync(x => x.BranchId == branchId))
                context.InvItemCategories.Add(new InvItemCategory { BranchId = branchId, CategoryCode = "PRIMARY", CategoryName = "Primary", Description = "Default inventory item category", IsActive = true, UserCreated = "SYSTEM" });

            if (!await context.InvBrands.IgnoreQueryFilters().AnyAsync(x => x.BranchId == branchId))
                context.InvBrands.Add(new InvBrand { BranchId = branchId, BrandCode = "PRIMARY", BrandName = "Primary", ManufacturerName = "Primary", IsActive = true, UserCreated = "SYSTEM" });

            if (!await context.InvGodowns.IgnoreQueryFilters().AnyAsync(x => x.BranchId == branchId))
                context.InvGodowns.Add(new InvGodown { BranchId = branchId, GodownCode = "MAIN", GodownName = "Main Godown", IsDefault = true, IsActive = true, UserCreated = "SYSTEM" });
        }
    }
}
