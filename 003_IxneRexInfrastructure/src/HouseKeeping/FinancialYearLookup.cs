using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.HouseKeeping;

public static class FinancialYearLookup
{
    /// <summary>
    /// Empty/null → the company's CURRENT financial year. Otherwise
    /// match the year by its name.
    /// </summary>
    public static async Task<long?> ResolveAsync(ErpDbContext db, long companyId, string? code)
    {
        // Soft-deleted years and other companies' years are never matched, whether looking up by
        // name or by the current flag.
        var q = db.AdmFinancialYears.AsNoTracking()
            .Where(x => x.CompanyId == companyId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(code))
            return (await q.FirstOrDefaultAsync(x => x.FinancialYearName.ToUpper() == code!.Trim().ToUpper()))?.FinancialYearId;
        // Returns null when the company has no current year flagged.
        return (await q.FirstOrDefaultAsync(x => x.IsCurrent))?.FinancialYearId;
    }
}
