/*
 * Adds inventory number series rows for every active, non-deleted branch, one row per entry in the
 * Series table, under module code "INVENTORY". A branch and code pair that already exists is
 * skipped, so running the seeder again adds only what is missing and leaves existing counters
 * alone. New rows are only added to the context here; the method never saves them.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class InventoryNumberSeriesSeeder : ISeeder
{
    /// <summary>
    /// Each tuple holds the transaction code, display name, prefix and digit count for one series;
    /// all eleven codes are distinct, which the per-row existence check depends on.
    /// </summary>
    private static readonly (string Code, string Name, string Prefix, int Digits)[] Series =
    [
        ("ITEM_GROUP", "Inventory Item Group", "IG", 4),
        ("ITEM_CATEGORY", "Inventory Item Category", "IC", 4),
        ("BRAND", "Inventory Brand", "BR", 4),
        ("ITEM", "Inventory Item", "ITM", 6),
        ("GODOWN", "Inventory Godown", "GD", 4),
        ("LOCATION", "Inventory Location", "LOC", 4),
        ("RACK", "Inventory Rack", "RK", 4),
        ("TRANSFER_INDENT", "Stock Transfer Indent", "STI", 6),
        ("STOCK_TRANSFER", "Stock Transfer", "ST", 6),
        ("PURCHASE", "Purchase Entry", "PUR", 6),
        ("SALES", "Sales Entry", "SINV", 6)
    ];

    public async Task SeedAsync(ErpDbContext context)
    {
        var branches = await context.AdmBranches
            .Where(x => x.IsActive && !x.IsDeleted)
            .Select(x => x.BranchId)
            .ToListAsync();

        foreach (var branchId in branches)
        {
            foreach (var definition in Series)
            {
                // AnyAsync runs against the database, so rows added earlier in this loop but not
                // yet saved are not seen; duplicates are avoided only because each branch and code
                // pair is visited once.
                if (await context.AdmNumberSeries.AnyAsync(x =>
                    x.BranchId == branchId &&
                    x.ModuleCode == "INVENTORY" &&
                    x.TransactionCode == definition.Code))
                {
                    continue;
                }

                // Every new series starts with CurrentNo 0 and StartingNo 1, never resets, and is
                // not manual; only the prefix and digit count differ between codes, for example
                // "ITM" with 6 digits for ITEM.
                context.AdmNumberSeries.Add(new AdmNumberSeries
                {
                    BranchId = branchId,
                    ModuleCode = "INVENTORY",
                    TransactionCode = definition.Code,
                    TransactionName = definition.Name,
                    Prefix = definition.Prefix,
                    StartingNo = 1,
                    CurrentNo = 0,
                    NoOfDigits = definition.Digits,
                    ResetType = "Never",
                    IsManual = false,
                    IsActive = true,
                    UserCreated = "SYSTEM"
                });
            }
        }
    }
}
