/*
 * Adds one default financial year for company COMP001, but only when AdmFinancialYears has no rows
 * at all. The year runs twelve months from April, marked current and open. The entity is only
 * added to the context; DbSeeder's save after this seeder writes it.
 */
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Data.Seed;

public class FinancialYearSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        var exists = await context.AdmFinancialYears.AnyAsync();

        if (exists)
            return;

        var company = await context.AdmCompanies
            .FirstOrDefaultAsync(x => x.CompanyCode == "COMP001");

        // If COMP001 isn't found, nothing is added, and since the guard above only checks for any
        // year, a later run tries again.
        if (company == null)
            return;

        await context.AdmFinancialYears.AddAsync(new AdmFinancialYear
        {
            CompanyId = company.CompanyId,
            FinancialYearCode = "FY2627",
            FinancialYearName = "2026-2027",
            FromDate = new DateTime(2026, 4, 1),
            ToDate = new DateTime(2027, 3, 31),
            IsCurrent = true,
            IsClosed = false,
            Remarks = "Default Financial Year",
            UserCreated = "SYSTEM"
        });
    }
}
