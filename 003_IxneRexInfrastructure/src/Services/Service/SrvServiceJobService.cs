/*
 * Manages service job cards for one branch: it lists and counts them with paging and a text
 * search, loads single cards with their parts, labour and approvals, and saves new or edited
 * cards. Every method goes through one shared database context and filters by branch and the
 * IsDeleted flag. Reads use no-tracking queries and map entities to DTOs. Writes load tracked
 * entities, change them, and commit with a single SaveChangesAsync call. Status changes on a job
 * are also pushed to its inward, approving an estimate can move the job on, and a non-cancelled
 * billing blocks both editing and deleting a card.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Enums.Service;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvServiceJobService : ISrvServiceJobService
{
    /// <summary>
    /// Shared by every method; writes depend on its change tracking, so save-path queries avoid
    /// AsNoTracking.
    /// </summary>
    private readonly ErpDbContext _context;
    /// <summary>
    /// Used only to draw the job card number when a card is first created.
    /// </summary>
    private readonly INumberSeriesService _numberSeriesService;

    public SrvServiceJobService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }

    /// <summary>
    /// Returns one page of cards, newest number first, using the same branch, status and search
    /// filters as CountAsync so the page and the total agree.
    /// </summary>
    public async Task<List<SrvServiceJobDto>> SearchAsync(long branchId, SrvJobStatus? status, string? search, int pageNo, int pageSize)
    {
        IQueryable<SrvServiceJob> q = _context.SrvServiceJobs.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted)
            .Include(x => x.Technician).Include(x => x.Inward).ThenInclude(x => x!.Ledger).Include(x => x.Inward).ThenInclude(x => x!.Item);
        if (status.HasValue) q = q.Where(x => x.Status == status.Value);
        q = Matching(q, search);
        // Skip is (pageNo - 1) * pageSize, so pageNo 3 with pageSize 20 skips 40 rows and returns
        // rows 41 to 60. Paging runs after ordering so pages stay stable.
        return await q.OrderByDescending(x => x.JobCardNumber).Skip((pageNo - 1) * pageSize).Take(pageSize).Select(x => MapHeader(x)).ToListAsync();
    }

    /// <summary>
    /// Gives the total for the pager; it needs no includes because it only counts rows.
    /// </summary>
    public async Task<int> CountAsync(long branchId, SrvJobStatus? status, string? search)
    {
        var q = _context.SrvServiceJobs.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (status.HasValue) q = q.Where(x => x.Status == status.Value);
        q = Matching(q, search);
        return await q.CountAsync();
    }

    /// <summary>
    /// The search filter that SearchAsync and CountAsync share: the job card number, service
    /// number, stored customer name and the inward ledger name.
    /// </summary>
    private static IQueryable<SrvServiceJob> Matching(IQueryable<SrvServiceJob> q, string? search)
    {
        // A null, empty or whitespace-only search adds no filter at all.
        if (string.IsNullOrWhiteSpace(search)) return q;
        // Trimming means "  JC-00 " is matched as "JC-00". The null checks on Inward and Ledger
        // let jobs without them still match on their own fields.
        var s = search.Trim();
        return q.Where(x => x.JobCardNumber.Contains(s) || (x.Inward != null && x.Inward.ServiceNumber.Contains(s)) || x.CustomerName.Contains(s) || (x.Inward != null && x.Inward.Ledger != null && x.Inward.Ledger.LedgerName.Contains(s)));
    }

    /// <summary>
    /// Returns null when the id is missing, belongs to another branch, or is soft-deleted.
    /// </summary>
    public async Task<SrvServiceJobDto?> GetAsync(long id, long branchId)
        => await FullQuery(branchId).Where(x => x.SrvServiceJobId == id).Select(x => MapFull(x)).FirstOrDefaultAsync();

    /// <summary>
    /// Lists every live card raised against one inward, ordered by card number.
    /// </summary>
    public async Task<List<SrvServiceJobDto>> ForInwardAsync(long branchId, long inwardId)
        => await FullQuery(branchId).Where(x => x.SrvServiceInwardId == inwardId).OrderBy(x => x.JobCardNumber).Select(x => MapFull(x)).ToListAsync();

    /// <summary>
    /// Creates a card when SrvServiceJobId is 0, otherwise updates it. Failures come back as a
    /// result with Success false rather than as exceptions, and nothing is saved until the final
    /// SaveChangesAsync.
    /// </summary>
    public async Task<SrvSaveResultDto> SaveAsync(SrvServiceJobEntryDto dto, long branchId, string user)
    {
        // A negative customer id is treated as "none", so the customer snapshot then comes from
        // the inward.
        if (dto.SrvServiceCustomerId is < 0) dto.SrvServiceCustomerId = null;

        SrvServiceJob? entity;
        // An update loads only the live child rows. These are exactly the rows that are removed
        // and rebuilt further down.
        if (dto.SrvServiceJobId == 0) entity = new SrvServiceJob { BranchId = branchId, UserCreated = user };
        else entity = await _context.SrvServiceJobs.Include(x => x.Parts.Where(p => !p.IsDeleted)).Include(x => x.Labour.Where(l => !l.IsDeleted)).Include(x => x.Approvals.Where(a => !a.IsDeleted)).FirstOrDefaultAsync(x => x.SrvServiceJobId == dto.SrvServiceJobId && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Job not found.");

        var isNew = dto.SrvServiceJobId == 0;

        // The billing check only applies to existing cards. A cancelled billing does not lock the
        // card.
        if (!isNew && await _context.SrvServiceBillings.AsNoTracking()
                .AnyAsync(x => x.SrvServiceJobId == entity.SrvServiceJobId && !x.IsDeleted && x.Status != SrvBillingStatus.Cancelled))
            return Fail("This job card is already billed and its work details cannot be changed.");
        if (isNew && dto.SrvServiceInwardId <= 0) return Fail("Service inward is required.");
        // The inward is looked up on updates too, so the dto must always carry a valid inward id
        // for this branch.
        var inward = await _context.SrvServiceInwards.AsNoTracking()
            .FirstOrDefaultAsync(x => x.SrvServiceInwardId == dto.SrvServiceInwardId && x.BranchId == branchId && !x.IsDeleted);
        if (inward == null) return Fail("Service inward not found.");

        // Resolve the Service Customer — the job stores its snapshot from here; with none given,
        // the snapshot is copied from the inward, whose customer profile is optional.
        var customerChanged = entity.SrvServiceCustomerId != dto.SrvServiceCustomerId;
        var customer = dto.SrvServiceCustomerId.HasValue
            ? await _context.SrvServiceCustomers.AsNoTracking()
                .FirstOrDefaultAsync(x => x.SrvServiceCustomerId == dto.SrvServiceCustomerId.Value
                                          && x.BranchId == branchId && !x.IsDeleted)
            : null;
        // A customer id that was given but not found in this branch is rejected instead of quietly
        // falling back to the inward.
        if (customer == null && dto.SrvServiceCustomerId.HasValue) return Fail("Select a valid service customer.");
        // With no customer chosen, a temporary, unsaved customer is built from the inward's
        // contact fields. This lets the snapshot copy below work the same way for both sources.
        customer ??= new SrvServiceCustomer { CustomerName = inward.CustomerName ?? string.Empty, ContactPerson = inward.ContactPerson, ContactNo = inward.MobileNo, EmailId = inward.CustomerEmail, City = inward.CustomerCity, PinCode = inward.CustomerPinCode };
        entity.SrvServiceInwardId = dto.SrvServiceInwardId;
        entity.TechnicianId = dto.TechnicianId;
        entity.SrvServiceCustomerId = dto.SrvServiceCustomerId;
        // Copy the customer snapshot the first time, and whenever the customer changes.
        if (isNew || customerChanged)
        {
            entity.CustomerName = customer.CustomerName;
            entity.ContactPerson = customer.ContactPerson;
            entity.ContactNo = customer.ContactNo;
            entity.EmailId = customer.EmailId;
            entity.City = customer.City;
            entity.PinCode = customer.PinCode;
        }
        entity.Status = dto.Status;
        entity.Diagnosis = dto.Diagnosis;
        entity.FaultFound = dto.FaultFound;
        entity.WorkRequired = dto.WorkRequired;
        entity.WorkPerformed = dto.WorkPerformed;
        entity.TechnicianRemarks = dto.TechnicianRemarks;
        entity.TestingResult = dto.TestingResult;

        if (isNew)
        {
            // The number is drawn before the entity is added, so a new card is never saved without
            // a JobCardNumber.
            entity.JobCardNumber = await _numberSeriesService.GenerateOrCreateAsync(branchId, "SRV", "JOB", "Job Card", noOfDigits: 6, prefix: "JC-");
            _context.SrvServiceJobs.Add(entity);
        }

        // Child rows are replaced wholesale on every update: existing parts, labour and approvals
        // are removed and rebuilt from the dto, so row ids change on each save. A rebuilt approval
        // that was already Approved keeps its recorded approver and date; only a new approval takes
        // this user and now.
        var approved = entity.Approvals.Where(a => a.ApprovalStatus == SrvApprovalStatus.Approved).ToDictionary(a => a.SrvServiceApprovalId);
        if (!isNew)
        {
            // Child rows are physically removed here, unlike the job itself, which is only
            // soft-deleted. Clearing the navigation collection keeps it from still holding the
            // removed rows.
            _context.SrvServiceJobParts.RemoveRange(entity.Parts);
            entity.Parts.Clear();
            _context.SrvServiceJobLabours.RemoveRange(entity.Labour);
            entity.Labour.Clear();
            _context.SrvServiceApprovals.RemoveRange(entity.Approvals);
            entity.Approvals.Clear();
        }

        // Part lines without an item or with zero quantity are dropped. Because every line is
        // rebuilt, a part marked as issued gets IssuedOn set to the current time again on each
        // save.
        foreach (var p in dto.Parts.Where(x => x.ItemId > 0 && x.Quantity > 0))
            entity.Parts.Add(new SrvServiceJobPart { ItemId = p.ItemId, Quantity = p.Quantity, Rate = p.Rate, DiscountAmount = p.DiscountAmount, GstRate = p.GstRate, Amount = p.Amount, IsStockIssued = p.IsStockIssued, IssuedOn = p.IsStockIssued ? DateTime.Now : null, Remarks = p.Remarks, UserCreated = user });

        // A labour line is kept if it has a description or a positive amount. Lines with neither
        // are dropped.
        foreach (var l in dto.Labour.Where(x => !string.IsNullOrWhiteSpace(x.Description) || x.Amount > 0))
            entity.Labour.Add(new SrvServiceJobLabour { Description = l.Description, TechnicianId = l.TechnicianId, Hours = l.Hours, Rate = l.Rate, Amount = l.Amount, Remarks = l.Remarks, UserCreated = user });

        // Only estimates with a positive total are kept. If the dto's approval id 7 was stored as
        // Approved, the new row keeps that row's ApprovedBy and ApprovalDate. An id of 0, or one
        // not previously approved, takes the current user and the current time. Any status other
        // than Approved clears both fields.
        foreach (var a in dto.Approvals.Where(x => x.TotalEstimate > 0))
            entity.Approvals.Add(new SrvServiceApproval { EstimatedLabour = a.EstimatedLabour, EstimatedParts = a.EstimatedParts, OtherCharges = a.OtherCharges, GstAmount = a.GstAmount, TotalEstimate = a.TotalEstimate, ApprovalStatus = a.ApprovalStatus, ApprovedBy = a.ApprovalStatus == SrvApprovalStatus.Approved ? approved.GetValueOrDefault(a.SrvServiceApprovalId)?.ApprovedBy ?? user : null, ApprovalDate = a.ApprovalStatus == SrvApprovalStatus.Approved ? approved.GetValueOrDefault(a.SrvServiceApprovalId)?.ApprovalDate ?? DateTime.Now : null, Remarks = a.Remarks, UserCreated = user });

        entity.UserModified = user;
        // CompletedOn and AssignedOn are set only once. Later saves, or moving the job back out of
        // these states, leave the first timestamp in place.
        if (dto.Status == SrvJobStatus.ReadyForDelivery && entity.CompletedOn == null) entity.CompletedOn = DateTime.Now;
        if (dto.TechnicianId.HasValue && entity.AssignedOn == null) entity.AssignedOn = DateTime.Now;

        // Job, parts, labour and approvals are committed together. A new card's generated id is
        // read only after this call.
        await _context.SaveChangesAsync();
        return Ok(entity.SrvServiceJobId, isNew ? "Job card created." : "Job card updated.");
    }

    /// <summary>
    /// Sets the status directly, without the billing check that SaveAsync applies, and mirrors it
    /// onto the inward in the same save.
    /// </summary>
    public async Task<SrvSaveResultDto> ChangeStatusAsync(long jobId, SrvJobStatus status, long branchId, string user)
    {
        var entity = await _context.SrvServiceJobs.FirstOrDefaultAsync(x => x.SrvServiceJobId == jobId && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Job not found.");
        entity.Status = status;
        entity.UserModified = user;
        // AssignedOn is stamped only when the job already has a technician. Moving to Assigned
        // without one leaves it empty.
        if (status == SrvJobStatus.Assigned && entity.TechnicianId.HasValue && entity.AssignedOn == null) entity.AssignedOn = DateTime.Now;
        // Both ReadyForDelivery and Delivered stamp CompletedOn. The ??= keeps an earlier
        // completion time.
        if (status is SrvJobStatus.ReadyForDelivery or SrvJobStatus.Delivered) entity.CompletedOn ??= DateTime.Now;
        var inward = await _context.SrvServiceInwards.FirstOrDefaultAsync(x => x.SrvServiceInwardId == entity.SrvServiceInwardId && !x.IsDeleted);
        if (inward != null)
        {
            // Every working job status maps to InProgress on the inward. Any job status not listed
            // leaves the inward's status as it was.
            inward.Status = status switch
            {
                SrvJobStatus.Received or SrvJobStatus.Assigned or SrvJobStatus.UnderInspection or SrvJobStatus.WaitingForApproval or SrvJobStatus.WaitingForSpare or SrvJobStatus.UnderRepair or SrvJobStatus.Testing => SrvInwardStatus.InProgress,
                SrvJobStatus.ReadyForDelivery => SrvInwardStatus.ReadyForDelivery,
                SrvJobStatus.Delivered => SrvInwardStatus.Delivered,
                _ => inward.Status
            };
            inward.UserModified = user;
        }
        await _context.SaveChangesAsync();
        return Ok(entity.SrvServiceJobId, "Job status updated.");
    }

    /// <summary>
    /// Records the decision on one estimate and moves the job on only while it is
    /// WaitingForApproval. A job in any other status keeps it.
    /// </summary>
    public async Task<SrvSaveResultDto> ApproveAsync(long approvalId, SrvApprovalStatus status, long branchId, string user)
    {
        // Job is included so the branch can be checked through it and its status can be updated in
        // the same save.
        var entity = await _context.SrvServiceApprovals.Include(x => x.Job).FirstOrDefaultAsync(x => x.SrvServiceApprovalId == approvalId && x.Job != null && x.Job.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Approval not found.");
        entity.ApprovalStatus = status;
        entity.ApprovedBy = user;
        entity.ApprovalDate = DateTime.Now;
        entity.UserModified = user;

        // Approved resumes work as UnderRepair, while Rejected sends the job back to
        // UnderInspection. Any other approval status changes only the estimate row.
        if (status == SrvApprovalStatus.Approved && entity.Job?.Status == SrvJobStatus.WaitingForApproval)
        {
            entity.Job.Status = SrvJobStatus.UnderRepair;
            entity.Job.UserModified = user;
        }
        else if (status == SrvApprovalStatus.Rejected && entity.Job?.Status == SrvJobStatus.WaitingForApproval)
        {
            entity.Job.Status = SrvJobStatus.UnderInspection;
            entity.Job.UserModified = user;
        }
        await _context.SaveChangesAsync();
        // The message contains the enum name, for example "Approval Rejected."
        return Ok(entity.SrvServiceApprovalId, $"Approval {status}.");
    }

    /// <summary>
    /// Deletes by setting IsDeleted. The card's parts, labour and approvals rows are not changed
    /// here.
    /// </summary>
    public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.SrvServiceJobs.FirstOrDefaultAsync(x => x.SrvServiceJobId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Job not found.");
        // Uses the same rule as SaveAsync: only a non-cancelled, non-deleted billing blocks the
        // delete.
        if (await _context.SrvServiceBillings.AsNoTracking().AnyAsync(x => x.SrvServiceJobId == id && !x.IsDeleted && x.Status != SrvBillingStatus.Cancelled))
            return Fail("This job card is already billed and cannot be deleted.");
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        // Returns no id, because the deleted card is no longer shown.
        return Ok(null, "Job card deleted.");
    }

    /// <summary>
    /// Unlike SearchAsync, this query also loads the live parts (with items), labour (with
    /// technicians) and approvals, so the lists that MapFull fills come back populated.
    /// </summary>
    private IQueryable<SrvServiceJob> FullQuery(long branchId) =>
        _context.SrvServiceJobs.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted)
            .Include(x => x.Technician).Include(x => x.Inward).ThenInclude(x => x!.Ledger).Include(x => x.Inward).ThenInclude(x => x!.Item)
            .Include(x => x.Parts.Where(p => !p.IsDeleted)).ThenInclude(p => p.Item)
            .Include(x => x.Labour.Where(l => !l.IsDeleted)).ThenInclude(l => l.Technician)
            .Include(x => x.Approvals.Where(a => !a.IsDeleted));

    /// <summary>
    /// The list shows the stored customer name if there is one, and otherwise falls back to the
    /// inward's ledger name. Parts, labour and approvals are filled from whatever the query loaded.
    /// </summary>
    private static SrvServiceJobDto MapHeader(SrvServiceJob x) => new()
    {
        SrvServiceJobId = x.SrvServiceJobId, SrvServiceInwardId = x.SrvServiceInwardId, ServiceNumber = x.Inward?.ServiceNumber,
        CustomerName = x.CustomerName ?? x.Inward?.Ledger?.LedgerName,
        SrvServiceCustomerId = x.SrvServiceCustomerId, ContactPerson = x.ContactPerson, ContactNo = x.ContactNo,
        EmailId = x.EmailId, City = x.City, PinCode = x.PinCode,
        BranchId = x.BranchId, JobCardNumber = x.JobCardNumber, TechnicianId = x.TechnicianId, TechnicianName = x.Technician?.TechnicianName, Status = x.Status,
        Diagnosis = x.Diagnosis, FaultFound = x.FaultFound, WorkRequired = x.WorkRequired, WorkPerformed = x.WorkPerformed, TechnicianRemarks = x.TechnicianRemarks, TestingResult = x.TestingResult,
        AssignedOn = x.AssignedOn, CompletedOn = x.CompletedOn,
        Parts = x.Parts.Select(MapPart).ToList(), Labour = x.Labour.Select(MapLabour).ToList(), Approvals = x.Approvals.Select(MapApproval).ToList(),
    };

    /// <summary>
    /// Passes straight through to MapHeader. The fuller result comes only from FullQuery loading
    /// more data.
    /// </summary>
    private static SrvServiceJobDto MapFull(SrvServiceJob x) => MapHeader(x);
    private static SrvServiceJobPartDto MapPart(SrvServiceJobPart p) => new() { SrvServiceJobPartId = p.SrvServiceJobPartId, SrvServiceJobId = p.SrvServiceJobId, ItemId = p.ItemId, ItemName = p.Item?.ItemName, Quantity = p.Quantity, Rate = p.Rate, DiscountAmount = p.DiscountAmount, GstRate = p.GstRate, Amount = p.Amount, IsStockIssued = p.IsStockIssued, IssuedOn = p.IssuedOn, Remarks = p.Remarks };
    private static SrvServiceJobLabourDto MapLabour(SrvServiceJobLabour l) => new() { SrvServiceJobLabourId = l.SrvServiceJobLabourId, SrvServiceJobId = l.SrvServiceJobId, Description = l.Description, TechnicianId = l.TechnicianId, TechnicianName = l.Technician?.TechnicianName, Hours = l.Hours, Rate = l.Rate, Amount = l.Amount, Remarks = l.Remarks };
    private static SrvServiceApprovalDto MapApproval(SrvServiceApproval a) => new() { SrvServiceApprovalId = a.SrvServiceApprovalId, SrvServiceJobId = a.SrvServiceJobId, EstimatedLabour = a.EstimatedLabour, EstimatedParts = a.EstimatedParts, OtherCharges = a.OtherCharges, GstAmount = a.GstAmount, TotalEstimate = a.TotalEstimate, ApprovalStatus = a.ApprovalStatus, ApprovalDate = a.ApprovalDate, ApprovedBy = a.ApprovedBy, Remarks = a.Remarks };
    /// <summary>
    /// Id is null for results that point at no record, such as a delete.
    /// </summary>
    private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
