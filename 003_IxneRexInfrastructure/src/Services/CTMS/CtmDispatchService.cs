/*
 * Builds a billing view of cylinder deliveries made from vehicle loads and turns them into Sales
 * delivery challans (DCs). Delivered load lines that carry a customer ledger are grouped per load
 * and customer for the register. Each load is also summarised with counts of delivered, returned,
 * unposted and billed cylinders, where billed means the DC has a non-void invoice link.
 * CreateDcAsync turns one group into a posted Sales transaction priced from party rates, then
 * stamps each load line with the new transaction id so the group is not posted twice.
 * RepostDcAsync later re-prices an existing DC that has no invoice link at a chosen rate date,
 * changing only its rates, total and audit note.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Extensions;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using System.Data;

namespace IxneRex.Infrastructure.Services.CTMS;

public class CtmDispatchService : ICtmDispatchService
{
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeriesService;

    public CtmDispatchService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }

    // --- Dispatch register ---

    public async Task<List<CtmDispatchGroupDto>> GetDispatchGroupsAsync(long branchId, CtmDispatchSearchDto search)
    {
        // Delivered lines carrying a ledger are billing candidates.
        var rows = _context.CtmVehicleLoadDetails
            .AsNoTracking()
            .Include(x => x.Load)
            .ThenInclude(l => l!.Vehicle)
            .Where(x => !x.IsDeleted
                        && x.Status == CtmVehicleLoadDetailStatus.Delivered
                        && x.DeliveredToLedgerId != null
                        && x.Load != null
                        && x.Load.BranchId == branchId
                        && !x.Load.IsDeleted);

        // Both bounds compare dates only and are inclusive, so From and To set to the same day
        // return that day's loads whatever the time part of LoadDate.
        if (search.From.HasValue) rows = rows.Where(x => x.Load!.LoadDate.Date >= search.From.Value.Date);
        if (search.To.HasValue) rows = rows.Where(x => x.Load!.LoadDate.Date <= search.To.Value.Date);
        if (search.VehicleId.HasValue) rows = rows.Where(x => x.Load!.VehicleId == search.VehicleId.Value);
        if (search.LedgerId.HasValue) rows = rows.Where(x => x.DeliveredToLedgerId == search.LedgerId.Value);

        // Filtering runs in the database up to here; grouping and the lookups below run in memory
        // on the fetched lines.
        var lines = await rows.ToListAsync();

        // One group per load and customer pair. Every line in a group shares one load, so the Max
        // of LoadDate is that load's date; groups sort newest load first, then by ledger id.
        var groups = lines
            .GroupBy(x => new { x.CtmVehicleLoadId, LedgerId = x.DeliveredToLedgerId!.Value })
            .OrderByDescending(g => g.Max(x => x.Load!.LoadDate))
            .ThenBy(g => g.Key.LedgerId)
            .ToList();

        // Ids of DCs already posted from any fetched line, so DC numbers and invoice links are
        // fetched in two queries rather than once per group.
        var dcIds = lines.Where(x => x.PostedToCtmTransactionId != null)
            .Select(x => x.PostedToCtmTransactionId!.Value).Distinct().ToList();

        var dcNames = await _context.CtmTransactions.AsNoTracking()
            .Where(x => dcIds.Contains(x.CtmTransactionId))
            .ToDictionaryAsync(x => x.CtmTransactionId, x => x.RefNo);

        // ToDictionaryAsync throws on a repeated key, so this expects at most one non-void,
        // non-deleted invoice link per DC.
        var links = await _context.CtmInvoiceDcLinks.AsNoTracking()
            .Where(x => dcIds.Contains(x.CtmTransactionId) && !x.IsVoid && !x.IsDeleted)
            .ToDictionaryAsync(x => x.CtmTransactionId, x => new { x.InvoiceNo, x.InvoiceDate });

        var result = new List<CtmDispatchGroupDto>();
        foreach (var g in groups)
        {
            var details = g.ToList();
            var ledgerId = g.Key.LedgerId;
            var load = details[0].Load;

            // A group reports the DC of its first posted line; a group with no posted line gets
            // null DC, DC number and invoice fields.
            var dcId = details.FirstOrDefault(x => x.PostedToCtmTransactionId != null)?.PostedToCtmTransactionId;
            var invoice = dcId != null && links.TryGetValue(dcId.Value, out var l) ? l : null;

            result.Add(new CtmDispatchGroupDto
            {
                CtmVehicleLoadId = g.Key.CtmVehicleLoadId,
                LoadRefNo = load?.RefNo ?? "",
                LoadDate = load?.LoadDate ?? DateTime.Today,
                VehicleId = load?.VehicleId ?? 0,
                VehicleNumber = load?.Vehicle?.VehicleNumber,
                DriverName = load?.DriverName,
                LedgerId = ledgerId,
                LedgerName = await _context.AccLedgers.AsNoTracking()
                    .Where(x => x.AccLedgerId == ledgerId).Select(x => x.LedgerName).FirstOrDefaultAsync(),
                CylinderCount = details.Count,
                CylinderNames = details.Select(x => x.CylinderName ?? "").ToList(),
                DcId = dcId,
                DcRefNo = dcId != null && dcNames.TryGetValue(dcId.Value, out var n) ? n : null,
                InvoiceNo = invoice?.InvoiceNo,
                InvoiceDate = invoice?.InvoiceDate
            });
        }
        return result;
    }

    /// <summary>
    /// Runs the full register with only the ledger filter, with no date or vehicle limit, and picks
    /// the group for the requested load; returns null when that load has no delivered lines for the
    /// customer.
    /// </summary>
    public async Task<CtmDispatchGroupDto?> GetGroupAsync(long branchId, long loadId, long ledgerId)
    {
        var search = new CtmDispatchSearchDto { VehicleId = null, LedgerId = ledgerId };
        var groups = await GetDispatchGroupsAsync(branchId, search);
        return groups.FirstOrDefault(x => x.CtmVehicleLoadId == loadId);
    }

    public async Task<List<CtmVehicleSummaryDto>> GetVehicleSummariesAsync(long branchId)
    {
        // The filtered Include loads only non-deleted detail lines, so every count below ignores
        // deleted lines.
        var loads = await _context.CtmVehicleLoads
            .AsNoTracking()
            .Include(x => x.Vehicle)
            .Include(x => x.Details.Where(d => !d.IsDeleted))
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .OrderByDescending(x => x.LoadDate)
            .ToListAsync();

        var dcIds = loads.SelectMany(x => x.Details)
            .Where(d => d.PostedToCtmTransactionId != null)
            .Select(d => d.PostedToCtmTransactionId!.Value).Distinct().ToList();

        // Only live links count, so a DC whose links are all void or deleted stays in the
        // pending-billing figure.
        var billedIds = await _context.CtmInvoiceDcLinks.AsNoTracking()
            .Where(x => dcIds.Contains(x.CtmTransactionId) && !x.IsVoid && !x.IsDeleted)
            .Select(x => x.CtmTransactionId)
            .ToListAsync();

        var billed = billedIds.ToHashSet();

        var result = new List<CtmVehicleSummaryDto>();
        foreach (var load in loads)
        {
            // Billing counts only DCs with a non-void invoice link.
            var delivered = load.Details.Where(d => d.Status == CtmVehicleLoadDetailStatus.Delivered).ToList();
            // Example: 6 delivered lines, 2 of them without a DC, give PendingDc 2; of the 4
            // linked, 3 whose DC is in the billed set give Billed 3 and PendingBilling 1.
            var pendingDc = delivered.Count(d => d.PostedToCtmTransactionId == null);
            var linked = delivered.Where(d => d.PostedToCtmTransactionId != null).ToList();
            var billedCount = linked.Count(d => billed.Contains(d.PostedToCtmTransactionId!.Value));
            var pendingBilling = linked.Count - billedCount;

            // Loaded counts every non-deleted line whatever its status, while Remaining counts
            // only lines still in Loaded status.
            result.Add(new CtmVehicleSummaryDto
            {
                CtmVehicleLoadId = load.CtmVehicleLoadId,
                RefNo = load.RefNo,
                LoadDate = load.LoadDate,
                VehicleId = load.VehicleId,
                VehicleNumber = load.Vehicle?.VehicleNumber,
                DriverName = load.DriverName,
                Status = load.Status,
                Loaded = load.Details.Count,
                Delivered = delivered.Count,
                Returned = load.Details.Count(d => d.Status == CtmVehicleLoadDetailStatus.Returned),
                Remaining = load.Details.Count(d => d.Status == CtmVehicleLoadDetailStatus.Loaded),
                PendingDc = pendingDc,
                PendingBilling = pendingBilling,
                Billed = billedCount
            });
        }
        return result;
    }

    // --- Create DC from a delivered group ---

    public async Task<CtmDispatchDcResultDto> CreateDcAsync(long branchId, long loadId, long ledgerId, string user)
    {
        // Read without tracking because the load itself is never changed; only its detail lines
        // are.
        var load = await _context.CtmVehicleLoads.AsNoTracking()
            .FirstOrDefaultAsync(x => x.CtmVehicleLoadId == loadId && x.BranchId == branchId && !x.IsDeleted);
        if (load == null) return Fail("Vehicle load not found.");

        // The customer must be an active ledger of this branch whose group is among the customer
        // groups PartyGroupHelper returns for the branch.
        var customerGroupIds = await PartyGroupHelper.GetCustomerGroupIdsAsync(_context, branchId);
        var ledgerExists = await _context.AccLedgers.AsNoTracking().AnyAsync(x =>
            x.AccLedgerId == ledgerId && x.BranchId == branchId && x.IsActive && !x.IsDeleted
            && customerGroupIds.Contains(x.AccGroupId));
        if (!ledgerExists) return Fail("Select a valid customer (Sundry Debtor).");

        // Tracked, unlike the other reads, because PostedToCtmTransactionId is written back to
        // these same entities after the DC is saved. LineNo order fixes the DC line order.
        var details = await _context.CtmVehicleLoadDetails
            .Where(x => x.CtmVehicleLoadId == loadId && !x.IsDeleted
                        && x.Status == CtmVehicleLoadDetailStatus.Delivered
                        && x.DeliveredToLedgerId == ledgerId)
            .OrderBy(x => x.LineNo)
            .ToListAsync();

        if (details.Count == 0) return Fail("No delivered cylinders for this customer on this load.");

        // Any line already posted blocks the whole group, so this method posts a group at most
        // once; the message names the first such cylinder and its DC number.
        var alreadyPosted = details.FirstOrDefault(x => x.PostedToCtmTransactionId != null);
        if (alreadyPosted != null)
        {
            var dcNo = await _context.CtmTransactions.AsNoTracking()
                .Where(x => x.CtmTransactionId == alreadyPosted.PostedToCtmTransactionId!.Value)
                .Select(x => x.RefNo).FirstOrDefaultAsync();
            return Fail($"Cylinder '{alreadyPosted.CylinderName}' has already been included in Sales DC {dcNo}.");
        }

        var itemIds = details.Select(x => x.ItemId).Distinct().ToList();
        // Rates effective on or before the load date, newest first, so the first match per item in
        // the loop below is the latest applicable rate.
        var partyRates = await _context.CtmPartyItemRates.AsNoTracking()
            .Where(x => x.BranchId == branchId
                        && x.LedgerId == ledgerId
                        && x.IsActive
                        && !x.IsDeleted
                        && x.EffectiveDate.Date <= load.LoadDate.Date
                        && itemIds.Contains(x.ItemId))
            .OrderByDescending(x => x.EffectiveDate)
            .ToListAsync();

        // The DC is dated on the load date, but its financial-year code and reference number come
        // from the company's current year.
        var fy = await GetCurrentFyAsync(branchId);
        var refNo = await GenerateRefNoAsync(branchId, fy);

        var transaction = new CtmTransaction
        {
            BranchId = branchId,
            RefNo = refNo,
            RefDate = load.LoadDate,
            RefYear = load.LoadDate.Year,
            FYear = fy,
            MoveType = CtmMoveType.Sales,
            Status = CtmTransactionStatus.Posted,
            LedgerId = ledgerId,
            TruckNo = load.TruckNo,
            Remarks = $"Created from driver delivery {load.RefNo}.",
            UserCreated = user
        };

        var lineNo = 1;
        foreach (var detail in details)
        {
            // An item with no applicable party rate gets rate 0 rather than failing. Example:
            // rates of 100 effective last month and 120 effective last week, with the load dated
            // today, give 120.
            var rate = partyRates.FirstOrDefault(x => x.ItemId == detail.ItemId);
            transaction.Details.Add(new CtmTransactionDetail
            {
                LineNo = lineNo++,
                FYear = fy,
                ItemId = detail.ItemId,
                CylinderId = detail.CylinderId,
                CylinderName = detail.CylinderName,
                TrackId = await TrackIdAsync(detail.CylinderId),
                OwnerLedgerId = detail.OwnerLedgerId,
                CylinderQty = 1,
                BillingQty = 1,
                Capacity = detail.Capacity,
                UnitId = detail.UnitId,
                Rate = rate?.Rate ?? 0,
                RentAmount = 0,
                UserCreated = user
            });
        }
        // Each line has BillingQty 1, so the total is the sum of the line rates; three lines at
        // 120, 120 and 0 give 240.
        transaction.GrandTotal = transaction.Details.Sum(x => x.BillingQty * x.Rate.GetValueOrDefault());

        await using var tx = await _context.Database.BeginTransactionAsync();
        _context.CtmTransactions.Add(transaction);
        // The first save assigns CtmTransactionId, which the load lines need before they can be
        // linked. The two saves share one transaction, so a failure at the second leaves no DC.
        await _context.SaveChangesAsync();

        // These details are tracked, so the second save writes the new DC id onto each load line,
        // which is what later marks the group as posted in the register and the summaries.
        foreach (var detail in details)
        {
            detail.PostedToCtmTransactionId = transaction.CtmTransactionId;
            detail.UserModified = user;
        }
        await _context.SaveChangesAsync();
        await tx.CommitAsync();

        // Id and CtmTransactionId carry the same value.
        return new CtmDispatchDcResultDto
        {
            Success = true,
            Message = $"Sales DC {refNo} created from the delivery.",
            CtmTransactionId = transaction.CtmTransactionId,
            RefNo = refNo,
            Id = transaction.CtmTransactionId
        };
    }

    public async Task<CtmDispatchDcResultDto> RepostDcAsync(
        long branchId,
        long loadId,
        long ledgerId,
        DateTime rateDate,
        string reason,
        string user)
    {
        // default catches an unset date; the future check compares dates only, so any time today
        // passes.
        if (rateDate == default || rateDate.Date > DateTime.Today)
            return Fail("Select a rate-as-of date no later than today.");

        // Limit for the whole Remarks note built near the end, which includes the earlier remarks
        // and not just this reason.
        const int auditMaxLength = 500;
        // The reason is measured after trimming, so surrounding spaces don't count toward the 100
        // characters.
        if (string.IsNullOrWhiteSpace(reason) || reason.Trim().Length > 100)
            return Fail("Enter a repost reason of 1 to 100 characters.");

        // Every read below runs inside this serializable transaction, so the checks and the rate
        // update see one state. Each early Fail returns before any save, so nothing is committed.
        await using var tx = await _context.Database.BeginTransactionAsync(
            System.Data.IsolationLevel.Serializable);

        var load = await _context.CtmVehicleLoads.AsNoTracking()
            .FirstOrDefaultAsync(x => x.CtmVehicleLoadId == loadId
                                      && x.BranchId == branchId
                                      && !x.IsDeleted);
        if (load == null) return Fail("Vehicle load not found in this branch.");

        var delivered = await _context.CtmVehicleLoadDetails.AsNoTracking()
            .Where(x => x.CtmVehicleLoadId == loadId
                        && !x.IsDeleted
                        && x.DeliveredToLedgerId == ledgerId
                        && x.Status == CtmVehicleLoadDetailStatus.Delivered)
            .ToListAsync();

        // Distinct keeps null, so a delivered line without a DC adds a null entry and the check
        // fails. Example: DC ids {7, 7, null} give {7, null}.
        var linkedDcIds = delivered
            .Select(x => x.PostedToCtmTransactionId)
            .Distinct()
            .ToList();
        if (delivered.Count == 0 || linkedDcIds.Count != 1 || linkedDcIds[0] == null)
            return Fail("All delivered lines must be linked to the same existing DC before reposting.");

        // Tracked so that the line rate changes and header edits are written by the single
        // SaveChangesAsync below. The branch and ledger conditions keep a DC of another customer
        // from being repriced.
        var dc = await _context.CtmTransactions
            .Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.CtmTransactionId == linkedDcIds[0]!.Value
                                      && x.BranchId == branchId
                                      && x.LedgerId == ledgerId
                                      && !x.IsDeleted);
        if (dc == null || dc.Status != CtmTransactionStatus.Posted
            || dc.MoveType != CtmMoveType.Sales)
            return Fail("Only a posted Sales DC can have its billing rates reposted.");
        if (rateDate.Date < dc.RefDate.Date)
            return Fail("The rate-as-of date cannot precede the DC date.");

        // A live invoice link, or a Sales entry or voucher carrying this DC or
        // one of its invoice numbers, blocks this rate-only repost.
        var invoiceLinks = await _context.CtmInvoiceDcLinks.IgnoreQueryFilters()
            .Where(x => x.BranchId == branchId && x.CtmTransactionId == dc.CtmTransactionId)
            .ToListAsync();
        // Numbers are taken from every link, void and deleted ones included, so a cancelled link
        // whose invoice number still appears on a Sales entry or voucher blocks the repost.
        var invoiceNumbers = invoiceLinks.Select(x => x.InvoiceNo).ToList();
        // A link counts as live when it is not void, whatever its deleted flag. The later checks
        // run only while nothing live has been found.
        var hasInvoiceLink = invoiceLinks.Any(x => !x.IsVoid);
        if (!hasInvoiceLink)
            hasInvoiceLink = await _context.SalesTransactions.IgnoreQueryFilters()
                .AnyAsync(x => x.BranchId == branchId
                               && (x.DeliveryChallanNo == dc.RefNo
                                   || invoiceNumbers.Contains(x.SalesNo)));
        if (!hasInvoiceLink)
            hasInvoiceLink = await _context.AccVouchers.IgnoreQueryFilters()
                .AnyAsync(x => x.BranchId == branchId && invoiceNumbers.Contains(x.VoucherNo));
        if (hasInvoiceLink)
            return Fail("This DC has an active invoice link, Sales entry or accounting voucher. "
                        + "Dispatch rate repost is blocked. A cancelled link alone does not block reposting.");

        // SingleAsync throws when the branch doesn't exist, instead of returning a default company
        // id.
        var companyId = await _context.AdmBranches
            .Where(x => x.BranchId == branchId)
            .Select(x => x.CompanyId)
            .SingleAsync();
        // The DC's financial year must be open in administration and must not
        // be closed in accounts.
        var admYearOpen = await _context.AdmFinancialYears
            .AnyAsync(x => x.CompanyId == companyId
                           && !x.IsClosed
                           && x.FromDate <= dc.RefDate.Date
                           && x.ToDate >= dc.RefDate.Date);
        // Because of the short-circuit &&, the accounts year is queried only when an open
        // administration year covers the DC date. Accounts years use DateOnly, so the DC date is
        // converted before comparing.
        var accFinancialYearClosed = admYearOpen && await _context.AccFinancialYears
            .AnyAsync(x => x.BranchId == branchId
                           && x.IsClosed
                           && x.FromDate <= DateOnly.FromDateTime(dc.RefDate)
                           && x.ToDate >= DateOnly.FromDateTime(dc.RefDate));
        if (!admYearOpen || accFinancialYearClosed)
            return Fail("The DC financial year is closed or unavailable.");

        // The customer must still be active in this branch.
        var ledgerActive = await _context.AccLedgers
            .AnyAsync(x => x.AccLedgerId == ledgerId
                           && x.BranchId == branchId
                           && x.IsActive
                           && !x.IsDeleted);
        if (!ledgerActive) return Fail("The customer is inactive or unavailable.");

        var lines = dc.Details.Where(x => !x.IsDeleted).OrderBy(x => x.LineNo).ToList();
        // Counts must agree and each live DC line must match some delivered line by item, cylinder
        // and unit, so lines added, removed or altered since posting stop the repost.
        if (lines.Count != delivered.Count
            || lines.Any(x => !delivered.Any(d => d.ItemId == x.ItemId
                                                  && d.CylinderId == x.CylinderId
                                                  && d.UnitId == x.UnitId)))
            return Fail("The DC lines no longer match the delivered cylinders. Review the links before reposting.");

        // Composed once and narrowed per item in the loop, so each line runs its own query.
        var historyQuery = _context.CtmPartyItemRates.AsNoTracking()
            .Where(r => r.BranchId == branchId
                        && r.LedgerId == ledgerId
                        && r.IsActive
                        && !r.IsDeleted
                        && r.EffectiveDate.Date <= rateDate.Date);

        var rateChanges = new List<string>();
        foreach (var line in lines)
        {
            // Returning here leaves the rates of earlier lines changed only in memory; no save has
            // happened, so the database is untouched. The same holds for the rate failure below.
            var rentRaised = line.RentAmount.GetValueOrDefault();
            if (rentRaised != 0)
                return Fail("DCs with rental charges require a separate billing review.");

            // Takes the latest rate effective on or before the rate date; ThenByDescending on the
            // id settles two rates with the same effective date in favour of the higher id.
            var newRate = await historyQuery
                .Where(x => x.ItemId == line.ItemId)
                .OrderByDescending(x => x.EffectiveDate)
                .ThenByDescending(x => x.CtmPartyItemRateId)
                .Select(x => (decimal?)x.Rate)
                .FirstOrDefaultAsync();
            if (newRate == null || newRate <= 0)
                return Fail($"No positive party rate applies to DC line {line.LineNo} "
                            + $"on {rateDate:dd-MMM-yyyy}. Nothing was reposted.");

            if (line.Rate != newRate)
                rateChanges.Add($"L{line.LineNo}:{line.Rate.GetValueOrDefault():0.##}>{newRate.Value:0.##}");
            line.Rate = newRate;
            line.UserModified = user;
            line.UserModifiedOn = DateTime.UtcNow;
        }

        // Validate the billable lines before computing the new total.
        CtmInvoiceAmounts.ValidateBillableTotal(
            lines.Select(x => (x.LineNo, x.BillingQty > 0 ? x.BillingQty : x.CylinderQty, x.Rate)));
        // Quantity is BillingQty when positive, else CylinderQty, as in the validation call. Each
        // line is rounded to 2 places before summing: 3 × 33.335 = 100.005 rounds to 100.01. Rate
        // is non-null here because the loop set every line's rate.
        var newTotal = lines.Sum(x =>
            decimal.Round((x.BillingQty > 0 ? x.BillingQty : x.CylinderQty) * x.Rate.Value,
                2, MidpointRounding.AwayFromZero));
        // A repost with unchanged rates still goes ahead when the stored total differs from the
        // recomputed one.
        if (rateChanges.Count == 0 && dc.GrandTotal == newTotal)
            return Fail("The DC already has these rates and total. No changes were made.");

        // The note appends to the existing remarks, so each repost lengthens Remarks; once the
        // combined text passes 500 characters, further reposts fail below.
        var notePrefix = $"{dc.Remarks}\nRepost {DateTime.UtcNow:yyyy-MM-dd HH:mm} UTC by {user}; "
                         + $"as-of {rateDate:yyyy-MM-dd}; {string.Join(",", rateChanges)}; "
                         + $"total {dc.GrandTotal.GetValueOrDefault():0.##}>{newTotal:0.##}; ";
        var note = notePrefix + reason.Trim();
        if (note.Length > auditMaxLength)
            return Fail("The DC audit note has insufficient space. "
                        + "No rates were changed; an administrator must review the audit history.");

        // Only the DC header and its line rates change; load lines and cylinder movement are not
        // touched.
        dc.GrandTotal = newTotal;
        dc.Remarks = note;
        dc.UserModified = user;
        dc.UserModifiedOn = DateTime.UtcNow;
        await _context.SaveChangesAsync();
        await tx.CommitAsync();

        return new CtmDispatchDcResultDto
        {
            Success = true,
            Id = dc.CtmTransactionId,
            CtmTransactionId = dc.CtmTransactionId,
            RefNo = dc.RefNo,
            Message = $"Dispatch billing rates reposted to {dc.RefNo}. Total {newTotal:N2}. "
                      + "Delivery and cylinder movement are unchanged; no invoice was posted."
        };
    }

    /// <summary>
    /// Returns the cylinder's stored Track Id, or a generated CY-prefixed id when none is stored.
    /// </summary>
    private async Task<string?> TrackIdAsync(long? cylinderId)
    {
        // A line without a cylinder gets no track id.
        if (cylinderId == null) return null;
        var trackId = await _context.CtmCylinders.AsNoTracking()
            .Where(x => x.CtmCylinderId == cylinderId.Value)
            .Select(x => x.TrackId)
            .FirstOrDefaultAsync();
        // Blank or "0" counts as no stored id. D6 pads to six digits, so cylinder 42 gives
        // CY000042.
        return string.IsNullOrWhiteSpace(trackId) || trackId == "0"
            ? $"CY{cylinderId.Value:D6}"
            : trackId;
    }

    // --- Helpers ---

    private async Task<string> GetCurrentFyAsync(long branchId)
    {
        // If the branch isn't found, companyId is the default 0 and no year matches, so the
        // fallback below is used.
        var companyId = await _context.AdmBranches.AsNoTracking()
            .Where(x => x.BranchId == branchId).Select(x => x.CompanyId).FirstOrDefaultAsync();

        // Among several current, unclosed years, the one with the earliest start date wins.
        var fy = await _context.AdmFinancialYears.AsNoTracking()
            .Where(x => x.CompanyId == companyId && x.IsCurrent && !x.IsClosed)
            .OrderBy(x => x.FromDate)
            .FirstOrDefaultAsync();

        // Without such a year, the code is derived from the local current date instead.
        return fy == null
            ? FinancialYearHelper.CodeForDate(DateTime.Now)
            : FinancialYearHelper.Code(fy.FromDate);
    }

    private async Task<string> GenerateRefNoAsync(long branchId, string fy)
    {
        const string transactionCode = "SALES";
        var scopeCode = transactionCode + "-" + fy;
        // The number series is scoped per branch and per financial year, with a number of width 5,
        // so numbering restarts in each year.
        var number = await _numberSeriesService.GenerateOrCreateAsync(
            branchId, "CTM", scopeCode, transactionCode + " " + fy, 5, "");
        // The reference has the form SALES-fy-number, with the number as returned by the series
        // service.
        return $"{transactionCode}-{fy}-{number}";
    }

    /// <summary>
    /// Builds a failed result carrying only the message; ids and RefNo stay at their defaults.
    /// </summary>
    private static CtmDispatchDcResultDto Fail(string message) => new()
    {
        Success = false,
        Message = message
    };
}
