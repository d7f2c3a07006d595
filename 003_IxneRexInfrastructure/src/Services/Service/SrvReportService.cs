using System.Linq.Expressions;
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Enums.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvReportService : ISrvReportService
{
    private readonly ErpDbContext _context;
    public SrvReportService(ErpDbContext context)
    {
        _context = context;
    }
    /// <summary>
    /// Service-desk dashboard KPIs + sections.
    /// WHY: every number drives an operational decision — open jobs across
    /// statuses, AMC expiring in 30 days (upsell/renewal window), delayed jobs
    /// past the expected-delivery date, spares revenue this month, technician
    /// load (open + active jobs). Branch-scoped, read-only.
    /// Joins are explicit — no lazy
    /// navigation chains during reporting.
    /// </summary>
    public async Task<SrvDashboardDto> GetDashboardAsync(long branchId)
    {
        // Local server date. All date comparisons below use the date part only, so bounds are
        // inclusive whole days.
        var today = DateTime.Today;
        var openStatuses = new[]
        {
            SrvInwardStatus.Received, SrvInwardStatus.InProgress
        };
        var activeJobStatuses = new[]
        {
            SrvJobStatus.Assigned, SrvJobStatus.UnderInspection, SrvJobStatus.WaitingForApproval,
            SrvJobStatus.UnderRepair, SrvJobStatus.Testing
        };
        // First day of the current month at midnight, used as the lower bound for spares revenue.
        // There is no upper bound, so jobs dated later this month are included.
        var monthStart = new DateTime(today.Year, today.Month, 1);

        var dto = new SrvDashboardDto();
        // Each count is a separate round trip on the same context and is awaited in turn; the
        // calls must not run in parallel on one DbContext.
        dto.InwardToday = await _context.SrvServiceInwards.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId && x.ServiceDate.Date == today);
        dto.OpenInwards = await _context.SrvServiceInwards.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId && openStatuses.Contains(x.Status));
        // The active jobs as job status rows; ActiveJobs counts them.
        dto.PendingJobs = await _context.SrvServiceJobs.AsNoTracking()
            .Where(x => !x.IsDeleted && x.BranchId == branchId && activeJobStatuses.Contains(x.Status))
            .OrderByDescending(x => x.JobCardNumber).Select(JobStatusRow).ToListAsync();
        dto.ActiveJobs = dto.PendingJobs.Count;
        // An inward whose job waits for the customer's approval is InProgress, one of the open
        // statuses, so these inwards are counted in OpenInwards as well.
        dto.PendingApprovals = await _context.SrvServiceInwards.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId && x.Jobs.Any(j => !j.IsDeleted && j.Status == SrvJobStatus.WaitingForApproval));
        dto.ReadyForDelivery = await _context.SrvServiceJobs.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId && x.Status == SrvJobStatus.ReadyForDelivery);
        dto.ClosedJobCount = await _context.SrvServiceJobs.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId && x.Status == SrvJobStatus.Delivered);
        dto.WaitingPartCount = await _context.SrvServiceJobs.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId && x.Status == SrvJobStatus.WaitingForSpare);

        // AmcExpiryAsync's default window is inclusive at both ends, today through today+30, so a
        // contract ending today still counts as expiring soon.
        dto.UpcomingAmc = await AmcExpiryAsync(branchId, new SrvServiceReportFilterDto());
        dto.ExpiringAmcContracts = dto.UpcomingAmc.Count;

        // Counts active, WaitingForSpare and ReadyForDelivery jobs whose inward's expected delivery
        // date is before today; a job with no inward or no expected date is never counted as
        // delayed.
        dto.DelayedJobCount = await _context.SrvServiceJobs.CountAsync(x =>
            !x.IsDeleted && x.BranchId == branchId
            && activeJobStatuses.Concat(new[] { SrvJobStatus.WaitingForSpare })
                .Concat(new[] { SrvJobStatus.ReadyForDelivery }).Contains(x.Status)
            && x.Inward != null && x.Inward.ExpectedDeliveryDate != null
            && x.Inward.ExpectedDeliveryDate.Value.Date < today.Date);

        // Spares revenue booked this month (statement value of part lines).
        dto.MonthRevenue = await _context.SrvServiceJobParts
            .Include(x => x.Job)
            .Where(x => !x.IsDeleted && x.Job != null && x.Job.BranchId == branchId
                && x.Job.UserCreatedOn.Date >= monthStart.Date)
            .SumAsync(x => (decimal?)x.Amount) ?? 0m;

        // Technician load = open jobs + actively-worked jobs.
        var loadStatuses = activeJobStatuses.Concat(new[] { SrvJobStatus.WaitingForSpare }).ToArray();
        // Jobs without a technician are excluded, so a technician with no open work does not
        // appear at all. Rows are sorted heaviest load first.
        dto.TechnicianLoad = await _context.SrvServiceJobs
            .Include(x => x.Technician)
            .Where(x => !x.IsDeleted && x.BranchId == branchId && x.TechnicianId != null
                && loadStatuses.Contains(x.Status))
            .GroupBy(x => new { x.TechnicianId, Name = x.Technician!.TechnicianName })
            .Select(g => new SrvTechnicianLoadRowDto
            {
                TechnicianId = g.Key.TechnicianId!.Value,
                TechnicianName = g.Key.Name,
                JobCount = g.Count()
            })
            .OrderByDescending(x => x.JobCount)
            .ToListAsync();

        return dto;
    }

    /// <summary>Job status visibility: job cards.</summary>
    public async Task<List<SrvJobStatusRowDto>> JobStatusAsync(long branchId, SrvServiceReportFilterDto filter)
    {
        // Read-only query with no tracking. Soft-deleted jobs are excluded, but the inward joined
        // to a job is not checked for IsDeleted.
        var query = _context.SrvServiceJobs
            .Include(x => x.Inward).ThenInclude(x => x!.Ledger)
            .Include(x => x.Inward).ThenInclude(x => x!.Item)
            .Include(x => x.Technician)
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .AsQueryable();

        if (filter.JobStatus.HasValue)
            query = query.Where(x => x.Status == filter.JobStatus.Value);
        if (filter.TechnicianId.HasValue)
            query = query.Where(x => x.TechnicianId == filter.TechnicianId.Value);
        // Filtering on the inward service date excludes jobs without an inward once either date
        // bound is given.
        if (filter.FromDate.HasValue)
            query = query.Where(x => x.Inward != null && x.Inward.ServiceDate.Date >= filter.FromDate.Value.Date);
        if (filter.ToDate.HasValue)
            query = query.Where(x => x.Inward != null && x.Inward.ServiceDate.Date <= filter.ToDate.Value.Date);

        // Rows are ordered by job card number descending, with no date tie-break.
        var rows = await query
            .OrderByDescending(x => x.JobCardNumber)
            .Select(JobStatusRow)
            .ToListAsync();

        return rows;
    }

    /// <summary>
    /// One job card as a job status row, for JobStatusAsync and the dashboard's pending jobs.
    /// Missing inward data is projected as an empty service number, Normal priority and
    /// DateTime.MinValue service date.
    /// </summary>
    private static readonly Expression<Func<SrvServiceJob, SrvJobStatusRowDto>> JobStatusRow = x => new SrvJobStatusRowDto
    {
        SrvServiceJobId = x.SrvServiceJobId,
        SrvServiceInwardId = x.SrvServiceInwardId,
        ServiceNumber = x.Inward != null ? x.Inward.ServiceNumber : "",
        JobCardNumber = x.JobCardNumber,
        CustomerName = x.Inward != null && x.Inward.Ledger != null ? x.Inward.Ledger.LedgerName : null,
        ItemName = x.Inward != null && x.Inward.Item != null ? x.Inward.Item.ItemName : null,
        SerialNumber = x.Inward != null ? x.Inward.SerialNumber : null,
        TechnicianName = x.Technician != null ? x.Technician.TechnicianName : null,
        Status = x.Status,
        Priority = x.Inward != null ? x.Inward.Priority : IxneRex.Core.Enums.Service.SrvPriority.Normal,
        ServiceDate = x.Inward != null ? x.Inward.ServiceDate : DateTime.MinValue,
        ExpectedDeliveryDate = x.Inward != null ? x.Inward.ExpectedDeliveryDate : null
    };

    /// <summary>Inward register visibility.</summary>
    public async Task<List<SrvInwardRegisterRowDto>> InwardRegisterAsync(long branchId, SrvServiceReportFilterDto filter)
    {
        var rows = _context.SrvServiceInwards
            .Include(x => x.Ledger)
            .Include(x => x.Item)
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // Every filter is optional and they combine with AND. With no filter, the whole branch
        // register is returned, newest service date first.
        if (filter.InwardStatus.HasValue)
            rows = rows.Where(x => x.Status == filter.InwardStatus.Value);
        if (filter.LedgerId.HasValue)
            rows = rows.Where(x => x.LedgerId == filter.LedgerId.Value);
        if (filter.FromDate.HasValue)
            rows = rows.Where(x => x.ServiceDate.Date >= filter.FromDate.Value.Date);
        if (filter.ToDate.HasValue)
            rows = rows.Where(x => x.ServiceDate.Date <= filter.ToDate.Value.Date);

        var list = await rows.OrderByDescending(x => x.ServiceDate).ToListAsync();

        // Job counts per inward (a job card is optional at inward stage).
        var inwardIds = list.Select(r => r.SrvServiceInwardId).ToList();
        // A single grouped query over all listed inward ids instead of one count per row. Inwards
        // with no job card are absent from the dictionary and show 0.
        var jobCounts = await _context.SrvServiceJobs.AsNoTracking()
            .Where(x => !x.IsDeleted && inwardIds.Contains(x.SrvServiceInwardId))
            .GroupBy(x => x.SrvServiceInwardId)
            .Select(g => new { InwardId = g.Key, Count = g.Count() })
            .ToDictionaryAsync(x => x.InwardId, x => x.Count);

        // Customer and item names fall back to null when the related ledger or item row is
        // missing.
        return list.Select(x => new SrvInwardRegisterRowDto
        {
            SrvServiceInwardId = x.SrvServiceInwardId,
            ServiceNumber = x.ServiceNumber,
            ServiceDate = x.ServiceDate,
            CustomerName = x.Ledger?.LedgerName,
            ItemName = x.Item?.ItemName,
            SerialNumber = x.SerialNumber,
            CoverageType = x.CoverageType,
            Status = x.Status,
            ExpectedDeliveryDate = x.ExpectedDeliveryDate,
            JobCount = jobCounts.TryGetValue(x.SrvServiceInwardId, out var c) ? c : 0
        }).ToList();
    }

    /// <summary>Parts-used report: spares consumed grouped by item.</summary>
    public async Task<List<SrvPartsUsageRowDto>> PartsUsageAsync(long branchId, SrvServiceReportFilterDto filter)
    {
        // Both the part line and its job must be live; part lines on deleted jobs are dropped.
        var query = _context.SrvServiceJobParts
            .Include(x => x.Item)
            .Include(x => x.Job)
            .AsNoTracking()
            .Where(x => x.Job != null && x.Job.BranchId == branchId && !x.IsDeleted && !x.Job.IsDeleted);

        if (filter.ItemId.HasValue)
            query = query.Where(x => x.ItemId == filter.ItemId.Value);
        // Date filters use the inward's service date, not the job date, so part lines on jobs
        // without an inward are dropped whenever a date filter is set.
        if (filter.FromDate.HasValue)
            query = query.Where(x => x.Job != null && x.Job.Inward != null && x.Job.Inward.ServiceDate.Date >= filter.FromDate.Value.Date);
        if (filter.ToDate.HasValue)
            query = query.Where(x => x.Job != null && x.Job.Inward != null && x.Job.Inward.ServiceDate.Date <= filter.ToDate.Value.Date);

        // Parts are grouped by item id and name. A part whose item row is missing is grouped under
        // an empty name. Groups are ordered by total amount, highest first.
        var rows = await query
            .GroupBy(x => new { x.ItemId, ItemName = x.Item != null ? x.Item.ItemName : "" })
            .Select(g => new SrvPartsUsageRowDto
            {
                ItemId = g.Key.ItemId,
                ItemName = g.Key.ItemName,
                Quantity = g.Sum(x => x.Quantity),
                Amount = g.Sum(x => x.Amount)
            })
            .OrderByDescending(x => x.Amount)
            .ToListAsync();

        return rows;
    }

    /// <summary>
    /// AMC expiry window report.
    /// WHY: renewals are the upsell channel; Service Report must list every
    /// Active contract whose term ends within the window (default today→+30d)
    /// with customer + asset so the counter team can call. Branch-scoped.
    /// </summary>
    public async Task<List<SrvAmcExpiryRowDto>> AmcExpiryAsync(long branchId, SrvServiceReportFilterDto filter)
    {
        var today = DateTime.Today;
        // With no dates given, the window defaults to today through today+30, matching the
        // dashboard's expiring-soon count. Both bounds are compared on the date part only, so time
        // of day never drops a contract on the last day.
        var from = (filter.FromDate ?? today).Date;
        var to = (filter.ToDate ?? today.AddDays(30)).Date;

        return await _context.SrvAMCContracts
            .Include(x => x.Ledger)
            .Include(x => x.Asset)
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted
                && x.Status == SrvContractStatus.Active
                && x.EndDate.Date >= from.Date && x.EndDate.Date <= to.Date)
            .OrderBy(x => x.EndDate)
            .Select(x => new SrvAmcExpiryRowDto
            {
                SrvAMCContractId = x.SrvAMCContractId,
                AMCNumber = x.AMCNumber,
                CustomerName = x.Ledger != null ? x.Ledger.LedgerName : null,
                AssetSerial = x.Asset != null ? x.Asset.SerialNumber : null,
                Plan = x.Plan,
                EndDate = x.EndDate,
                Status = x.Status
            })
            .ToListAsync();
    }

    /// <summary>
    /// Service revenue report.
    /// WHY: revenue is booked when the SALES invoice exists (charges → SALES
    /// inventory entry), so the report reads Posted SrvServiceBilling joined to
    /// the source inward for customer ledger. Branch + optional customer/date
    /// filters, newest billing first. Read-only.
    /// </summary>
    public async Task<List<SrvServiceRevenueRowDto>> ServiceRevenueAsync(long branchId, SrvServiceReportFilterDto filter)
    {
        // Only Posted billings count as revenue; draft or other statuses are left out. Customer
        // comes through the source inward, so a billing without an inward shows an empty service
        // number and null customer.
        var query = _context.SrvServiceBillings
            .Include(x => x.Inward).ThenInclude(x => x!.Ledger)
            .AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted && x.Status == IxneRex.Core.Enums.Service.SrvBillingStatus.Billed);

        // Filtering by customer drops billings that have no inward, since their ledger is unknown.
        if (filter.LedgerId.HasValue)
            query = query.Where(x => x.Inward != null && x.Inward.LedgerId == filter.LedgerId.Value);
        if (filter.FromDate.HasValue)
            query = query.Where(x => x.BillingDate.Date >= filter.FromDate.Value.Date);
        if (filter.ToDate.HasValue)
            query = query.Where(x => x.BillingDate.Date <= filter.ToDate.Value.Date);

        // Newest billing first. Amounts are shown as stored; taxable, GST and total are not
        // recomputed here.
        return await query
            .OrderByDescending(x => x.BillingDate)
            .Select(x => new SrvServiceRevenueRowDto
            {
                BillingDate = x.BillingDate,
                BillingNo = x.BillingNo,
                ServiceNumber = x.Inward != null ? x.Inward.ServiceNumber : "",
                CustomerName = x.Inward != null && x.Inward.Ledger != null ? x.Inward.Ledger.LedgerName : null,
                TaxableAmount = x.TaxableAmount,
                GstAmount = x.GstAmount,
                TotalAmount = x.TotalAmount
            })
            .ToListAsync();
    }
}
