/*
 * Manages accessory records for one branch through the shared ErpDbContext: paged search with its
 * matching count, single fetch, save (insert or update) and soft delete. Reads use untracked
 * queries projected to SrvAccessoryDto and skip rows marked deleted. SaveAsync validates the input
 * and checks for duplicates before it loads or creates the tracked entity, so a failed check
 * returns early and writes nothing. Save and delete report expected failures through the Fail
 * helper rather than exceptions.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvAccessoryService : ISrvAccessoryService
{
    /// <summary>
    /// Every method queries and saves through this context, so tracked changes wait in its change
    /// tracker until SaveChangesAsync runs.
    /// </summary>
    private readonly ErpDbContext _context;
    public SrvAccessoryService(ErpDbContext context) => _context = context;

    /// <summary>
    /// Filters by branch and not-deleted, optionally narrows to rows whose code or name contains
    /// the trimmed text, sorts by name, then pages: pageNo 3 with pageSize 20 skips 40 rows and
    /// returns rows 41 to 60.
    /// </summary>
    public async Task<List<SrvAccessoryDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = _context.SrvAccessories.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.AccessoryCode.Contains(s) || x.AccessoryName.Contains(s));
        }
        return await q.OrderBy(x => x.AccessoryName)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new SrvAccessoryDto
            {
                SrvAccessoryId = x.SrvAccessoryId, BranchId = x.BranchId,
                AccessoryCode = x.AccessoryCode, AccessoryName = x.AccessoryName,
                IsActive = x.IsActive, Remarks = x.Remarks,
            }).ToListAsync();
    }

    /// <summary>
    /// Applies the same branch, deletion and text filters as SearchAsync without paging, giving the
    /// total that matches across all pages.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = _context.SrvAccessories.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.AccessoryName.Contains(s) || x.AccessoryCode.Contains(s));
        }
        return await q.CountAsync();
    }

    /// <summary>
    /// Returns null when the id is absent, belongs to another branch, or is soft-deleted.
    /// </summary>
    public async Task<SrvAccessoryDto?> GetAsync(long id, long branchId)
    {
        return await _context.SrvAccessories.AsNoTracking()
            .Where(x => x.SrvAccessoryId == id && x.BranchId == branchId && !x.IsDeleted)
            .Select(x => new SrvAccessoryDto
            {
                SrvAccessoryId = x.SrvAccessoryId, BranchId = x.BranchId,
                AccessoryCode = x.AccessoryCode, AccessoryName = x.AccessoryName,
                IsActive = x.IsActive, Remarks = x.Remarks,
            }).FirstOrDefaultAsync();
    }

    public async Task<SrvSaveResultDto> SaveAsync(SrvAccessoryEntryDto dto, long branchId, string user)
    {
        dto.AccessoryName = dto.AccessoryName.Trim();
        if (string.IsNullOrWhiteSpace(dto.AccessoryName))
            return Fail("Accessory name is required.");

        // A blank code becomes null, which triggers code generation below for a new row.
        var accessoryCode = string.IsNullOrWhiteSpace(dto.AccessoryCode)
            ? null : dto.AccessoryCode.Trim();

        // This is a case-insensitive duplicate check within the branch. Excluding the row's own id
        // lets an update keep its code, while a new row with id 0 is checked against every live
        // row.
        if (accessoryCode != null && await _context.SrvAccessories
            .AnyAsync(x => x.BranchId == branchId
                        && x.SrvAccessoryId != dto.SrvAccessoryId
                        && !x.IsDeleted
                        && x.AccessoryCode.ToUpper() == accessoryCode.ToUpper()))
            return Fail($"Accessory code '{accessoryCode}' already exists.");

        if (await _context.SrvAccessories
            .AnyAsync(x => x.BranchId == branchId
                        && x.SrvAccessoryId != dto.SrvAccessoryId
                        && !x.IsDeleted
                        && x.AccessoryName.ToUpper() == dto.AccessoryName.ToUpper()))
            return Fail($"Accessory name '{dto.AccessoryName}' already exists.");

        // Id 0 means insert. Otherwise the row is loaded with tracking, so the assignments below
        // are written by SaveChangesAsync without a call to Update.
        var entity = dto.SrvAccessoryId == 0
            ? new SrvAccessory { BranchId = branchId, UserCreated = user }
            : await _context.SrvAccessories
                .FirstOrDefaultAsync(x => x.SrvAccessoryId == dto.SrvAccessoryId
                                       && x.BranchId == branchId && !x.IsDeleted);

        // Reached only on update, when the id is missing, deleted or in another branch.
        if (entity == null) return Fail("Accessory not found.");

        // The count covers all branch rows, including deleted ones, plus one: 9 rows give
        // ACC000010. A blank code on update keeps the stored code.
        entity.AccessoryCode = accessoryCode ?? (dto.SrvAccessoryId != 0 ? entity.AccessoryCode
            : $"ACC{(await _context.SrvAccessories.IgnoreQueryFilters().CountAsync(x => x.BranchId == branchId) + 1):000000}");
        entity.AccessoryName = dto.AccessoryName;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks;
        // UserCreated is set only on creation, while UserModified is overwritten on every save.
        entity.UserModified = user;

        if (dto.SrvAccessoryId == 0) _context.SrvAccessories.Add(entity);
        await _context.SaveChangesAsync();
        // The id is read after the save, so for an insert it carries any key the database
        // assigned.
        return Ok(entity.SrvAccessoryId, "Accessory saved.");
    }

    public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var e = await _context.SrvAccessories
            .FirstOrDefaultAsync(x => x.SrvAccessoryId == id
                                   && x.BranchId == branchId && !x.IsDeleted);
        if (e == null) return Fail("Accessory not found.");
        // Soft delete: the row stays in the table with a local timestamp and the fixed user
        // SYSTEM, and the IsDeleted filters in the reads hide it.
        e.IsDeleted = true; e.DeletedOn = DateTime.Now; e.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Accessory deleted.");
    }

    private static SrvSaveResultDto Ok(long? id, string msg) =>
        new() { Success = true, Message = msg, Id = id };
    /// <summary>
    /// Failure results leave Id at its default.
    /// </summary>
    private static SrvSaveResultDto Fail(string msg) =>
        new() { Success = false, Message = msg };
}
