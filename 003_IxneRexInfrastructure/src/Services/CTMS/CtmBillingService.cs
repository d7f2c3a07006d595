/*
 * Lists posted Sales CTM transactions that have no live invoice link, posts an invoice for one of
 * them, and lists, cancels or restores the invoice links. GenerateInvoiceAsync checks the
 * transaction and its rates through CheckPreparationAsync and draws a number from the number
 * series. It then re-reads the transaction and link inside a serializable database transaction and
 * hands posting to CtmSalesInvoicePosting before saving the link. Every query is scoped by branch
 * id. Rule failures come back as a CtmSaveResultDto built by Fail rather than as exceptions.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Extensions;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace IxneRex.Infrastructure.Services.CTMS;

public class CtmBillingService : ICtmBillingService
{
    /// <summary>
    /// Used only by GenerateInvoiceAsync to draw the next invoice sequence.
    /// </summary>
    private INumberSeriesService _numberSeries;

    private readonly ErpDbContext _context;

    public CtmBillingService(ErpDbContext context, INumberSeriesService numberSeries)
    {
        _numberSeries = numberSeries;
        _context = context;
    }

    public async Task<List<CtmInvoiceDcDto>> GetUnbilledDcsAsync(long branchId)
    {
        List<long> billedTxIds = await _context.CtmInvoiceDcLinks.AsNoTracking().Where((CtmInvoiceDcLink x) => x.BranchId == branchId && !x.IsVoid && !x.IsDeleted).Select((CtmInvoiceDcLink x) => x.CtmTransactionId).ToListAsync();
        List<CtmTransaction> list = await _context.CtmTransactions.AsNoTracking().Include((CtmTransaction x) => x.Details).Where((CtmTransaction x) => x.BranchId == branchId && !x.IsDeleted && x.Status == CtmTransactionStatus.Posted && x.MoveType == CtmMoveType.Sales)
            .ToListAsync();
        List<CtmInvoiceDcDto> result = [];
        foreach (CtmTransaction tx in list.Where((CtmTransaction x) => !billedTxIds.Contains(x.CtmTransactionId)))
        {
            // Each line uses BillingQty when it is positive, otherwise CylinderQty, times the rate
            // (a missing rate counts as 0). The product is rounded to 2 places away from zero,
            // then the rent is added. Example: CylinderQty 3, Rate 12.345 gives 37.035, which
            // rounds to 37.04; with rent 5 the line adds 42.04.
            decimal amount = tx.Details.Where((CtmTransactionDetail d) => !d.IsDeleted).Sum((CtmTransactionDetail d) => decimal.Round(((d.BillingQty > 0m) ? d.BillingQty : d.CylinderQty) * (d.Rate ?? 0m), 2, MidpointRounding.AwayFromZero) + (d.RentAmount ?? 0m));
            // The ledger name and the preparation check are awaited inside the loop, so each
            // transaction costs extra queries. PreparationError stays null when the transaction
            // can be billed.
            result.Add(new CtmInvoiceDcDto
            {
                CtmTransactionId = tx.CtmTransactionId,
                RefNo = tx.RefNo,
                RefDate = tx.RefDate,
                LedgerId = tx.LedgerId,
                LedgerName = await _context.AccLedgers.Where((AccLedger l) => l.AccLedgerId == tx.LedgerId).Select((AccLedger l) => l.LedgerName).FirstOrDefaultAsync() ?? "",
                GrandTotal = amount,
                PreparationError = await CheckPreparationAsync(tx),
                LineCount = tx.Details.Count((CtmTransactionDetail d) => !d.IsDeleted),
                Remarks = tx.Remarks
            });
        }
        return result.OrderBy((CtmInvoiceDcDto x) => x.RefDate).ToList();
    }

    /// <summary>
    /// Returns a confirmation request instead of posting when the customer ledger has bill-wise
    /// settlement off. The caller then retries with acceptLedgerBalanceOnly set to true.
    /// </summary>
    public async Task<CtmSaveResultDto> GenerateInvoiceAsync(long ctmTransactionId, DateTime invoiceDate, long branchId, string user, bool acceptLedgerBalanceOnly = false)
    {
        string invoiceNo;
        // An unset DateTime means the caller gave no date.
        if (invoiceDate == default(DateTime))
        {
            return Fail("Invoice date is required.");
        }
        CtmInvoiceDcLink? existing = await _context.CtmInvoiceDcLinks.AsNoTracking().FirstOrDefaultAsync((CtmInvoiceDcLink x) => x.BranchId == branchId && x.CtmTransactionId == ctmTransactionId);
        // A cancelled link blocks generation. An active link is reused below, keeping its number
        // and date.
        if (existing?.IsVoid == true || existing?.IsDeleted == true)
        {
            return Fail("This DC has a cancelled invoice link. Restore/review the original invoice instead of generating a duplicate.");
        }
        // This read is untracked and used only for checks. The tracked copy is loaded again inside
        // the database transaction.
        CtmTransaction? dc = await _context.CtmTransactions.AsNoTracking().Include((CtmTransaction x) => x.Details).FirstOrDefaultAsync((CtmTransaction x) => x.CtmTransactionId == ctmTransactionId && x.BranchId == branchId && !x.IsDeleted);
        if (dc == null || dc.Status != CtmTransactionStatus.Posted || dc.MoveType != CtmMoveType.Sales)
        {
            return Fail("Select a posted Sales DC before generating an invoice.");
        }
        string preparationError = await CheckPreparationAsync(dc);
        if (preparationError != null)
        {
            return Fail(preparationError);
        }
        // The query yields false both when the flag is off and when no ledger matches in this
        // branch. Either case needs confirmation.
        if (!await _context.AccLedgers.Where((AccLedger x) => x.AccLedgerId == dc!.LedgerId && x.BranchId == branchId).Select((AccLedger x) => x.EnableBillWiseSettlement).FirstOrDefaultAsync() && !acceptLedgerBalanceOnly)
        {
            return new CtmSaveResultDto
            {
                RequiresLedgerBalanceConfirmation = true,
                Message = "Bill-wise settlement is disabled. Continue with customer ledger balance only? Payments will not be allocated to this invoice."
            };
        }
        try
        {
            if (existing != null)
            {
                invoiceNo = existing.InvoiceNo;
                invoiceDate = existing.InvoiceDate;
            }
            else
            {
                // The financial-year code is part of both the series name and the invoice number,
                // so each year has its own sequence.
                string fy = FinancialYearHelper.CodeForDate(invoiceDate);
                // Numbers are drawn until none is used by a link, a Sales transaction or a voucher
                // in this branch. Query filters are ignored, so soft-deleted rows also block a
                // number. Example: fy code X and sequence 00007 give INV-X-00007.
                do
                {
                    string seqNo = await _numberSeries.GenerateOrCreateAsync(branchId, "CTM", "INV-" + fy, "Sales Invoice " + fy, 5);
                    invoiceNo = "INV-" + fy + "-" + seqNo;
                    // Checked on every draw, before the number is used anywhere.
                    if (invoiceNo.Length > 50)
                    {
                        return Fail("The configured invoice number exceeds 50 characters.");
                    }
                }
                while (await _context.CtmInvoiceDcLinks.IgnoreQueryFilters().AnyAsync((CtmInvoiceDcLink x) => x.BranchId == branchId && x.InvoiceNo == invoiceNo) || await _context.SalesTransactions.IgnoreQueryFilters().AnyAsync((SalesTransaction x) => x.BranchId == branchId && x.SalesNo == invoiceNo) || await _context.AccVouchers.IgnoreQueryFilters().AnyAsync((AccVoucher x) => x.BranchId == branchId && x.VoucherNo == invoiceNo));
            }
            // The number is chosen before this transaction starts. Every return inside the using
            // block disposes the transaction without a commit, so nothing tracked is saved.
            IDbContextTransaction transaction = await _context.Database.BeginTransactionAsync(System.Data.IsolationLevel.Serializable);
            await using (transaction)
            {
                // SingleAsync throws InvalidOperationException if the transaction was deleted
                // since the first read. That exception is turned into a failure message below.
                CtmTransaction trackedDc = await _context.CtmTransactions.Include((CtmTransaction x) => x.Details).SingleAsync((CtmTransaction x) => x.CtmTransactionId == ctmTransactionId && x.BranchId == branchId && !x.IsDeleted);
                CtmInvoiceDcLink? link = null;
                if (trackedDc.Status != CtmTransactionStatus.Posted || trackedDc.MoveType != CtmMoveType.Sales)
                {
                    return Fail("The DC is no longer available for billing.");
                }
                // Read again, tracked, because a link may have been added or cancelled since the
                // first check.
                link = await _context.CtmInvoiceDcLinks.FirstOrDefaultAsync((CtmInvoiceDcLink x) => x.BranchId == branchId && x.CtmTransactionId == ctmTransactionId);
                if (link != null)
                {
                    if (link.IsVoid || link.IsDeleted)
                    {
                        return Fail("The invoice link has been cancelled.");
                    }
                    // An existing link's number and date override the ones drawn above.
                    invoiceNo = link.InvoiceNo;
                    invoiceDate = link.InvoiceDate;
                }
                // Also stops a second posting for an active link whose invoice is already in
                // Sales.
                SalesTransaction? salesTransaction = await _context.SalesTransactions.IgnoreQueryFilters().FirstOrDefaultAsync((SalesTransaction x) => x.BranchId == branchId && x.SalesNo == invoiceNo);
                if (salesTransaction != null)
                {
                    return Fail($"Invoice {invoiceNo} already exists in Sales Entry ({salesTransaction.Status}). No duplicate was created.");
                }
                if (await _context.AccVouchers.IgnoreQueryFilters().AnyAsync((AccVoucher x) => x.BranchId == branchId && x.VoucherNo == invoiceNo))
                {
                    return Fail("An accounting voucher already uses this invoice number. Review it before posting.");
                }
                // Posting runs before the link is added. Both are written by the single
                // SaveChangesAsync below, so they commit together.
                await CtmSalesInvoicePosting.CreateAsync(_context, trackedDc, invoiceNo, invoiceDate, user, acceptLedgerBalanceOnly);
                if (link == null)
                {
                    link = new CtmInvoiceDcLink
                    {
                        BranchId = branchId,
                        CtmTransactionId = ctmTransactionId,
                        InvoiceNo = invoiceNo,
                        InvoiceDate = invoiceDate,
                        LedgerId = trackedDc.LedgerId,
                        UserCreated = user
                    };
                    _context.CtmInvoiceDcLinks.Add(link);
                }
                await _context.SaveChangesAsync();
                await transaction.CommitAsync();
                // For a new link, the id is filled in by SaveChangesAsync.
                return new CtmSaveResultDto
                {
                    Success = true,
                    Message = "Invoice " + invoiceNo + " posted to Sales, customer outstanding and Day Book.",
                    Id = link.CtmInvoiceDcLinkId
                };
            }
        }
        catch (InvalidOperationException ex)
        {
            // Carries messages from SingleAsync or the posting helper to the caller.
            return Fail(ex.Message);
        }
        catch (DbUpdateException)
        {
            // The transaction was not committed when this is reached, so its changes are not kept.
            return Fail("Invoice posting could not be completed. Nothing was partially posted; refresh and check for an existing invoice before retrying.");
        }
    }

    public async Task<List<CtmInvoiceDcLinkDto>> GetLinksAsync(long branchId)
    {
        // Voided links are included and only deleted ones are left out. SalesTransactionId is null
        // when no Sales document has the invoice number. RefDate falls back to the invoice date
        // when the transaction is missing.
        return await (from m in _context.CtmInvoiceDcLinks.AsNoTracking()
            where m.BranchId == branchId && !m.IsDeleted
            select new CtmInvoiceDcLinkDto
            {
                CtmInvoiceDcLinkId = m.CtmInvoiceDcLinkId,
                CtmTransactionId = m.CtmTransactionId,
                RefNo = ((m.Transaction != null) ? m.Transaction.RefNo : ""),
                RefDate = ((m.Transaction != null) ? m.Transaction.RefDate : m.InvoiceDate),
                SalesTransactionId = (from s in _context.SalesTransactions.IgnoreQueryFilters()
                    where s.BranchId == branchId && s.SalesNo == m.InvoiceNo
                    select (long?)s.SalesTransactionId).FirstOrDefault(),
                InvoiceNo = m.InvoiceNo,
                InvoiceDate = m.InvoiceDate,
                LedgerId = m.LedgerId,
                LedgerName = (from l in _context.AccLedgers
                    where l.AccLedgerId == m.LedgerId
                    select l.LedgerName).FirstOrDefault() ?? "",
                IsVoid = m.IsVoid,
                Remarks = m.Remarks
            }).OrderByDescending((CtmInvoiceDcLinkDto x) => x.InvoiceDate).ToListAsync();
    }

    /// <summary>
    /// Only links with no Sales document of the same number can be voided. Voiding just sets IsVoid
    /// and changes no accounting rows.
    /// </summary>
    public async Task<CtmSaveResultDto> VoidLinkAsync(long id, long branchId)
    {
        CtmInvoiceDcLink? link = await _context.CtmInvoiceDcLinks.FirstOrDefaultAsync((CtmInvoiceDcLink x) => x.CtmInvoiceDcLinkId == id && x.BranchId == branchId && !x.IsDeleted);
        if (link == null)
        {
            return Fail("Invoice link not found.");
        }
        if (await _context.SalesTransactions.IgnoreQueryFilters().AnyAsync((SalesTransaction x) => x.BranchId == branchId && x.SalesNo == link.InvoiceNo))
        {
            return Fail("This link belongs to a Sales invoice. Cancel the invoice in Sales Entry; the DC link must remain for audit.");
        }
        link.IsVoid = true;
        await _context.SaveChangesAsync();
        return new CtmSaveResultDto
        {
            Success = true,
            Message = "Invoice/DC link cancelled. The DC is retained; no accounting entries were reversed."
        };
    }

    /// <summary>
    /// Reverses VoidLinkAsync under the same Sales-document rule, and only for a link that is
    /// currently void.
    /// </summary>
    public async Task<CtmSaveResultDto> RestoreLinkAsync(long id, long branchId, string user)
    {
        CtmInvoiceDcLink? link = await _context.CtmInvoiceDcLinks.FirstOrDefaultAsync((CtmInvoiceDcLink x) => x.CtmInvoiceDcLinkId == id && x.BranchId == branchId && !x.IsDeleted);
        if (link == null)
        {
            return Fail("Invoice link not found.");
        }
        if (!link.IsVoid)
        {
            return Fail("This invoice/DC link is already active.");
        }
        if (await _context.SalesTransactions.IgnoreQueryFilters().AnyAsync((SalesTransaction x) => x.BranchId == branchId && x.SalesNo == link.InvoiceNo))
        {
            return Fail("This link belongs to a Sales invoice. Restore the invoice in Sales Entry; the DC link remains for audit.");
        }
        link.IsVoid = false;
        link.UserModified = user;
        await _context.SaveChangesAsync();
        return new CtmSaveResultDto
        {
            Success = true,
            Message = "Invoice/DC link restored. You can now post the original invoice to Sales."
        };
    }

    /// <summary>
    /// Returns null when every non-deleted line passes ValidateBillableTotal. Otherwise it returns
    /// the validator's message plus one explanation per line with a missing or non-positive rate.
    /// </summary>
    private async Task<string> CheckPreparationAsync(CtmTransaction dc)
    {
        try
        {
            // Uses the same quantity choice as the amount in GetUnbilledDcsAsync.
            CtmInvoiceAmounts.ValidateBillableTotal(from x in dc.Details
                where !x.IsDeleted
                select (x.LineNo, (x.BillingQty > 0m) ? x.BillingQty : x.CylinderQty, x.Rate));
            return null!;
        }
        catch (InvalidOperationException ex)
        {
            List<string> messages = new List<string> { ex.Message };
            // The database is queried for each such line, for the item name and for the party
            // rates.
            using (IEnumerator<CtmTransactionDetail> enumerator = dc.Details.Where((CtmTransactionDetail x) => !x.IsDeleted && x.Rate.GetValueOrDefault() <= 0m).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    CtmTransactionDetail line = enumerator.Current;
                    string itemName = (await _context.InvItems.Where((InvItem x) => x.InvItemId == line.ItemId && x.BranchId == dc.BranchId).Select((InvItem x) => x.ItemName).FirstOrDefaultAsync() ?? $"Item {line.ItemId}");
                    // Sorted newest first, so FirstOrDefault on the next line gives the latest
                    // rate effective on or before the transaction date.
                    List<CtmPartyItemRate> rates = await _context.CtmPartyItemRates.AsNoTracking().Where((CtmPartyItemRate x) => x.BranchId == dc.BranchId && x.LedgerId == dc.LedgerId && x.ItemId == line.ItemId && x.IsActive && !x.IsDeleted).OrderByDescending((CtmPartyItemRate x) => x.EffectiveDate).ToListAsync();
                    CtmPartyItemRate? eligible = rates.FirstOrDefault((CtmPartyItemRate x) => x.EffectiveDate.Date <= dc.RefDate.Date);
                    // The earliest rate that starts after the transaction date. It explains a
                    // missing rate only when no eligible rate exists.
                    CtmPartyItemRate? future = rates.Where((CtmPartyItemRate x) => x.EffectiveDate.Date > dc.RefDate.Date).OrderBy((CtmPartyItemRate x) => x.EffectiveDate).FirstOrDefault();
                    // There are three cases. A rate starts only after the transaction date; no
                    // rate exists at all; or a valid rate exists but the saved line still holds
                    // the old rate.
                    string reason = ((eligible == null) ? ((future != null) ? $"Party rate {future.Rate:N2} starts {future.EffectiveDate:dd-MMM-yyyy}, after DC date {dc.RefDate:dd-MMM-yyyy}." : "No applicable party rate was found for this branch, customer and DC date.") : $"Party rate {eligible.Rate:N2} is effective from {eligible.EffectiveDate:dd-MMM-yyyy}; the saved DC rate has not been updated.");
                    messages.Add($"{itemName}, line {line.LineNo}: saved DC rate is {line.Rate.GetValueOrDefault():N2}. {reason}");
                }
            }
            // Joined with single spaces into one message that can be shown to the user.
            return string.Join(" ", messages);
        }
    }

    /// <summary>
    /// Shared failure result with Success false and the given message.
    /// </summary>
    private static CtmSaveResultDto Fail(string message)
    {
        return new CtmSaveResultDto
        {
            Success = false,
            Message = message
        };
    }
}
