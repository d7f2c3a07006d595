/*
 * Builds the GSTR-1 HSN summary for one company: posted, GST-enabled sales lines with a positive
 * GST rate in the date range are loaded from the database and grouped in memory by HSN code, GST
 * rate and unit. GetHsnSummaryAsync returns the ordered, serially numbered rows. GetSummary totals
 * whatever rows it is given, so callers pass it that output, after any further filtering of their
 * own.
 */
using IxneRex.Core.DTOs.Sales;
using IxneRex.Core.Interfaces.Sales;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Sales;

/// <summary>
/// GSTR-1 HSN Summary Report service.
/// Aggregates per-line GST data from sales transactions by HSN code + rate + UQC.
/// Filters by branch, HSN code, GST rate, UQC, item.
/// </summary>
public class Gstr1HsnReportService : IGstr1HsnReportService
{
    private readonly ErpDbContext _db;

    public Gstr1HsnReportService(ErpDbContext db) { _db = db; }

    public async Task<List<Gstr1HsnRowDto>> GetHsnSummaryAsync(Gstr1HsnFilterDto filter, long companyId)
    {
        // include all branches of company if FilterBranchId = 0
        var branchIds = await _db.AdmBranches.AsNoTracking()
            .Where(b => b.CompanyId == companyId && b.IsActive)
            .Select(b => b.BranchId).ToListAsync();

        // Only active branches of the company are in scope, so a FilterBranchId outside that list
        // returns no rows rather than widening the search.
        var q = _db.SalesTransactionItems.AsNoTracking()
            .Include(i => i.SalesTransaction)
            .Include(i => i.Item)
                .ThenInclude(it => it.BaseUnit)
            .Include(i => i.Unit)
            .Where(i =>
                branchIds.Contains(i.SalesTransaction.BranchId) &&
                i.SalesTransaction.SalesDate >= filter.FromDate &&
                i.SalesTransaction.SalesDate <= filter.ToDate &&
                i.SalesTransaction.Status == Core.Enums.Sales.SalesStatus.Posted &&
                i.SalesTransaction.EnableGst &&
                i.GstRate > 0);

        if (filter.FilterBranchId > 0)
            q = q.Where(i => i.SalesTransaction.BranchId == filter.FilterBranchId);
        if (!string.IsNullOrWhiteSpace(filter.HsnSacCode))
            q = q.Where(i => i.HsnSacCode != null && i.HsnSacCode.Contains(filter.HsnSacCode));
        if (filter.GstRate.HasValue)
            q = q.Where(i => i.GstRate == filter.GstRate.Value);
        if (filter.ItemId.HasValue && filter.ItemId.Value > 0)
            q = q.Where(i => i.InvItemId == filter.ItemId);

        // The query runs here and every matching line is loaded into memory, so the grouping, the
        // UQC filter and the numbering below do not run in SQL.
        var raw = await q.ToListAsync();

        // Group: HSN + GstRate + UQC (line unit name is the UQC; falls back to NOS)
        var grouped = raw
            .GroupBy(i => new {
                HsnSacCode = i.HsnSacCode ?? "NA",
                i.GstRate,
                Uqc = i.Unit?.UnitName ?? "NOS"
            })
            .Select(g => new {
                g.Key.HsnSacCode,
                g.Key.GstRate,
                g.Key.Uqc,
                Description = g.Max(i => i.Item?.ItemName) ?? "",
                Quantity = g.Sum(i => i.Quantity),
                TaxableValue = g.Sum(i => i.TaxableAmount),
                CgstAmount = g.Sum(i => i.CgstAmount),
                SgstAmount = g.Sum(i => i.SgstAmount),
                IgstAmount = g.Sum(i => i.IgstAmount),
                CessAmount = 0m
            })
            .OrderBy(g => g.HsnSacCode).ThenBy(g => g.GstRate).ThenBy(g => g.Uqc)
            .ToList();

        // UQC filter applied after grouping (since it's derived)
        if (!string.IsNullOrWhiteSpace(filter.Uqc))
            grouped = grouped.Where(g => g.Uqc.Contains(filter.Uqc, StringComparison.OrdinalIgnoreCase)).ToList();

        // The lambda captures the counter and increments it once per row, after sorting and after
        // the UQC filter, so serials run 1..n with no gaps.
        int serial = 0;
        return grouped.Select(g =>
        {
            // Cess is always 0, so for example CGST 9 + SGST 9 + IGST 0 gives a total tax of 18.
            var tax = g.CgstAmount + g.SgstAmount + g.IgstAmount + g.CessAmount;
            return new Gstr1HsnRowDto
            {
                SerialNo = ++serial,
                HsnSacCode = g.HsnSacCode,
                Description = g.Description,
                Uqc = g.Uqc,
                Quantity = g.Quantity,
                GstRate = g.GstRate,
                TaxableValue = g.TaxableValue,
                CgstAmount = g.CgstAmount,
                SgstAmount = g.SgstAmount,
                IgstAmount = g.IgstAmount,
                CessAmount = g.CessAmount,
                TotalTax = tax
            };
        }).ToList();
    }

    /// <summary>
    /// An empty list yields a zero count and zero totals.
    /// </summary>
    public Gstr1HsnSummaryDto GetSummary(List<Gstr1HsnRowDto> rows) => new()
    {
        TotalRows = rows.Count,
        TotalQuantity = rows.Sum(r => r.Quantity),
        TotalTaxableValue = rows.Sum(r => r.TaxableValue),
        TotalCgst = rows.Sum(r => r.CgstAmount),
        TotalSgst = rows.Sum(r => r.SgstAmount),
        TotalIgst = rows.Sum(r => r.IgstAmount),
        TotalCess = rows.Sum(r => r.CessAmount),
        TotalTax = rows.Sum(r => r.TotalTax),
    };
}
