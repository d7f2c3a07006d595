/*
 * Inserts the default company, code COMP001, when the company table is empty. It saves right away
 * so that BranchSeeder's lookup by that code can find the row. If any company already exists, even
 * one with a different code, nothing happens.
 */
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public class CompanySeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        // ==================================================
        // DEFAULT COMPANY SEED
        // ==================================================
        if (await context.AdmCompanies.AnyAsync())
        {
            return;
        }

        await context.AdmCompanies.AddAsync(new AdmCompany
        {
            CompanyCode = "COMP001",
            CompanyName = "LanveRix ERP Demo",
            CurrencyCode = "INR",
            CurrencySymbol = "₹",
            IsActive = true,
            UserCreated = "SYSTEM",
            UserCreatedOn = DateTime.UtcNow
        });

        await context.SaveChangesAsync();
    }
}
