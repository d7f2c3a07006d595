/*
 * Seeds a two-level set of account groups for one branch: four root groups, then fourteen child
 * groups under them. SeedAsync picks a branch id, saves the roots, and then reads their database
 * ids back to use as parents for the second level. Every group goes through AddOrUpdateAsync,
 * which matches on branch and group code, so running the seeder again rewrites existing rows
 * instead of adding duplicates. A branch row must already be saved in the database before this
 * runs.
 */
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public class AccGroupSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // No ordering is applied, so with several branches the one picked is whichever row the
        // database returns first.
        var branchId = await context.AdmBranches
            .Select(x => x.BranchId)
            .FirstOrDefaultAsync();

        // FirstOrDefaultAsync yields 0 for a long when the branch table is empty, so 0 is taken to
        // mean no branch.
        if (branchId == 0)
            throw new Exception("No branch found. Please run BranchSeeder first.");

        // The order matters: level-2 groups find their parents by code, so the roots must exist
        // first.
        await SeedRootGroupsAsync(context, branchId);
        await SeedLevel2GroupsAsync(context, branchId);
    }

    private static async Task SeedRootGroupsAsync(ErpDbContext context, long branchId)
    {
        await AddOrUpdateAsync(context, branchId, "A01", "Assets", null);
        await AddOrUpdateAsync(context, branchId, "L01", "Liabilities", null);
        await AddOrUpdateAsync(context, branchId, "I01", "Income", null);
        await AddOrUpdateAsync(context, branchId, "E01", "Expenses", null);

        // Saving here gives the root rows their generated AccGroupId values. GetGroupIdAsync
        // queries the database and does not see rows that are only added to the context, so
        // without this save every level-2 group would get a null parent.
        await context.SaveChangesAsync();
    }

    private static async Task SeedLevel2GroupsAsync(ErpDbContext context, long branchId)
    {
        var assets = await GetGroupIdAsync(context, branchId, "A01");
        var liabilities = await GetGroupIdAsync(context, branchId, "L01");
        var income = await GetGroupIdAsync(context, branchId, "I01");
        var expenses = await GetGroupIdAsync(context, branchId, "E01");

        await AddOrUpdateAsync(context, branchId, "A01001", "Current Assets", assets);
        await AddOrUpdateAsync(context, branchId, "A01002", "Fixed Assets", assets);
        await AddOrUpdateAsync(context, branchId, "A01003", "Investments", assets);
        await AddOrUpdateAsync(context, branchId, "A01004", "Miscellaneous Assets", assets);

        await AddOrUpdateAsync(context, branchId, "L01001", "Current Liabilities", liabilities);
        await AddOrUpdateAsync(context, branchId, "L01002", "Secured Loans", liabilities);
        await AddOrUpdateAsync(context, branchId, "L01003", "Unsecured Loans", liabilities);
        await AddOrUpdateAsync(context, branchId, "L01004", "Capital Account", liabilities);

        await AddOrUpdateAsync(context, branchId, "I01001", "Direct Income", income);
        await AddOrUpdateAsync(context, branchId, "I01002", "Indirect Income", income);
        await AddOrUpdateAsync(context, branchId, "I01003", "Sales Accounts", income);

        await AddOrUpdateAsync(context, branchId, "E01001", "Direct Expenses", expenses);
        await AddOrUpdateAsync(context, branchId, "E01002", "Indirect Expenses", expenses);
        await AddOrUpdateAsync(context, branchId, "E01003", "Purchase Accounts", expenses);

        await context.SaveChangesAsync();
    }

    /// <summary>
    /// Returns the group's id, or null when no row matches. The cast to long? makes a missing group
    /// come back as null rather than 0.
    /// </summary>
    private static async Task<long?> GetGroupIdAsync(
        ErpDbContext context,
        long branchId,
        string groupCode)
    {
        return await context.AccGroups
            .Where(x => x.BranchId == branchId && x.GroupCode == groupCode)
            .Select(x => (long?)x.AccGroupId)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Changes are only tracked here, and the calling method saves them.
    /// </summary>
    private static async Task AddOrUpdateAsync(
        ErpDbContext context,
        long branchId,
        string groupCode,
        string groupName,
        long? parentGroupId)
    {
        // Matching uses branch and code together, so the same code can exist once in each branch.
        var existing = await context.AccGroups
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.GroupCode == groupCode);

        if (existing is null)
        {
            existing = new AccGroup();
            context.AccGroups.Add(existing);
        }

        // Every field is overwritten on each run, so manual edits to seeded groups are reset; for
        // example, a renamed A01 goes back to Assets.
        existing.BranchId = branchId;
        existing.GroupCode = groupCode;
        existing.GroupName = groupName;
        existing.ParentGroupId = parentGroupId;
        // FullPath is just the group's own code, e.g. A01001, not a chain of parent codes.
        existing.FullPath = groupCode;
        existing.IsSystem = true;
        existing.AllowEdit = false;
        existing.AllowDelete = false;
        existing.AllowChildGroup = true;
        existing.AllowLedger = true;
        existing.IsActive = true;
        existing.Remarks = null;
    }
}
