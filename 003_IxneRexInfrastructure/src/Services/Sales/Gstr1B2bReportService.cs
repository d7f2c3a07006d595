/*
 * Builds the B2B section of a GSTR-1 return from posted sales, then checks and totals it.
 * GetB2bInvoicesAsync loads the company's active branches and pulls GST-enabled posted sales in
 * the date range, along with each sale's customer ledger and items. It keeps only sales whose
 * customer is registered or SEZ with a GSTIN and maps each one to an invoice DTO with per-rate
 * item lines. ValidateAsync and GetSummary work only on that in-memory list and never touch the
 * database, so callers fetch first and then pass the same list to either.
 */
using IxneRex.Core.Constants;
using IxneRex.Core.DTOs.Sales;
using IxneRex.Core.Interfaces.Sales;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Sales;

public class Gstr1B2bReportService : IGstr1B2bReportService
{
    private readonly ErpDbContext _db;

    public Gstr1B2bReportService(ErpDbContext db)
    {
        _db = db;
    }

    /// <summary>
    /// Returns invoices ordered by sales date and then sales number, or an empty list when nothing
    /// qualifies. Customer type, GSTIN and the optional GSTIN filter are applied in memory after
    /// the query runs, so every posted transaction in the range is loaded first.
    /// </summary>
    public async Task<List<Gstr1B2bInvoiceDto>> GetB2bInvoicesAsync(
        Gstr1B2bFilterDto filter, long companyId)
    {
        // Only active branches of the company are in scope, so a sale booked to an inactive branch
        // is left out even inside the period.
        var branchIds = await _db.AdmBranches
            .AsNoTracking()
            .Where(b => b.CompanyId == companyId && b.IsActive)
            .Select(b => b.BranchId)
            .ToListAsync();

        // Pull all finalised, GST-enabled transactions; registered customers are filtered below.
        var query = _db.SalesTransactions
            .AsNoTracking()
            .Include(s => s.CustomerLedger)
            .Include(s => s.Items)
            .Where(s =>
                branchIds.Contains(s.BranchId) &&
                s.SalesDate >= filter.FromDate &&
                s.SalesDate <= filter.ToDate &&
                s.Status == Core.Enums.Sales.SalesStatus.Posted &&
                s.EnableGst);

        // A BranchId of zero or less means all company branches. A positive id narrows the result
        // but must still be in the active-branch list, so an id from another company yields
        // nothing.
        if (filter.BranchId > 0)
            query = query.Where(s => s.BranchId == filter.BranchId);

        var transactions = await query
            .OrderBy(s => s.SalesDate)
            .ThenBy(s => s.SalesNo)
            .ToListAsync();

        var result = new List<Gstr1B2bInvoiceDto>();

        foreach (var st in transactions)
        {
            var customer = st.CustomerLedger;
            // A sale with no loaded customer ledger cannot supply a GSTIN and is dropped without
            // being reported.
            if (customer == null) continue;

            // B2B requires the RECIPIENT to be registered.
            // Include Registered (1) and Sez (5) — both have a GSTIN.
            if (customer.GstType != Core.Enums.GstType.Registered &&
                customer.GstType != Core.Enums.GstType.SEZ) continue;

            var gstin = customer.GstNo;
            // A registered customer with a blank GSTIN is skipped here rather than passed on to
            // validation. The optional filter value is trimmed and compared case-insensitively,
            // but the stored GSTIN is compared as stored.
            if (string.IsNullOrWhiteSpace(gstin)) continue;

            // GSTIN filter (specific customer)
            if (!string.IsNullOrWhiteSpace(filter.CustomerGstin) &&
                !gstin.Equals(filter.CustomerGstin.Trim(),
                              StringComparison.OrdinalIgnoreCase))
                continue;

            // Place of Supply
            var pos = ResolvePlaceOfSupply(customer.State);

            // Invoice type label for this row
            var invType = customer.GstType == Core.Enums.GstType.SEZ
                ? "SEZ supplies with payment of IGST"
                : "Regular";

            // Only lines with a positive rate are kept, so an invoice made up entirely of
            // nil-rated lines gets an empty Items list, which ValidateAsync reports. Cess is
            // always 0, and tax amounts are copied from the stored line rather than recomputed
            // from the rate.
            var items = st.Items
                .Where(i => i.GstRate > 0)
                .Select(i => new Gstr1B2bItemDto
                {
                    GstRate      = i.GstRate,
                    TaxableValue = i.TaxableAmount,
                    IgstAmount   = i.IgstAmount,
                    CgstAmount   = i.CgstAmount,
                    SgstAmount   = i.SgstAmount,
                    CessAmount   = 0,
                    HsnSacCode   = i.HsnSacCode
                })
                .ToList();

            // Reverse charge is fixed at "N" for every row. InvoiceValue is the transaction's net
            // amount, which validation reconciles against the item sums.
            result.Add(new Gstr1B2bInvoiceDto
            {
                SalesTransactionId = st.SalesTransactionId,
                RecipientGstin     = gstin.Trim(),
                RecipientName      = customer.LedgerName,
                InvoiceNumber      = st.SalesNo,
                InvoiceDate        = st.SalesDate,
                InvoiceValue       = st.NetAmount,
                PlaceOfSupply      = pos,
                ReverseCharge      = "N",
                InvoiceType        = invType,
                Items              = items
            });
        }

        return result;
    }

    // ── Validation ─────────────────────────────────────────────────
    public Task<Gstr1B2bValidationResult> ValidateAsync(
        List<Gstr1B2bInvoiceDto> invoices)
    {
        // Every invoice is checked and all problems are collected without stopping at the first
        // error, so one invoice can add several entries. The method awaits nothing and returns a
        // completed task.
        var result = new Gstr1B2bValidationResult();

        foreach (var inv in invoices)
        {
            // ── GSTIN presence and length (15 characters) ──
            if (string.IsNullOrWhiteSpace(inv.RecipientGstin))
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "GSTIN",
                    Message            = $"Invoice {inv.InvoiceNumber}: Customer has no GSTIN."
                });
            }
            else if (inv.RecipientGstin.Length != 15)
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "GSTIN",
                    Message            = $"Invoice {inv.InvoiceNumber}: GSTIN '{inv.RecipientGstin}' is not 15 characters."
                });
            }

            // ── Invoice number ─────────────────────────────────────────
            if (string.IsNullOrWhiteSpace(inv.InvoiceNumber))
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "InvoiceNumber",
                    Message            = $"Invoice ID {inv.SalesTransactionId}: Invoice number is empty."
                });
            }

            // This check runs independently of the empty check above. The null-conditional makes a
            // null number compare false, so only non-empty numbers longer than 16 characters are
            // flagged.
            if (inv.InvoiceNumber?.Length > 16)
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "InvoiceNumber",
                    Message            = $"Invoice {inv.InvoiceNumber}: Number exceeds 16 characters (GSTN limit)."
                });
            }

            // ── Place of Supply ────────────────────────────────────────
            if (string.IsNullOrWhiteSpace(inv.PlaceOfSupply) || inv.PlaceOfSupply == "00-Unknown")
            {
                // "00-Unknown" is the marker ResolvePlaceOfSupply returns when the customer's
                // state matches neither a state name nor a code.
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "PlaceOfSupply",
                    Message            = $"Invoice {inv.InvoiceNumber}: Place of Supply could not be determined."
                });
            }

            // ── Invoice value ──────────────────────────────────────────
            if (inv.InvoiceValue <= 0)
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "InvoiceValue",
                    Message            = $"Invoice {inv.InvoiceNumber}: Invoice value is zero or negative."
                });
            }

            // ── Line items exist ───────────────────────────────────────
            if (inv.Items.Count == 0)
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "Items",
                    Message            = $"Invoice {inv.InvoiceNumber}: No taxable line items found."
                });
            }

            // ── Line-level GST rate check ──────────────────────────────
            foreach (var item in inv.Items)
            {
                if (item.GstRate < 0)
                {
                    result.Errors.Add(new Gstr1B2bValidationError
                    {
                        InvoiceNumber      = inv.InvoiceNumber,
                        SalesTransactionId = inv.SalesTransactionId,
                        Field              = "GstRate",
                        Message            = $"Invoice {inv.InvoiceNumber}: Negative GST rate {item.GstRate}%."
                    });
                }
            }

            // Cess is included in the tax total, but it is zero for rows built by
            // GetB2bInvoicesAsync.
            var totalTax = inv.Items.Sum(i => i.IgstAmount + i.CgstAmount + i.SgstAmount + i.CessAmount);
            // taxablePlusTax is the taxable value plus tax. With lines of 1,000.00
            // taxable and 180.00 tax and an invoice value of 1,180.40, the difference is 0.40,
            // which stays within the one-rupee tolerance.
            var taxablePlusTax = inv.Items.Sum(i => i.TaxableValue) + totalTax;
            var diff     = Math.Abs(taxablePlusTax - inv.InvoiceValue);

            // A difference of exactly 1.00 passes, because only a difference above one rupee is an
            // error. Zero-rate lines were left out of Items but remain in the net amount, so their
            // value shows up in this difference.
            if (diff > 1.00m)
            {
                result.Errors.Add(new Gstr1B2bValidationError
                {
                    InvoiceNumber      = inv.InvoiceNumber,
                    SalesTransactionId = inv.SalesTransactionId,
                    Field              = "Reconciliation",
                    Message            = $"Invoice {inv.InvoiceNumber}: Taxable+Tax ({taxablePlusTax:N2}) differs from Invoice Value ({inv.InvoiceValue:N2}) by {diff:N2}."
                });
            }
        }

        return Task.FromResult(result);
    }

    // ── Summary ────────────────────────────────────────────────────
    public Gstr1B2bSummaryDto GetSummary(List<Gstr1B2bInvoiceDto> invoices) => new()
    {
        TotalInvoices      = invoices.Count,
        TotalLineItems     = invoices.Sum(i => i.Items.Count),
        TotalTaxableValue  = invoices.SelectMany(i => i.Items).Sum(x => x.TaxableValue),
        TotalIgst          = invoices.SelectMany(i => i.Items).Sum(x => x.IgstAmount),
        TotalCgst          = invoices.SelectMany(i => i.Items).Sum(x => x.CgstAmount),
        TotalSgst          = invoices.SelectMany(i => i.Items).Sum(x => x.SgstAmount),
        TotalCess          = invoices.SelectMany(i => i.Items).Sum(x => x.CessAmount),
        TotalInvoiceValue  = invoices.Sum(i => i.InvoiceValue)
    };

    // ── Private helper ─────────────────────────────────────────────
    private static string ResolvePlaceOfSupply(string? customerState)
    {
        // Returns a "code-name" string taken from IndianStates by matching the trimmed input first
        // by name and then by code. A blank state returns the unknown marker at once.
        if (string.IsNullOrWhiteSpace(customerState)) return "00-Unknown";

        // The name match ignores case, so "  kerala " and "KERALA" resolve to the same entry, and
        // the output uses the list's spelling rather than the customer's.
        var match = IndianStates.All.FirstOrDefault(s =>
            s.Name.Equals(customerState.Trim(), StringComparison.OrdinalIgnoreCase));

        if (match != null) return $"{match.Code}-{match.Name}";

        // The code match is exact and case-sensitive after trimming, so a state stored as its code
        // still resolves.
        var byCode = IndianStates.All.FirstOrDefault(s =>
            s.Code == customerState.Trim());

        if (byCode != null) return $"{byCode.Code}-{byCode.Name}";

        // Any other input yields the marker that ValidateAsync reports as an undetermined place of
        // supply.
        return "00-Unknown";
    }
}
