/*
 * Keeps the business-module table in line with a fixed list of modules. It loads every stored
 * module once, matches each list entry by code, and then either refreshes the match or adds a new
 * row. Display order comes from TopLevelOrder, which uses fixed values for some codes and the list
 * position for the rest. Nothing is saved here, so the caller must call SaveChangesAsync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Enums.Administration;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed
{
    public class BusinessModuleSeeder : ISeeder
    {
        /// <summary>
        /// Each tuple holds a code, a name, an icon class and whether the seed enables the module.
        /// The array position also sets the order for codes that TopLevelOrder does not list.
        /// </summary>
        private static readonly (string, string, string, bool)[] Modules = new[]
    {
        ("ADM", "Administration", "fa-solid fa-gears", true),
        ("ACC", "Accounting", "fa-solid fa-calculator", true),
        ("PUR", "Purchase", "fa-solid fa-cart-arrow-down", true),
        ("SAL", "Sales", "fa-solid fa-cart-shopping", true),
        ("INV", "Inventory", "fa-solid fa-boxes-stacked", true),
        ("FIN", "Finance", "fa-solid fa-coins", false),
        ("WH", "Warehouse", "fa-solid fa-warehouse", true),
        ("MFG", "Manufacturing", "fa-solid fa-industry", true),
        ("CRM", "CRM", "fa-solid fa-handshake", false),
        ("PAY", "Payroll", "fa-solid fa-money-check-dollar", true),
        ("HR", "Human Resource", "fa-solid fa-people-group", true),
        ("FA", "Fixed Assets", "fa-solid fa-building", false),
        ("SRV", "Service", "fa-solid fa-screwdriver-wrench", true),
        ("TRN", "Transport", "fa-solid fa-truck", false),
        ("REM", "ReMeBox", "fa-solid fa-box-archive", false),
        ("CYL", "Cylinder Track", "fa-solid fa-gas-pump", true),
        ("LOG", "Logistics", "fa-solid fa-truck-fast", true),
        ("POS", "Point of Sale", "fa-solid fa-cash-register", false),
        ("REP", "Reports", "fa-solid fa-chart-column", false)
    };

        public async Task SeedAsync(ErpDbContext context)
        {
            // IgnoreQueryFilters loads rows that global query filters would hide, so such a module
            // is updated instead of being inserted a second time.
            var existingModules = await context.AdmBusinessModules
                .IgnoreQueryFilters()
                .ToListAsync();

            for (int i = 0; i < Modules.Length; i++)
            {
                var item = Modules[i];
                // Codes are compared without regard to case, so a stored adm matches ADM.
                var module = existingModules.FirstOrDefault(x => x.ModuleCode.Equals(item.Item1, StringComparison.OrdinalIgnoreCase));

                // A false fourth value never disables an existing module, because status is only
                // ever raised from Disabled here.
                if (module != null)
                {
                    module.ModuleName = item.Item2;
                    module.Icon = item.Item3;
                    module.DisplayOrder = TopLevelOrder(item.Item1, i);

                    // Business rule:
                    // If this module is coming from system seed and currently disabled,
                    // then automatically make it Active and Licensed = true.
                    if (item.Item4 && module.ModuleStatus == BusinessModuleStatus.Disabled)
                    {
                        module.ModuleStatus = BusinessModuleStatus.Active;
                        module.IsLicensed = true;
                        module.IsEnabled = true;
                        module.UserModified = "SYSTEM"; // Mark as modified by system seed
                    }
                }
                else
                {
                    // New modules are always licensed, but only those marked true start Active and
                    // enabled.
                    context.AdmBusinessModules.Add(new AdmBusinessModule
                    {
                        ModuleCode = item.Item1,
                        ModuleName = item.Item2,
                        Icon = item.Item3,
                        Description = item.Item2 + " business module",
                        ModuleStatus = item.Item4 ? BusinessModuleStatus.Active : BusinessModuleStatus.Disabled,
                        IsLicensed = true,
                        IsEnabled = item.Item4,
                        DisplayOrder = TopLevelOrder(item.Item1, i),
                        UserCreated = "SYSTEM"
                    });
                }
            }
        }
        /// <summary>
        /// Listed codes get fixed orders up to 100. Any other code gets (index + 11) * 10, so FIN
        /// at index 5 gets 160 and REP at index 18 gets 290. The smallest fallback, 110 for index
        /// 0, is still above 100, so unlisted modules sort after listed ones, and moving them in
        /// the array changes their order.
        /// </summary>
        private static int TopLevelOrder(string code, int index) => code switch
        {
            "ADM" => 20,
            "ACC" => 30,
            "PUR" => 40,
            "SAL" => 50,
            "INV" => 60,
            "HR" => 62,
            "PAY" => 63,
            "MFG" => 65,
            "WH" => 70,
            "LOG" => 75,
            "SRV" => 90,
            "CYL" => 100,
            _ => (index + 11) * 10
        };
    }

}
