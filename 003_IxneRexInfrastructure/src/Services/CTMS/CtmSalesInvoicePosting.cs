/*
 * Builds an unsaved, posted credit sales invoice and its accounting voucher from the non-deleted
 * lines of a CTM delivery challan. It first checks the customer ledger, the open financial year
 * and the GST state setup. It then turns each challan line into an invoice item, splitting tax as
 * intra-state or inter-state, and totals the header from the items. The voucher credits each sales
 * ledger and each output tax ledger and debits the customer once, and it must balance. Missing
 * accounting-year or voucher-type rows are added to the context along the way, and nothing is
 * saved here, so the caller must call SaveChanges.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.Sales;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS;

/// <summary>Creates a standard accounts-integrated credit sales invoice from a CTM delivery challan.</summary>
internal static class CtmSalesInvoicePosting
{
    /// <summary>
    /// Returns the sale tracked as Added with its voucher attached. When acceptLedgerBalanceOnly
    /// lets through a customer without bill-wise settlement, the customer debit is posted without a
    /// bill allocation.
    /// </summary>
    public static async Task<SalesTransaction> CreateAsync(
        ErpDbContext db,
        CtmTransaction dc,
        string invoiceNo,
        DateTime invoiceDate,
        string user,
        bool acceptLedgerBalanceOnly = false)
    {
        // Runs before any database query and uses the same quantity fallback as the line loop:
        // billing quantity when positive, otherwise cylinder quantity.
        CtmInvoiceAmounts.ValidateBillableTotal(dc.Details
            .Where(x => !x.IsDeleted)
            .Select(x => (x.LineNo, x.BillingQty > 0 ? x.BillingQty : x.CylinderQty, x.Rate)));

        // SingleAsync throws if the branch row is missing. Company is loaded so a blank branch
        // state can fall back to the company state.
        var branch = await db.AdmBranches
            .Include(x => x.Company)
            .SingleAsync(x => x.BranchId == dc.BranchId);

        var customer = await db.AccLedgers.SingleOrDefaultAsync(x =>
            x.AccLedgerId == dc.LedgerId &&
            x.BranchId == dc.BranchId &&
            x.IsActive &&
            !x.IsDeleted)
            ?? throw new InvalidOperationException("Select an active customer ledger in this branch.");

        if (!customer.EnableBillWiseSettlement && !acceptLedgerBalanceOnly)
            throw new InvalidOperationException("Enable bill-wise settlement on the customer before generating the invoice.");

        var date = DateOnly.FromDateTime(invoiceDate);
        // The company-level year must be open and cover the invoice date, with both endpoints
        // inclusive. Its code then finds the branch accounting year.
        var year = await db.AdmFinancialYears.FirstOrDefaultAsync(x =>
            x.CompanyId == branch.CompanyId && !x.IsClosed &&
            x.FromDate <= invoiceDate.Date && x.ToDate >= invoiceDate.Date)
            ?? throw new InvalidOperationException("No open financial year covers the invoice date.");
        var accountingYear = await db.AccFinancialYears.FirstOrDefaultAsync(x =>
            x.BranchId == dc.BranchId && x.Code == year.FinancialYearCode);

        if (accountingYear?.IsClosed == true)
            throw new InvalidOperationException("The accounting financial year is closed.");

        // When the branch has no accounting year with that code, one is built from the company
        // year. Its Id stays 0 until saved, which is what the next check uses to decide whether to
        // Add it.
        accountingYear ??= new AccFinancialYear
        {
            BranchId = dc.BranchId,
            Code = year.FinancialYearCode,
            Name = year.FinancialYearName,
            FromDate = DateOnly.FromDateTime(year.FromDate),
            ToDate = DateOnly.FromDateTime(year.ToDate),
            IsCurrent = year.IsCurrent,
            UserCreated = user
        };
        if (accountingYear.AccFinancialYearId == 0)
            db.AccFinancialYears.Add(accountingYear);

        // With no branch configuration, a default AccSalesConfiguration is used, so its property
        // defaults decide GST and rate inclusivity.
        var config = await db.AccSalesConfigurations.AsNoTracking().FirstOrDefaultAsync(x => x.BranchId == dc.BranchId) ?? new AccSalesConfiguration();
        var branchState = string.IsNullOrWhiteSpace(branch.State) ? branch.Company?.State : branch.State;
        if (config.EnableGst && (string.IsNullOrWhiteSpace(branchState) || string.IsNullOrWhiteSpace(customer.State)))
            throw new InvalidOperationException("Set the branch/company and customer states before generating a GST invoice.");

        // States are compared trimmed and case-insensitively, so " Kerala" and "KERALA" count as
        // intra-state. When GST is off, this is always false.
        var interState = config.EnableGst && !string.Equals(branchState?.Trim(), customer.State?.Trim(), StringComparison.OrdinalIgnoreCase);
        var details = dc.Details.Where(x => !x.IsDeleted).OrderBy(x => x.LineNo).ToList();
        if (details.Count == 0)
            throw new InvalidOperationException("The DC has no billable lines.");

        // Only active, non-deleted items of this branch are loaded. A challan line whose item is
        // filtered out fails inside the loop with that line's number.
        var ids = details.Select(x => x.ItemId).Distinct().ToList();
        var items = await db.InvItems.Include(x => x.ItemGroup)
            .Where(x => ids.Contains(x.InvItemId) && x.BranchId == dc.BranchId && x.IsActive && !x.IsDeleted)
            .ToDictionaryAsync(x => x.InvItemId);

        var sale = new SalesTransaction
        {
            BranchId = dc.BranchId, FinancialYear = accountingYear, SalesNo = invoiceNo, SalesDate = date,
            CustomerLedgerId = dc.LedgerId, DeliveryChallanNo = dc.RefNo,
            DeliveryChallanDate = DateOnly.FromDateTime(dc.RefDate), VehicleNo = dc.TruckNo, OrderNo = dc.OrderNo,
            PaymentTerms = "Credit", DueDays = customer.CreditDays, EnableGst = config.EnableGst,
            IsInterState = interState, Status = SalesStatus.Posted,
            Narration = $"Credit sales bill {invoiceNo} raised to {customer.LedgerName} against DC {dc.RefNo}.",
            UserCreated = user
        };

        foreach (var d in details)
        {
            if (!items.TryGetValue(d.ItemId, out var item))
                throw new InvalidOperationException($"DC line {d.LineNo} has an inactive or unavailable item.");
            // The sales ledger is taken from the item first, then its item group, then the branch
            // default. The chosen ledger must be active in the branch.
            var ledger = item.SalesLedgerId ?? item.ItemGroup?.SalesLedgerId ?? config.DefaultSalesLedgerId;
            if (ledger is null || !await db.AccLedgers.AnyAsync(x => x.AccLedgerId == ledger.Value && x.BranchId == dc.BranchId && x.IsActive && !x.IsDeleted))
                throw new InvalidOperationException($"Configure the sales ledger for {item.ItemName}.");

            // A zero rate is allowed, but a missing or negative rate, or a quantity that is not
            // positive after the fallback, is rejected.
            var qty = d.BillingQty > 0 ? d.BillingQty : d.CylinderQty;
            if (qty <= 0 || d.Rate is null || d.Rate < 0)
                throw new InvalidOperationException($"Check the billing quantity and rate for DC line {d.LineNo}.");
            // Any non-zero rent amount on a line stops the whole invoice.
            if ((d.RentAmount ?? 0) != 0)
                throw new InvalidOperationException("This DC includes rental charges. Configure a separate rental invoice before posting this DC.");

            var taxRate = config.EnableGst ? item.GstRate : 0m;
            var (taxableLine, cgst, sgst, igst) = CtmInvoiceAmounts.Calculate(qty, d.Rate.Value, taxRate, config.RateInclusive, interState);
            // The stored split is rebuilt from this sum. Intra-state lines store taxSum minus cgst
            // as SGST and zero IGST. Inter-state lines put the whole sum into IGST. Either way,
            // the stored parts add up to the line's tax.
            var taxSum = cgst + sgst + igst;
            sale.Items.Add(new SalesTransactionItem
            {
                LineNo = sale.Items.Count + 1,
                LineType = item.MaintainStock ? SalesLineType.Goods : SalesLineType.Service,
                InvItemId = item.InvItemId,
                InvUnitId = d.UnitId,
                Description = item.ItemName,
                HsnSacCode = item.HsnSacCode,
                Quantity = qty,
                AlternateQuantity = d.CylinderQty,
                Rate = d.Rate.Value,
                NettRate = qty == 0 ? 0 : taxableLine / qty,
                GrossAmount = taxableLine,
                TaxableAmount = taxableLine,
                GstRate = taxRate,
                CgstAmount = cgst,
                SgstAmount = interState ? 0 : taxSum - cgst,
                IgstAmount = interState ? taxSum : 0,
                LineTotal = taxableLine + taxSum,
                SalesLedgerId = ledger.Value,
                BatchNo = d.BatchNo,
                UserCreated = user
            });
        }

        // Header totals are sums of the items. BalanceAmount starts equal to NetAmount because
        // nothing has been settled yet.
        sale.GrossAmount = sale.TaxableAmount = sale.Items.Sum(x => x.TaxableAmount);
        sale.CgstAmount = sale.Items.Sum(x => x.CgstAmount);
        sale.SgstAmount = sale.Items.Sum(x => x.SgstAmount);
        sale.IgstAmount = sale.Items.Sum(x => x.IgstAmount);
        sale.NetAmount = sale.BalanceAmount = sale.Items.Sum(x => x.LineTotal);
        // For example, a challan whose lines all have rate 0 produces a net of 0 and is rejected
        // here.
        if (sale.NetAmount <= 0)
            throw new InvalidOperationException("The invoice total must be greater than zero.");

        // When the branch has no sales voucher type, a system one is created and added so the
        // voucher can reference it.
        var voucherType = await db.AccVoucherTypes.FirstOrDefaultAsync(x => x.BranchId == dc.BranchId && x.VoucherType == VoucherType.Sales)
            ?? new AccVoucherType { BranchId = dc.BranchId, VoucherType = VoucherType.Sales, VoucherTypeCode = "SALES", VoucherTypeName = "Sales Voucher", Prefix = "SAL", IsSystem = true, UserCreated = user };
        if (voucherType.AccVoucherTypeId == 0) db.AccVoucherTypes.Add(voucherType);

        var voucher = new AccVoucher
        {
            BranchId = dc.BranchId, AccFinancialYear = accountingYear, AccVoucherType = voucherType,
            VoucherNo = invoiceNo, VoucherDate = date, ReferenceNo = invoiceNo,
            Narration = sale.Narration, Status = VoucherStatus.Posted, UserCreated = user
        };
        // Writes one credit per distinct sales ledger. For example, lines of 500 and 300 on the
        // same ledger become a single credit of 800.
        foreach (var group in sale.Items.GroupBy(x => x.SalesLedgerId))
            voucher.Details.Add(new AccVoucherDetail
            {
                LineNo = voucher.Details.Count + 1, AccLedgerId = group.Key,
                CreditAmount = group.Sum(x => x.TaxableAmount), Narration = sale.Narration, UserCreated = user
            });

        // Each non-zero tax total is credited to the first active ledger of the matching system
        // type. FirstOrDefaultAsync yields 0 when there is none, which triggers the error.
        foreach (var tax in new[] { (LedgerSystemType.OutputCGST, sale.CgstAmount), (LedgerSystemType.OutputSGST, sale.SgstAmount), (LedgerSystemType.OutputIGST, sale.IgstAmount) })
        {
            if (tax.Item2 == 0) continue;
            var taxLedger = await db.AccLedgers.Where(x => x.BranchId == dc.BranchId && x.IsActive && !x.IsDeleted && x.SystemLedgerType == tax.Item1)
                .Select(x => x.AccLedgerId).FirstOrDefaultAsync();
            if (taxLedger == 0)
                throw new InvalidOperationException($"Configure the {tax.Item1} ledger before generating the invoice.");
            voucher.Details.Add(new AccVoucherDetail
            {
                LineNo = voucher.Details.Count + 1, AccLedgerId = taxLedger,
                CreditAmount = tax.Item2, Narration = invoiceNo, UserCreated = user
            });
        }

        // The single customer debit equals NetAmount, which is the taxable total plus all three
        // tax totals, so it should match the credits written above.
        var receivable = new AccVoucherDetail
        {
            LineNo = voucher.Details.Count + 1, AccLedgerId = customer.AccLedgerId,
            DebitAmount = sale.NetAmount, ReferenceNo = invoiceNo, Narration = sale.Narration, UserCreated = user
        };
        // The allocation opens a new bill reference due after the customer's credit days. With 30
        // credit days, it falls due 30 days after the invoice date.
        if (customer.EnableBillWiseSettlement)
            receivable.BillAllocations.Add(new AccVoucherBillAllocation
            {
                ReferenceType = BillReferenceType.NewReference, ReferenceNo = invoiceNo,
                DueDate = date.AddDays(customer.CreditDays), Amount = sale.NetAmount, UserCreated = user
            });
        voucher.Details.Add(receivable);

        voucher.TotalDebit = voucher.Details.Sum(x => x.DebitAmount);
        voucher.TotalCredit = voucher.Details.Sum(x => x.CreditAmount);
        // Stops posting if the per-ledger and per-tax credits do not add up to the debit.
        if (voucher.TotalDebit != voucher.TotalCredit)
            throw new InvalidOperationException("The invoice accounting entry is not balanced.");

        // Linking the voucher through the navigation property means adding the sale also adds the
        // voucher, its details and its allocations.
        sale.Voucher = voucher;
        db.SalesTransactions.Add(sale);
        return sale;
    }
}
