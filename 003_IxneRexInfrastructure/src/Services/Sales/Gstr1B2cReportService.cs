/*
 * Reads posted, GST-enabled sales for one company's active branches and turns them into B2C report
 * rows, one row per sale line, and then totals those rows. GetB2cSalesAsync first narrows sales in
 * the database query by branch, date range, status, branch, invoice number and customer. It then
 * applies the checks that need resolved values in memory: buyer GST type, place of supply, GSTIN,
 * line GST rate and B2C class. GetSummary works only on the list that GetB2cSalesAsync returns, so
 * a caller must build the rows first.
 */
using IxneRex.Core.Constants;
using IxneRex.Core.DTOs.Sales;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Enums;
using IxneRex.Core.Interfaces.Sales;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Sales;

/// <summary>
/// Builds B2C report rows, one per sale line, for a company's active branches, and sums them; only
/// posted sales with GST enabled are read.
/// </summary>
public class Gstr1B2cReportService : IGstr1B2cReportService
{
    private readonly ErpDbContext _db;

    public Gstr1B2cReportService(ErpDbContext db)
    {
        _db = db;
    }

    public async Task<List<Gstr1B2cRowDto>> GetB2cSalesAsync(
        Gstr1B2cFilterDto filter, long companyId)
    {
        // The active branch ids are loaded up front, and the query below turns the in-memory list
        // into a set-membership test, so sales of inactive branches or of other companies never
        // match.
        var branchIds = await _db.AdmBranches.AsNoTracking()
            .Where(b => b.CompanyId == companyId && b.IsActive)
            .Select(b => b.BranchId).ToListAsync();

        var query = _db.SalesTransactions.AsNoTracking()
            .Include(s => s.CustomerLedger)
            .Include(s => s.Items)
            // B2C specific filter
            .Where(s => branchIds.Contains(s.BranchId)
                     && s.SalesDate >= filter.FromDate && s.SalesDate <= filter.ToDate
                     && s.Status == Core.Enums.Sales.SalesStatus.Posted
                     && s.EnableGst);

        // This narrows the result further rather than widening it, so a branch id from another
        // company or an inactive branch yields no rows.
        if (filter.BranchId > 0)
            query = query.Where(s => s.BranchId == filter.BranchId);

        if (!string.IsNullOrWhiteSpace(filter.InvoiceNo))
            query = query.Where(s => s.SalesNo.Contains(filter.InvoiceNo));

        if (filter.CustomerLedgerId is > 0)
            query = query.Where(s => s.CustomerLedgerId == filter.CustomerLedgerId);

        // Sorting by date and then by sales number fixes the order in which serial numbers are
        // given out.
        var sales = await query.OrderBy(s => s.SalesDate).ThenBy(s => s.SalesNo).ToListAsync();
        var rows = new List<Gstr1B2cRowDto>();
        // SerialNo counts emitted line rows across the whole result and starts at 1; skipped sales
        // and filtered-out lines take no number.
        int serialNo = 0;

        foreach (var sale in sales)
        {
            var customer = sale.CustomerLedger;
            // A sale with no loaded customer ledger cannot be classified, so it is left out.
            if (customer == null) continue;

            // B2C: exclude registered buyers (GST types 1, 5, 6)
            if (customer.GstType == GstType.Registered || customer.GstType == GstType.SEZ || customer.GstType == GstType.Export)
                continue;

            // The place of supply is resolved from the customer's state text, and the state code
            // is taken from that resolved string, so an unmatched state gives "00-Unknown" and
            // "00".
            string placeOfSupply = ResolvePlaceOfSupply(customer.State);
            string stateCode = ExtractStateCode(placeOfSupply);

            if (!string.IsNullOrWhiteSpace(filter.PlaceOfSupply) &&
                !placeOfSupply.Contains(filter.PlaceOfSupply, StringComparison.OrdinalIgnoreCase))
                continue;

            if (!string.IsNullOrWhiteSpace(filter.CustomerGstin) &&
                !(customer.GstNo ?? "").Contains(filter.CustomerGstin.Trim(), StringComparison.OrdinalIgnoreCase))
                continue;

            var itemsToProcess = sale.Items
                .Where(i => !filter.GstRate.HasValue || i.GstRate == filter.GstRate.Value)
                .ToList();

            // If a GST-rate filter leaves no line of the sale, the whole invoice is dropped.
            if (itemsToProcess.Count == 0) continue;

            // The class uses the invoice's NetAmount, not the total of the filtered lines, so
            // every line of one sale gets the same class.
            string b2cClass = ClassifyB2c(customer.GstType, sale.IsInterState, sale.NetAmount);
            if (!string.IsNullOrWhiteSpace(filter.B2cType) &&
                !b2cClass.Equals(filter.B2cType, StringComparison.OrdinalIgnoreCase))
                continue;

            foreach (var item in itemsToProcess)
            {
                serialNo++;
                string classification = ClassifyB2c(customer.GstType, sale.IsInterState, sale.NetAmount);

                rows.Add(new Gstr1B2cRowDto
                {
                    SerialNo = serialNo,
                    SalesTransactionId = sale.SalesTransactionId,
                    InvoiceDate = sale.SalesDate,
                    InvoiceNumber = sale.SalesNo,
                    CustomerName = customer.LedgerName,
                    CustomerGstin = customer.GstNo,
                    PlaceOfSupply = placeOfSupply,
                    StateCode = stateCode,
                    TaxableValue = item.TaxableAmount,
                    GstRate = item.GstRate,
                    CgstAmount = item.CgstAmount,
                    SgstAmount = item.SgstAmount,
                    IgstAmount = item.IgstAmount,
                    CessAmount = 0,
                    InvoiceTotal = item.LineTotal,
                    B2cClassification = classification
                });
            }
        }

        return rows;
    }

    public Gstr1B2cSummaryDto GetSummary(List<Gstr1B2cRowDto> rows)
    {
        // Rows are per line, so invoices are counted by distinct sale id; one sale with 3 lines
        // counts as 1 invoice and 3 line items. An empty list gives zero for every total.
        int totalInvoices = rows.Select(r => r.SalesTransactionId).Distinct().Count();
        return new Gstr1B2cSummaryDto
        {
            TotalInvoices = totalInvoices,
            TotalLineItems = rows.Count,
            TotalTaxableValue = rows.Sum(r => r.TaxableValue),
            TotalCgst = rows.Sum(r => r.CgstAmount),
            TotalSgst = rows.Sum(r => r.SgstAmount),
            TotalIgst = rows.Sum(r => r.IgstAmount),
            TotalCess = rows.Sum(r => r.CessAmount),
            GrandTotal = rows.Sum(r => r.InvoiceTotal)
        };
    }

    private static string ResolvePlaceOfSupply(string? customerState)
    {
        // Matching tries the state name first and then the state code, each compared after
        // trimming; any text that matches neither gives the unknown entry.
        if (string.IsNullOrWhiteSpace(customerState)) return "00-Unknown";

        var match = IndianStates.All.FirstOrDefault(s =>
            s.Name.Equals(customerState.Trim(), StringComparison.OrdinalIgnoreCase));
        if (match != null) return $"{match.Code}-{match.Name}";

        var codeMatch = IndianStates.All.FirstOrDefault(s =>
            s.Code == customerState.Trim());
        if (codeMatch != null) return $"{codeMatch.Code}-{codeMatch.Name}";

        return "00-Unknown";
    }

    private static string ExtractStateCode(string placeOfSupply)
    {
        // Only the part before the first '-' is used, and it must be exactly two characters:
        // "00-Unknown" gives "00", and a prefix such as "123" falls back to "00".
        if (string.IsNullOrWhiteSpace(placeOfSupply) || !placeOfSupply.Contains('-'))
            return "00";
        var parts = placeOfSupply.Split('-');
        var code = parts[0].Trim();
        return code.Length == 2 ? code : "00";
    }

    /// <summary>
    /// Interstate unregistered or import sales with an invoice value above 2,50,000 count as B2CL,
    /// all other ones as B2CS; composition is always B2CS and other types fall back to "B2C".
    /// </summary>
    private static string ClassifyB2c(GstType gstType, bool isInterState, decimal invoiceValue)
    {
        // The 250000 limit is a strict greater-than: an unregistered interstate sale of 300000 is
        // B2CL, while one of exactly 250000 is B2CS, as is any sale that is not interstate.
        return gstType switch
        {
            GstType.Unregistered when isInterState && invoiceValue > 250000m => "B2CL (Interstate > 2.5L)",
            GstType.Unregistered => "B2CS (Local)",
            GstType.Import when isInterState && invoiceValue > 250000m => "B2CL (Interstate > 2.5L)",
            GstType.Import => "B2CS (Local)",
            GstType.Composition => "B2CS (Composition)",
            _ => "B2C"
        };
    }
}
