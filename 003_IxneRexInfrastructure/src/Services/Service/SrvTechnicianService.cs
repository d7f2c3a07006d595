/*
 * Manages technician records for one branch through the shared ErpDbContext: paged search and
 * count, single fetch, save and soft delete. SearchAsync and CountAsync both pass their branch-
 * and deletion-filtered query through Matching, so they apply the same text filter and the count
 * agrees with the paged results. SaveAsync trims and validates the input and rejects duplicate
 * codes or names within the branch. It then creates or loads the tracked entity, fills in a
 * generated code when needed and saves. Outcomes come back as SrvSaveResultDto values built by Ok
 * and Fail.
 */
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Interfaces.Service;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Service;

public class SrvTechnicianService : ISrvTechnicianService
{
    private readonly ErpDbContext _context;
    public SrvTechnicianService(ErpDbContext context) => _context = context;

    /// <summary>
    /// Sorted by name, then paged with a one-based pageNo: page 2 of size 25 skips 25 rows and
    /// takes the next 25.
    /// </summary>
    public async Task<List<SrvTechnicianDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = Matching(_context.SrvTechnicians.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted), search);
        return await q.OrderBy(x => x.TechnicianName)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new SrvTechnicianDto
            {
                SrvTechnicianId = x.SrvTechnicianId, BranchId = x.BranchId,
                TechnicianCode = x.TechnicianCode, TechnicianName = x.TechnicianName,
                MobileNo = x.MobileNo, Specialization = x.Specialization,
                IsActive = x.IsActive, Remarks = x.Remarks,
            }).ToListAsync();
    }

    /// <summary>
    /// No paging here, so the result is the total number of matches across all pages.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = Matching(_context.SrvTechnicians.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted), search);
        return await q.CountAsync();
    }

    /// <summary>The search filter that SearchAsync and CountAsync share.</summary>
    private static IQueryable<SrvTechnician> Matching(IQueryable<SrvTechnician> q, string? search)
    {
        // A blank or whitespace-only search returns the query unchanged. Otherwise the trimmed
        // text is matched against code, name or mobile number, and rows with no mobile number are
        // tested on code and name alone.
        if (string.IsNullOrWhiteSpace(search)) return q;
        var s = search.Trim();
        return q.Where(x => x.TechnicianCode.Contains(s) || x.TechnicianName.Contains(s)
            || (x.MobileNo != null && x.MobileNo.Contains(s)));
    }

    /// <summary>
    /// Null when the technician is missing, soft-deleted, or in a different branch.
    /// </summary>
    public async Task<SrvTechnicianDto?> GetAsync(long id, long branchId)
    {
        return await _context.SrvTechnicians.AsNoTracking()
            .Where(x => x.SrvTechnicianId == id && x.BranchId == branchId && !x.IsDeleted)
            .Select(x => new SrvTechnicianDto
            {
                SrvTechnicianId = x.SrvTechnicianId, BranchId = x.BranchId,
                TechnicianCode = x.TechnicianCode, TechnicianName = x.TechnicianName,
                MobileNo = x.MobileNo, Specialization = x.Specialization,
                IsActive = x.IsActive, Remarks = x.Remarks,
            }).FirstOrDefaultAsync();
    }

    public async Task<SrvSaveResultDto> SaveAsync(SrvTechnicianEntryDto dto, long branchId, string user)
    {
        dto.TechnicianName = dto.TechnicianName.Trim();
        if (string.IsNullOrWhiteSpace(dto.TechnicianName))
            return Fail("Technician name is required.");

        var technicianCode = string.IsNullOrWhiteSpace(dto.TechnicianCode)
            ? null : dto.TechnicianCode.Trim();

        // The code check runs before the name check, so input that clashes on both reports the
        // code. Each check compares upper-cased values and skips the row being edited.
        if (technicianCode != null && await _context.SrvTechnicians
            .AnyAsync(x => x.BranchId == branchId
                        && x.SrvTechnicianId != dto.SrvTechnicianId
                        && !x.IsDeleted
                        && x.TechnicianCode.ToUpper() == technicianCode.ToUpper()))
            return Fail($"Technician code '{technicianCode}' already exists.");

        if (await _context.SrvTechnicians
            .AnyAsync(x => x.BranchId == branchId
                        && x.SrvTechnicianId != dto.SrvTechnicianId
                        && !x.IsDeleted
                        && x.TechnicianName.ToUpper() == dto.TechnicianName.ToUpper()))
            return Fail($"Technician name '{dto.TechnicianName}' already exists.");

        // A new entity gets the branch and the creating user. An existing one is loaded with
        // tracking, so its property changes are saved.
        var entity = dto.SrvTechnicianId == 0
            ? new SrvTechnician { BranchId = branchId, UserCreated = user }
            : await _context.SrvTechnicians
                .FirstOrDefaultAsync(x => x.SrvTechnicianId == dto.SrvTechnicianId
                                       && x.BranchId == branchId && !x.IsDeleted);

        // Hit only for updates whose id is unknown, deleted, or in another branch.
        if (entity == null) return Fail("Technician not found.");

        // Counts every row of the branch, soft-deleted ones included, and adds one: 41 rows give
        // TECH000042. An update with a blank code keeps the stored code.
        entity.TechnicianCode = technicianCode ?? (dto.SrvTechnicianId != 0 ? entity.TechnicianCode
            : GenerateCode(await _context.SrvTechnicians.IgnoreQueryFilters().CountAsync(x => x.BranchId == branchId) + 1));
        entity.TechnicianName = dto.TechnicianName;
        // MobileNo, Specialization and Remarks are copied as given, without trimming.
        entity.MobileNo = dto.MobileNo;
        entity.Specialization = dto.Specialization;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks;
        entity.UserModified = user;

        // Only new entities need Add, because the loaded entity is already tracked.
        if (dto.SrvTechnicianId == 0) _context.SrvTechnicians.Add(entity);
        await _context.SaveChangesAsync();
        return Ok(entity.SrvTechnicianId, "Technician saved.");
    }

    public async Task<SrvSaveResultDto> DeleteAsync(long id, long branchId)
    {
        var e = await _context.SrvTechnicians
            .FirstOrDefaultAsync(x => x.SrvTechnicianId == id
                                   && x.BranchId == branchId && !x.IsDeleted);
        if (e == null) return Fail("Technician not found.");
        // Marks the row deleted instead of removing it, stamping local time and the fixed user
        // SYSTEM, and the IsDeleted checks in later queries exclude it.
        e.IsDeleted = true; e.DeletedOn = DateTime.Now; e.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Technician deleted.");
    }

    /// <summary>
    /// Pads n to at least six digits: 7 gives TECH000007, while 1234567 gives TECH1234567 because
    /// the format never truncates.
    /// </summary>
    private static string GenerateCode(int n) => $"TECH{n:000000}";

    /// <summary>
    /// These are internal, so other code in the same assembly can build results the same way. Fail
    /// leaves Id at its default.
    /// </summary>
    internal static SrvSaveResultDto Ok(long? id, string msg) =>
        new() { Success = true, Message = msg, Id = id };
    internal static SrvSaveResultDto Fail(string msg) =>
        new() { Success = false, Message = msg };
}
