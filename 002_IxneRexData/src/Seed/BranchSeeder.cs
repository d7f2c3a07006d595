/*
 * Adds one head-office branch for the company with code COMP001, and only when the branch table is
 * empty. If that company is missing, it returns without an error. The branch is added but not
 * saved here, so it reaches the database only when the caller saves, and AccGroupSeeder needs it
 * saved before it runs.
 */
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.Entities.Administration;
using IxneRex.Data.Context;

namespace IxneRex.Data.Seed;

public class BranchSeeder : ISeeder
{
    public async Task SeedAsync(ErpDbContext context)
    {
        if (await context.AdmBranches.AnyAsync())
            return;

        var company = await context.AdmCompanies
            .FirstOrDefaultAsync(x => x.CompanyCode == "COMP001");

        if (company == null)
            return;

        // Optional text fields are set to empty strings rather than null.
        await context.AdmBranches.AddAsync(new AdmBranch
        {
            CompanyId = company.CompanyId,
            BranchCode = "HO",
            BranchName = "Head Office",
            Address1 = string.Empty,
            Address2 = string.Empty,
            City = string.Empty,
            State = string.Empty,
            Country = "India",
            PinCode = string.Empty,
            PhoneNo = string.Empty,
            MobileNo = string.Empty,
            EmailId = string.Empty,
            GSTIN = string.Empty,
            Remarks = "Default Head Office",
            IsActive = true,
            UserCreated = "SYSTEM"
        });
    }
}
