/*
 * Lists, counts, fetches, saves and soft-deletes service bills for job cards, always scoped to one
 * branch and skipping soft-deleted rows. SearchAsync and CountAsync apply the same Matching
 * filter, so a page and its total agree. SaveAsync checks the job card, blocks a second active
 * bill for the same job, and draws a bill number only when creating. It then recomputes every
 * amount from the job's labour, parts and latest approval. Outcomes are returned through Ok and
 * Fail results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Enums.Service;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service
{
    public class SrvServiceBillingService : ISrvServiceBillingService
    {
        private readonly ErpDbContext _context;
        private readonly INumberSeriesService _numberSeriesService;
        public SrvServiceBillingService(ErpDbContext context, INumberSeriesService numberSeriesService)
        {
            _context = context;
            _numberSeriesService = numberSeriesService;
        }

        public async Task<List<SrvServiceBillingDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            var q = FullQuery(branchId);
            q = Matching(q, search);
            // pageNo is 1-based: pageNo 3 with pageSize 20 skips 40 bills and takes the next 20,
            // newest billing date first.
            return await q.OrderByDescending(x => x.BillingDate).Skip((pageNo - 1) * pageSize).Take(pageSize)
                .Select(x => Map(x)).ToListAsync();
        }

        public async Task<int> CountAsync(long branchId, string? search)
        {
            // Uses the same branch and deletion filter as FullQuery but leaves out the Include,
            // because a count never reads the inward or ledger.
            var q = _context.SrvServiceBillings.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
            q = Matching(q, search);
            return await q.CountAsync();
        }

        /// <summary>The search filter that SearchAsync and CountAsync share.</summary>
        private static IQueryable<SrvServiceBilling> Matching(IQueryable<SrvServiceBilling> q, string? search)
        {
            // A null, empty or whitespace-only search leaves the query unfiltered.
            if (string.IsNullOrWhiteSpace(search)) return q;
            var s = search.Trim();
            // The trimmed text may match the bill number, service number, stored customer name or
            // ledger name. The null checks stop a bill with no inward or ledger from breaking the
            // condition.
            return q.Where(x => x.BillingNo.Contains(s) || (x.Inward != null && x.Inward.ServiceNumber.Contains(s)) ||
                                x.CustomerName.Contains(s) || (x.Inward != null && x.Inward.Ledger != null && x.Inward.Ledger.LedgerName.Contains(s)));
        }

        public async Task<SrvServiceBillingDto?> GetAsync(long id, long branchId)
        {
            return await FullQuery(branchId).Where(x => x.SrvServiceBillingId == id).Select(x => Map(x)).FirstOrDefaultAsync();
        }

        public async Task<SrvSaveResultDto> SaveAsync(SrvServiceBillingEntryDto dto, long branchId, string user)
        {
            // A missing or non-positive job id fails before any database work.
            if (dto.SrvServiceJobId == null || dto.SrvServiceJobId <= 0)
                return Fail("Job card is required.");

            // The filtered includes load only non-deleted parts, labour and approvals, so the
            // totals below never count deleted lines.
            var job = await _context.SrvServiceJobs.AsNoTracking()
                .Include(x => x.Inward).ThenInclude(x => x.Ledger)
                .Include(x => x.Parts.Where(p => !p.IsDeleted))
                .Include(x => x.Labour.Where(l => !l.IsDeleted))
                .Include(x => x.Approvals.Where(a => !a.IsDeleted))
                .FirstOrDefaultAsync(x => x.SrvServiceJobId == dto.SrvServiceJobId!.Value && x.BranchId == branchId && !x.IsDeleted);
            if (job == null) return Fail("Job card not found.");

            if (job.Status != SrvJobStatus.ReadyForDelivery) return Fail("Only a job card that is ready for delivery can be billed.");

            // Cancelled and deleted bills are ignored, so a job can be billed again after
            // cancellation. Excluding this bill's own id stops an update from clashing with
            // itself.
            var dup = await _context.SrvServiceBillings.AsNoTracking().AnyAsync(x =>
                x.SrvServiceJobId == job.SrvServiceJobId && !x.IsDeleted && x.Status != SrvBillingStatus.Cancelled
                && x.SrvServiceBillingId != dto.SrvServiceBillingId);
            if (dup) return Fail("An active bill already exists for this job card.");

            // An id of 0 means a new bill. Otherwise the existing row is loaded with tracking, so
            // the property changes below are written by SaveChangesAsync.
            var e = dto.SrvServiceBillingId == 0
                ? new SrvServiceBilling { BranchId = branchId, UserCreated = user }
                : await _context.SrvServiceBillings.FirstOrDefaultAsync(x => x.SrvServiceBillingId == dto.SrvServiceBillingId && x.BranchId == branchId && !x.IsDeleted);
            if (e == null) return Fail("Billing not found.");

            var isNew = dto.SrvServiceBillingId == 0;
            // Only new bills get a number, so an update keeps the bill's original number.
            if (isNew) e.BillingNo = await _numberSeriesService.GenerateOrCreateAsync(branchId, "SRV", "BILL", "Service Billing", 6, "SB-");

            // Amounts are always taken from the job card (server side) – never from the screen.
            var approval = job.Approvals.Where(x => x.ApprovalStatus == SrvApprovalStatus.Approved).OrderByDescending(x => x.SrvServiceApprovalId).FirstOrDefault();
            var labour = job.Labour.Sum(x => x.Amount);
            var parts = job.Parts.Sum(x => x.Amount);
            var otherCharges = approval?.OtherCharges ?? 0;
            var taxable = labour + parts + otherCharges;
            // A positive approval GST wins. Otherwise GST comes from parts only: a part of 1000 at
            // rate 18 adds 180, while labour and other charges get no GST.
            var gst = approval != null && approval.GstAmount > 0 ? approval.GstAmount : job.Parts.Sum(x => x.Amount * x.GstRate / 100);
            // With no labour, no parts and no approval, taxable and GST are both 0, so the save
            // fails.
            if (taxable + gst <= 0) return Fail("Bill amount must be greater than zero.");

            e.SrvServiceInwardId = job.SrvServiceInwardId;
            e.SrvServiceJobId = job.SrvServiceJobId;
            e.SrvServiceCustomerId = job.SrvServiceCustomerId;
            // The job's own customer name wins, and the inward ledger's name fills in when it is
            // null.
            e.CustomerName = job.CustomerName ?? job.Inward?.Ledger?.LedgerName;
            e.ContactPerson = job.ContactPerson;
            e.ContactNo = job.ContactNo;
            e.EmailId = job.EmailId;
            e.City = job.City;
            e.PinCode = job.PinCode;
            e.BillingDate = dto.BillingDate;
            e.LabourAmount = labour;
            e.PartsAmount = parts;
            e.OtherCharges = otherCharges;
            e.TaxableAmount = taxable;
            e.GstAmount = gst;
            e.TotalAmount = taxable + gst;
            e.Remarks = dto.Remarks;
            // Status is set only on create, so updating a bill leaves its current status
            // unchanged.
            if (isNew) e.Status = SrvBillingStatus.Draft;

            e.UserModified = user;
            // Existing bills are already tracked and need no Add.
            if (isNew) _context.SrvServiceBillings.Add(e);
            await _context.SaveChangesAsync();
            // For a new bill, the id is the one the database assigned during SaveChangesAsync.
            return Ok(e.SrvServiceBillingId, isNew ? "Billing created." : "Billing updated.");
        }

        /// <summary>Deleting a bill is technical (soft) only once it is not posted to accounts.</summary>
        public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
        {
            var billing = await _context.SrvServiceBillings.FirstOrDefaultAsync(x => x.SrvServiceBillingId == id && x.BranchId == branchId && !x.IsDeleted);
            if (billing == null) return Fail("Billing not found.");
            // A bill linked to an accounting voucher cannot be deleted at all.
            if (billing.AccVoucherId != null) return Fail("This billing is linked to an accounting voucher and cannot be deleted.");
            // The row stays in the table, and every query here drops it through its IsDeleted
            // check.
            billing.IsDeleted = true; billing.DeletedOn = DateTime.Now; billing.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync(); return Ok(null, "Billing deleted.");
        }

        /// <summary>
        /// Read queries start here; loading the inward and its ledger lets Map fill the service
        /// number and the fallback customer name.
        /// </summary>
        private IQueryable<SrvServiceBilling> FullQuery(long branchId)
            => _context.SrvServiceBillings.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted).Include(x => x.Inward).ThenInclude(x => x.Ledger);

        private static SrvServiceBillingDto Map(SrvServiceBilling x) => new()
        {
            SrvServiceBillingId = x.SrvServiceBillingId, BranchId = x.BranchId,
            SrvServiceInwardId = x.SrvServiceInwardId, ServiceNumber = x.Inward?.ServiceNumber,
            CustomerName = x.CustomerName ?? x.Inward?.Ledger?.LedgerName, SrvServiceCustomerId = x.SrvServiceCustomerId,
            ContactPerson = x.ContactPerson, ContactNo = x.ContactNo, EmailId = x.EmailId, City = x.City, PinCode = x.PinCode,
            SrvServiceJobId = x.SrvServiceJobId, AccVoucherId = x.AccVoucherId, BillingNo = x.BillingNo, BillingDate = x.BillingDate,
            LabourAmount = x.LabourAmount, PartsAmount = x.PartsAmount, OtherCharges = x.OtherCharges,
            TaxableAmount = x.TaxableAmount, GstAmount = x.GstAmount, TotalAmount = x.TotalAmount,
            Status = x.Status, Remarks = x.Remarks
        };

        private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
        /// <summary>
        /// A failure carries only a message, and its Id stays null.
        /// </summary>
        private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
    }
}
