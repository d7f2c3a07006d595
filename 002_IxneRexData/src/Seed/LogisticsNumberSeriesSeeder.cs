/*
 * Adds the four Logistics number series to every active, non-deleted branch under module code
 * "LOGISTICS", skipping any branch and code pair already stored. It matches the inventory series
 * seeder step for step apart from the module code and the table. Rows are added to the context
 * without saving.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class LogisticsNumberSeriesSeeder : ISeeder
{
    /// <summary>
    /// The prefixes carry their own trailing hyphen, for example "SHP-" for SHIPMENT, whereas the
    /// inventory prefixes have none; each series uses 6 digits.
    /// </summary>
    private static readonly (string Code, string Name, string Prefix, int Digits)[] Series =
    [
        ("INWARD_CARGO", "Logistics Inward Cargo", "INC-", 6),
        ("OUTWARD_CARGO", "Logistics Outward Cargo", "OGC-", 6),
        ("SHIPMENT", "Logistics Shipment", "SHP-", 6),
        ("IMPORT_CARGO", "Logistics Import Cargo", "IMC-", 6)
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
                // The check filters on module "LOGISTICS", so a code matching one in another
                // module does not block this row.
                if (await context.AdmNumberSeries.AnyAsync(x =>
                        x.BranchId == branchId &&
                        x.ModuleCode == "LOGISTICS" &&
                        x.TransactionCode == definition.Code))
                {
                    continue;
                }

                context.AdmNumberSeries.Add(new AdmNumberSeries
                {
                    BranchId = branchId,
                    ModuleCode = "LOGISTICS",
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
