/*
 * Provides branch-scoped listing, counting, lookup, saving and soft deletion of service delivery
 * records, returning DTOs and save-result objects. Reads go through FullQuery, which filters by
 * branch and deletion flag and loads the inward, its ledger and the non-deleted accessories with
 * their accessory record, then Map flattens each row into a DTO. SaveAsync writes the delivery and
 * replaces its accessory lines as a whole. A save with Delivered status also moves the linked
 * inward and job to Delivered.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Enums.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvServiceDeliveryService : ISrvServiceDeliveryService
{
    private readonly ErpDbContext _context;

    public SrvServiceDeliveryService(ErpDbContext context)
    {
        _context = context;
    }

    public async Task<List<SrvServiceDeliveryDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = FullQuery(branchId);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x =>
                (x.Inward != null && x.Inward.ServiceNumber.Contains(s)) ||
                (x.Inward != null && x.Inward.Ledger != null && x.Inward.Ledger.LedgerName.Contains(s)));
        }

        // Page numbers are 1-based: pageNo 3 with pageSize 20 skips 40 rows and takes the next 20,
        // newest delivery id first.
        return await query.OrderByDescending(x => x.SrvServiceDeliveryId).Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => Map(x)).ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        // Uses the same branch, deletion and search filters as SearchAsync so the count matches
        // the rows being paged, but skips the includes since only a count is needed.
        var query = _context.SrvServiceDeliveries.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x =>
                (x.Inward != null && x.Inward.ServiceNumber.Contains(s)) ||
                (x.Inward != null && x.Inward.Ledger != null && x.Inward.Ledger.LedgerName.Contains(s)));
        }
        return await query.CountAsync();
    }

    public async Task<SrvServiceDeliveryDto?> GetAsync(long id, long branchId)
    {
        // Returns null when the id is missing, soft-deleted or belongs to another branch.
        return await FullQuery(branchId).Where(x => x.SrvServiceDeliveryId == id).Select(x => Map(x)).FirstOrDefaultAsync();
    }

    public async Task<SrvSaveResultDto> SaveAsync(SrvServiceDeliveryEntryDto dto, long branchId, string user)
    {
        // A delivery must point at an inward; zero or negative ids are rejected before any
        // database work.
        if (dto.SrvServiceInwardId <= 0) return Fail("Service inward is required.");

        SrvServiceDelivery? entity;
        // An id of 0 means a new delivery; any other id must match an existing, non-deleted
        // delivery in this branch.
        if (dto.SrvServiceDeliveryId == 0)
        {
            entity = new SrvServiceDelivery { BranchId = branchId, UserCreated = user };
        }
        else
        {
            // Loaded with tracking and with the active accessories so they can be removed below.
            entity = await _context.SrvServiceDeliveries.Include(x => x.Accessories.Where(a => !a.IsDeleted))
                .FirstOrDefaultAsync(x => x.SrvServiceDeliveryId == dto.SrvServiceDeliveryId && x.BranchId == branchId && !x.IsDeleted);
        }
        if (entity is null) return Fail("Delivery not found.");

        entity.SrvServiceInwardId = dto.SrvServiceInwardId;
        entity.SrvServiceJobId = dto.SrvServiceJobId;
        entity.DeliveryDate = dto.DeliveryDate;
        entity.DeliveredTo = dto.DeliveredTo;
        entity.CustomerRepresentative = dto.CustomerRepresentative;
        entity.Remarks = dto.Remarks;
        entity.Status = dto.Status;
        entity.UserModified = user;

        var isNew = dto.SrvServiceDeliveryId == 0;
        if (isNew) _context.SrvServiceDeliveries.Add(entity);

        // On update the accessory lines are replaced rather than merged: every loaded line is
        // removed and the list is rebuilt from the DTO.
        if (!isNew) { _context.SrvServiceDeliveryAccessories.RemoveRange(entity.Accessories); entity.Accessories.Clear(); }
        // Lines with no accessory selected (AccessoryId 0 or less) are dropped silently.
        foreach (var a in dto.Accessories.Where(x => x.AccessoryId > 0))
        {
            entity.Accessories.Add(new SrvServiceDeliveryAccessory
            {
                AccessoryId = a.AccessoryId, ReceivedQuantity = a.ReceivedQuantity,
                ReturnedQuantity = a.ReturnedQuantity, Condition = a.Condition, Remarks = a.Remarks, UserCreated = user
            });
        }

        // Saving here assigns SrvServiceDeliveryId for a new delivery, which the result returned
        // at the end reports.
        await _context.SaveChangesAsync();

        // Completing auto updates inward + job
        if (dto.Status == SrvDeliveryStatus.Delivered)
        {
            // A missing or deleted inward is skipped without failing the save.
            var inward = await _context.SrvServiceInwards.FirstOrDefaultAsync(x => x.SrvServiceInwardId == entity.SrvServiceInwardId && x.BranchId == branchId && !x.IsDeleted);
            if (inward is not null) { inward.Status = SrvInwardStatus.Delivered; inward.UserModified = user; }

            if (entity.SrvServiceJobId.HasValue)
            {
                var job = await _context.SrvServiceJobs.FirstOrDefaultAsync(x => x.SrvServiceJobId == entity.SrvServiceJobId.Value && x.BranchId == branchId && !x.IsDeleted);
                // CompletedOn is set only when empty, so an earlier completion time is kept; this
                // step also runs again whenever an existing delivery is re-saved as Delivered.
                if (job is not null) { job.Status = SrvJobStatus.Delivered; job.CompletedOn ??= DateTime.Now; job.UserModified = user; }
            }
            await _context.SaveChangesAsync();
        }

        return Ok(entity.SrvServiceDeliveryId, isNew ? "Delivery created." : "Delivery updated.");
    }

    public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.SrvServiceDeliveries.FirstOrDefaultAsync(x => x.SrvServiceDeliveryId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Delivery not found.");
        // Soft delete: the row stays and every query here filters it out through IsDeleted. Its
        // accessory lines are left unchanged.
        entity.IsDeleted = true; entity.DeletedOn = DateTime.Now; entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Delivery deleted.");
    }

    /// <summary>
    /// No-tracking query for reads only; the filtered include keeps soft-deleted accessory lines
    /// out of the results.
    /// </summary>
    private IQueryable<SrvServiceDelivery> FullQuery(long branchId) =>
        _context.SrvServiceDeliveries.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted)
            .Include(x => x.Inward).ThenInclude(x => x.Ledger)
            .Include(x => x.Accessories.Where(a => !a.IsDeleted)).ThenInclude(a => a.Accessory);

    /// <summary>
    /// Null-conditional access leaves ServiceNumber, CustomerName and AccessoryName null when the
    /// related row was not loaded.
    /// </summary>
    private static SrvServiceDeliveryDto Map(SrvServiceDelivery x) => new()
    {
        SrvServiceDeliveryId = x.SrvServiceDeliveryId,
        SrvServiceInwardId = x.SrvServiceInwardId,
        ServiceNumber = x.Inward?.ServiceNumber,
        CustomerName = x.Inward?.Ledger?.LedgerName,
        SrvServiceJobId = x.SrvServiceJobId,
        BranchId = x.BranchId,
        DeliveryDate = x.DeliveryDate,
        DeliveredTo = x.DeliveredTo,
        CustomerRepresentative = x.CustomerRepresentative,
        Remarks = x.Remarks,
        Status = x.Status,
        Accessories = x.Accessories.Select(a => new SrvServiceDeliveryAccessoryDto
        {
            SrvServiceDeliveryAccessoryId = a.SrvServiceDeliveryAccessoryId, SrvServiceDeliveryId = a.SrvServiceDeliveryId,
            AccessoryId = a.AccessoryId, AccessoryName = a.Accessory?.AccessoryName,
            ReceivedQuantity = a.ReceivedQuantity, ReturnedQuantity = a.ReturnedQuantity,
            Condition = a.Condition, Remarks = a.Remarks
        }).ToList()
    };

    private static SrvSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    /// <summary>
    /// Failures carry no Id, so callers should check Success before reading it.
    /// </summary>
    private static SrvSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
