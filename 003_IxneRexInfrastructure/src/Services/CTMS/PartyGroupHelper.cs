using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS;

/// <summary>
/// Party account groups of a branch: the Sundry Debtors and Sundry Creditors groups and every group
/// under them.
/// </summary>
internal static class PartyGroupHelper
{
    public static async Task<HashSet<long>> GetCustomerGroupIdsAsync(ErpDbContext context, long branchId)
    {
        var groups = await context.AccGroups.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .Select(x => new { x.AccGroupId, x.ParentGroupId, x.GroupName })
            .ToListAsync();

        var ids = groups
            .Where(x => x.GroupName.Contains("Sundry", StringComparison.OrdinalIgnoreCase)
                        && (x.GroupName.Contains("Debtor", StringComparison.OrdinalIgnoreCase)
                            || x.GroupName.Contains("Creditor", StringComparison.OrdinalIgnoreCase)))
            .Select(x => x.AccGroupId)
            .ToHashSet();

        // Sub-groups are added level by level until no further child is found.
        var added = true;
        while (added)
        {
            added = false;
            foreach (var g in groups.Where(x => x.ParentGroupId != null && ids.Contains(x.ParentGroupId.Value)))
                added |= ids.Add(g.AccGroupId);
        }
        return ids;
    }
}
