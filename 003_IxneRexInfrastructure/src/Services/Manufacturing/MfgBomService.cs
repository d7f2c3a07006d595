/*
 * Manages bills of materials for a branch: it lists, counts, loads, saves and soft-deletes them
 * through ErpDbContext. SearchAsync and CountAsync apply the same filters to BaseQuery, so a page
 * and its total agree. SaveAsync checks the finished item and components against inventory items
 * and refuses BOMs already referenced by non-deleted production entries. When the saved BOM is
 * Active it demotes the item's other Active BOMs, then replaces all detail rows and writes
 * everything in one SaveChangesAsync. New BOMs take a code from the number series service and the
 * next version for their item.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Core.Enums.Manufacturing;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Manufacturing;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Manufacturing;

public class MfgBomService : IMfgBomService
{
    private readonly ErpDbContext _context;
    private readonly INumberSeriesService _numberSeriesService;

    public MfgBomService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }

    /// <summary>
    /// pageNo is 1-based and results run newest first by id; for example, pageNo 3 with pageSize 20
    /// skips 40 rows and returns the next 20.
    /// </summary>
    public async Task<List<MfgBomDto>> SearchAsync(long branchId, MfgBomStatus? status, string? search,
        int pageNo, int pageSize)
    {
        var q = BaseQuery(branchId);
        if (status.HasValue) q = q.Where(x => x.Status == status.Value);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            // A match on either the BOM code or the finished item's name counts. The null check
            // keeps BOMs without a loaded finished item from failing the name test.
            q = q.Where(x => x.BomCode.Contains(s) || (x.FinishedItem != null && x.FinishedItem.ItemName.Contains(s)));
        }
        return await q.OrderByDescending(x => x.MfgBomId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize).Select(x => Map(x)).ToListAsync();
    }

    /// <summary>
    /// Must keep the same status and search filters as SearchAsync, or the pager total will not
    /// match the rows shown.
    /// </summary>
    public async Task<int> CountAsync(long branchId, MfgBomStatus? status, string? search)
    {
        var q = BaseQuery(branchId);
        if (status.HasValue) q = q.Where(x => x.Status == status.Value);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.BomCode.Contains(s) || (x.FinishedItem != null && x.FinishedItem.ItemName.Contains(s)));
        }
        return await q.CountAsync();
    }

    public async Task<MfgBomEntryDto?> GetAsync(long id, long branchId)
    {
        // The ordered Include returns detail rows in saved Sequence order. The result is null when
        // the BOM is missing, belongs to another branch or is soft-deleted.
        var x = await _context.MfgBoms.AsNoTracking()
            .Include(x => x.Details.OrderBy(d => d.Sequence))
            .FirstOrDefaultAsync(x => x.MfgBomId == id && x.BranchId == branchId && !x.IsDeleted);
        if (x == null) return null;
        return new MfgBomEntryDto
        {
            MfgBomId = x.MfgBomId,
            BomCode = x.BomCode,
            FinishedItemId = x.FinishedItemId,
            FinishedItemUnitId = x.FinishedItemUnitId,
            EffectiveFrom = x.EffectiveFrom,
            EffectiveTo = x.EffectiveTo,
            Status = x.Status,
            Remarks = x.Remarks,
            Details = x.Details.Select(d => new MfgBomDetailEntryDto
            {
                MfgBomDetailId = d.MfgBomDetailId,
                ComponentItemId = d.ComponentItemId,
                Quantity = d.Quantity,
                InvUnitId = d.InvUnitId,
                ScrapPercent = d.ScrapPercent,
                Remarks = d.Remarks,
            }).ToList()
        };
    }

    /// <summary>BOMs usable for production on an item.</summary>
    public async Task<List<MfgBomDto>> ActiveBomsForItemAsync(long branchId, long finishedItemId)
    {
        // The highest version comes first. Because SaveAsync demotes other Active BOMs for the
        // same item, this list usually holds a single entry.
        return await BaseQuery(branchId)
            .Where(x => x.FinishedItemId == finishedItemId && x.Status == MfgBomStatus.Active)
            .OrderByDescending(x => x.Version)
            .Select(x => Map(x)).ToListAsync();
    }

    /// <summary>
    /// Every check returns Fail before anything is written. A dto.MfgBomId of 0 means create, and
    /// any other value means update.
    /// </summary>
    public async Task<MfgSaveResultDto> SaveAsync(MfgBomEntryDto dto, long branchId, string user)
    {
        if (dto.FinishedItemId <= 0) return Fail("Finished Item is required.");
        if (dto.Details.Count == 0) return Fail("At least one component is required.");

        // Validate the finished item (BOM item must be a stock-maintained Product).
        var finished = await _context.InvItems.AsNoTracking()
            .FirstOrDefaultAsync(x => x.InvItemId == dto.FinishedItemId && x.BranchId == branchId && !x.IsDeleted);
        if (finished == null) return Fail("Select a valid finished item.");
        if (!finished.IsActive) return Fail("The finished item is inactive.");
        if (finished.ItemType != Core.Enums.ItemType.Product || !finished.MaintainStock)
            return Fail("Only stock-maintained Product items can be used as a finished item.");

        // Validate components.
        var componentIds = dto.Details.Select(x => x.ComponentItemId ?? 0).ToList();
        if (componentIds.Any(x => x <= 0)) return Fail("Select a valid item for every component row.");
        if (componentIds.Any(x => x == dto.FinishedItemId))
            return Fail("The finished item cannot be used as its own component.");
        if (componentIds.Count != componentIds.Distinct().Count())
            return Fail("Duplicate components are not allowed in the same BOM.");
        if (dto.Details.Any(x => x.Quantity <= 0))
            return Fail("Component quantity must be greater than zero.");
        if (dto.Details.Any(x => x.InvUnitId == null || x.InvUnitId <= 0))
            return Fail("Select a unit for every component row.");

        var components = await _context.InvItems.AsNoTracking()
            .Where(x => componentIds.Contains(x.InvItemId) && x.BranchId == branchId && !x.IsDeleted).ToListAsync();
        // A component that is missing, soft-deleted or in another branch makes the loaded count
        // fall below the distinct id count.
        if (components.Count != componentIds.Distinct().Count())
            return Fail("One or more selected components could not be found.");
        if (components.Any(x => !x.IsActive)) return Fail("Inactive items cannot be added as components.");
        if (components.Any(x => x.ItemType != Core.Enums.ItemType.Product || !x.MaintainStock))
            return Fail("Only stock-maintained Product items can be used as components.");

        var isNew = dto.MfgBomId == 0;
        MfgBom? entity;
        if (isNew)
        {
            entity = new MfgBom { BranchId = branchId, UserCreated = user };
        }
        else
        {
            // This load is tracked and includes Details, so the old detail rows can be removed
            // further down and the header changes are saved.
            entity = await _context.MfgBoms.Include(x => x.Details).FirstOrDefaultAsync(x => x.MfgBomId == dto.MfgBomId
                && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return Fail("BOM not found.");

            // Used boms are frozen — edit nothing, modify a new version instead.
            var usedInProduction = await _context.MfgProductionEntries.AnyAsync(x =>
                x.MfgBomId == entity.MfgBomId && !x.IsDeleted);
            if (usedInProduction)
                return Fail("This BOM has already been used in production and cannot be modified. Create a new BOM version instead.");
        }

        // Only one Active BOM per item — activating this one archives the others.
        if (dto.Status == MfgBomStatus.Active)
        {
            // Runs only when the saved BOM is Active. The other BOMs are tracked, so their switch
            // to Inactive is written by the same SaveChangesAsync call as this BOM. For a new BOM,
            // MfgBomId is still 0 here, so no existing row is excluded.
            var others = await _context.MfgBoms
                .Where(x => x.BranchId == branchId && x.FinishedItemId == dto.FinishedItemId
                    && x.Status == MfgBomStatus.Active && !x.IsDeleted && x.MfgBomId != entity.MfgBomId)
                .ToListAsync();
            foreach (var other in others)
            {
                other.Status = MfgBomStatus.Inactive;
                other.UserModified = user;
            }
        }

        entity.FinishedItemId = dto.FinishedItemId;
        // A unit id of 0 or less falls back to the finished item's base unit. A default
        // EffectiveFrom becomes today's date.
        entity.FinishedItemUnitId = dto.FinishedItemUnitId > 0 ? dto.FinishedItemUnitId : finished.BaseUnitId;
        entity.EffectiveFrom = dto.EffectiveFrom == default ? DateOnly.FromDateTime(DateTime.Today) : dto.EffectiveFrom;
        entity.EffectiveTo = dto.EffectiveTo;
        entity.Status = dto.Status;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        if (isNew)
        {
            entity.BomCode = await GenerateBomCodeAsync(branchId);
            // Version = next version for this item, deleted BOMs included, so no version repeats.
            entity.Version = 1 + (await _context.MfgBoms.IgnoreQueryFilters().Where(x => x.BranchId == branchId
                && x.FinishedItemId == dto.FinishedItemId).MaxAsync(x => (int?)x.Version) ?? 0);
            _context.MfgBoms.Add(entity);
        }
        else
        {
            // An update replaces the whole detail set instead of matching rows. Detail ids
            // therefore change on every save, and removed components simply drop out.
            _context.MfgBomDetails.RemoveRange(entity.Details);
            entity.Details.Clear();
        }

        // Sequence follows the order of dto.Details starting at 1. GetAsync reads the rows back in
        // this order.
        var seq = 1;
        foreach (var d in dto.Details)
        {
            entity.Details.Add(new MfgBomDetail
            {
                ComponentItemId = d.ComponentItemId!.Value,
                Quantity = d.Quantity,
                InvUnitId = d.InvUnitId!.Value,
                ScrapPercent = d.ScrapPercent,
                Sequence = seq++,
                Remarks = d.Remarks?.Trim(),
                UserCreated = user,
            });
        }

        await _context.SaveChangesAsync();
        // For a new BOM, SaveChangesAsync fills in the generated MfgBomId, so the returned id
        // points to the saved row.
        return Ok(entity.MfgBomId, isNew ? "BOM created." : "BOM updated.");
    }

    /// <summary>
    /// This is a soft delete: the row stays with IsDeleted set, and every query here filters it
    /// out. It is refused while non-deleted production entries reference the BOM.
    /// </summary>
    public async Task<MfgSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.MfgBoms.FirstOrDefaultAsync(x => x.MfgBomId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("BOM not found.");
        var used = await _context.MfgProductionEntries.AnyAsync(x => x.MfgBomId == id && !x.IsDeleted);
        if (used) return Fail("This BOM has been used in production and cannot be deleted.");
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "BOM deleted.");
    }

    // ================= Helpers =================

    private IQueryable<MfgBom> BaseQuery(long branchId) =>
        _context.MfgBoms.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .Include(x => x.FinishedItem)
            .Include(x => x.FinishedItemUnit)
            .Include(x => x.Details);

    /// <summary>
    /// ComponentCount counts the Details collection, which BaseQuery includes. The finished item
    /// name and unit symbol are null when those navigations are not loaded.
    /// </summary>
    private static MfgBomDto Map(MfgBom x) => new()
    {
        MfgBomId = x.MfgBomId,
        BomCode = x.BomCode,
        FinishedItemId = x.FinishedItemId,
        FinishedItemName = x.FinishedItem?.ItemName,
        FinishedItemUnitId = x.FinishedItemUnitId,
        FinishedItemUnitName = x.FinishedItemUnit?.Symbol,
        Version = x.Version,
        EffectiveFrom = x.EffectiveFrom,
        EffectiveTo = x.EffectiveTo,
        Status = x.Status,
        ComponentCount = x.Details.Count,
        Remarks = x.Remarks,
    };

    /// <summary>
    /// Only new BOMs call this. The code is generated before SaveChangesAsync, from the "MFG"/"BOM"
    /// series with the "BOM-" prefix.
    /// </summary>
    private async Task<string> GenerateBomCodeAsync(long branchId) =>
        await _numberSeriesService.GenerateOrCreateAsync(branchId, "MFG", "BOM", "Bill of Materials", 5, "BOM-");

    /// <summary>
    /// Ok carries the saved id, or null after a delete. Fail sets only the message, so Id stays
    /// null.
    /// </summary>
    private static MfgSaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static MfgSaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
