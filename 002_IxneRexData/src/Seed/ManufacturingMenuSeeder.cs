/*
 * Writes the Manufacturing menu under MOD_MFG with MenuSeedHelper.AddOrUpdateAsync. Four top-level
 * nodes come first, then the leaf pages, each pointing to one of those nodes by its code. Calls
 * are awaited one at a time, and every node passes true for both trailing flags.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Common;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

/// <summary>
/// Like the other ISeeder implementations, it works only through the context handed to SeedAsync.
/// </summary>
public class ManufacturingMenuSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // Masters, Transactions and Reports use "#" because they only group children;
        // Configuration, at sort 40, links straight to a page.
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_MASTERS", "Manufacturing Masters", "MOD_MFG", "#", "fa-solid fa-database", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_TRANSACTIONS", "Manufacturing Transactions", "MOD_MFG", "#", "fa-solid fa-right-left", 20, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_REPORTS", "Manufacturing Reports", "MOD_MFG", "#", "fa-solid fa-chart-column", 30, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_CONFIGURATION", "Manufacturing Configuration", "MOD_MFG", "/Manufacturing/Configuration", "fa-solid fa-gears", 40, true, true);

        // The bill of materials page is the only child of MFG_MASTERS.
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_BOM", "Bill of Materials", "MFG_MASTERS", "/Manufacturing/Masters/Bom/Index", "fa-solid fa-list-check", 10, true, true);

        // Planning (10) is sorted before Entry (20) within MFG_TRANSACTIONS.
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_PRODUCTION_PLAN", "Production Planning", "MFG_TRANSACTIONS", "/Manufacturing/Transactions/ProductionPlan/Index", "fa-solid fa-clipboard-list", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_PRODUCTION_ENTRY", "Production Entry", "MFG_TRANSACTIONS", "/Manufacturing/Transactions/ProductionEntry/Index", "fa-solid fa-industry", 20, true, true);

        // These report URLs end at the report name without a trailing "/Index" segment, unlike the
        // leaf pages above.
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_REPORT_BOM_LIST", "BOM List", "MFG_REPORTS", "/Manufacturing/Reports/BomList", "fa-solid fa-list", 10, true, true);
        await MenuSeedHelper.AddOrUpdateAsync(context, "MFG_REPORT_PRODUCTION_REGISTER", "Production Register", "MFG_REPORTS", "/Manufacturing/Reports/ProductionRegister", "fa-solid fa-registered", 20, true, true);
    }
}
