/*
 * Two branch-scoped EF Core services manage HR departments and HR designations, and both delete by
 * marking rows rather than removing them. Every read starts from a private BaseQuery that keeps
 * only non-deleted rows of the given branch and loads them without change tracking. Search and
 * Count apply the same trimmed text filter, so a page and its total agree. Save creates a row when
 * Id is 0 and otherwise edits a tracked row. It rejects a blank name or a name already used in the
 * branch, then commits with one SaveChangesAsync.
 */
namespace IxneRex.Infrastructure.Services.HR;

using IxneRex.Core.DTOs.HR;
using IxneRex.Core.Entities.HR;
using IxneRex.Core.Interfaces.HR;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

/// <summary>HR Department service.</summary>
public class HrDepartmentService : IHrDepartmentService
{
    /// <summary>
    /// Save and Delete rely on this context's change tracking, so the entities they edit are loaded
    /// from it directly rather than through BaseQuery.
    /// </summary>
    private readonly ErpDbContext _context;

    /// <summary>Constructor.</summary>
    public HrDepartmentService(ErpDbContext context) { _context = context; }

    /// <summary>
    /// pageNo is 1-based: pageNo 3 with pageSize 20 skips 40 rows and returns up to 20, newest id
    /// first.
    /// </summary>
    public async Task<List<HrDepartmentDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = BaseQuery(branchId);

        // This filter must stay identical to the one in CountAsync, or the reported total will not
        // match the pages.
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.DepartmentCode.Contains(s) || x.DepartmentName.Contains(s));
        }

        // Ordering before Skip and Take keeps page boundaries stable between requests.
        return await query
            .OrderByDescending(x => x.HrDepartmentId)
            .Skip((pageNo - 1) * pageSize)
            .Take(pageSize)
            .Select(x => Map(x))
            .ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        var query = BaseQuery(branchId);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.DepartmentCode.Contains(s) || x.DepartmentName.Contains(s));
        }

        return await query.CountAsync();
    }

    /// <summary>
    /// Returns null both for a missing id and for an id that belongs to another branch or is
    /// soft-deleted.
    /// </summary>
    public async Task<HrDepartmentDto?> GetAsync(long id, long branchId)
    {
        var e = await BaseQuery(branchId).FirstOrDefaultAsync(x => x.HrDepartmentId == id);
        return e == null ? null : Map(e);
    }

    /// <summary>
    /// Inactive departments are included, since BaseQuery filters only on branch and IsDeleted.
    /// </summary>
    public async Task<List<HrDepartmentDto>> GetAllAsync(long branchId)
    {
        return await BaseQuery(branchId)
            .OrderBy(x => x.DepartmentName)
            .Select(x => Map(x))
            .ToListAsync();
    }

    /// <summary>
    /// Returns success, a message and the department id; the id is null on every failure and, for a
    /// new row, is the key generated during SaveChangesAsync.
    /// </summary>
    public async Task<(bool, string, long?)> SaveAsync(HrDepartmentDto dto, long branchId, string user)
    {
        if (string.IsNullOrWhiteSpace(dto.Name))
        {
            return (false, "Department name is required.", null);
        }

        var isNew = dto.Id == 0;
        // A new entity gets BranchId and UserCreated here only, so an update never changes the
        // branch or the creator.
        var entity = isNew
            ? new HrDepartment { BranchId = branchId, UserCreated = user }
            : await _context.HrDepartments.FirstOrDefaultAsync(x =>
                x.HrDepartmentId == dto.Id && x.BranchId == branchId && !x.IsDeleted);

        // Only an update can reach this, when the id is absent, deleted or in another branch.
        if (entity == null)
        {
            return (false, "Department not found.", null);
        }

        // Compares the trimmed name among non-deleted rows of the branch; on update the row itself
        // is excluded, so saving an unchanged name succeeds. Codes are not checked for uniqueness.
        var dup = _context.HrDepartments.Where(x =>
            x.BranchId == branchId && x.DepartmentName == dto.Name.Trim() && !x.IsDeleted);
        if (!isNew)
        {
            dup = dup.Where(x => x.HrDepartmentId != dto.Id);
        }

        if (await dup.AnyAsync())
        {
            return (false, "A department with this name already exists.", null);
        }

        // A null Code is stored as an empty string, while a null Remarks stays null.
        entity.DepartmentCode = dto.Code?.Trim() ?? string.Empty;
        entity.DepartmentName = dto.Name.Trim();
        entity.ParentDepartmentId = dto.ParentDepartmentId;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        // UserModified is set on creation as well as on every update.
        entity.UserModified = user;

        if (isNew)
        {
            _context.HrDepartments.Add(entity);
        }

        // After an insert, EF Core writes the generated key back into entity.HrDepartmentId, which
        // the return value reads.
        await _context.SaveChangesAsync();
        return (true, isNew ? "Department created." : "Department updated.", entity.HrDepartmentId);
    }

    /// <summary>
    /// The checks run in order: existence, then child departments, then employees; the first
    /// failure is returned and nothing is changed.
    /// </summary>
    public async Task<(bool, string)> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.HrDepartments.FirstOrDefaultAsync(x =>
            x.HrDepartmentId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null)
        {
            return (false, "Department not found.");
        }

        // Children are matched by parent id alone, not by branch.
        var hasChildren = await _context.HrDepartments.AnyAsync(x => x.ParentDepartmentId == id && !x.IsDeleted);
        if (hasChildren)
        {
            return (false, "Cannot delete: this department has child departments.");
        }

        var hasEmployees = await _context.HrEmployees.AnyAsync(x => x.DepartmentId == id && !x.IsDeleted);
        if (hasEmployees)
        {
            return (false, "Cannot delete: employees are assigned to this department.");
        }

        // The row stays in the table but disappears from BaseQuery and from the save lookups. Its
        // name becomes free for reuse, because the duplicate check skips deleted rows.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return (true, "Department deleted.");
    }

    /// <summary>
    /// Results are untracked, so changing an entity obtained here and calling SaveChangesAsync
    /// would not persist anything.
    /// </summary>
    private IQueryable<HrDepartment> BaseQuery(long branchId)
    {
        return _context.HrDepartments.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
    }

    private static HrDepartmentDto Map(HrDepartment x) => new()
    {
        Id = x.HrDepartmentId,
        Code = x.DepartmentCode,
        Name = x.DepartmentName,
        ParentDepartmentId = x.ParentDepartmentId,
        IsActive = x.IsActive,
        Remarks = x.Remarks,
    };
}

/// <summary>HR Designation service.</summary>
public class HrDesignationService : IHrDesignationService
{
    private readonly ErpDbContext _context;

    /// <summary>Constructor.</summary>
    public HrDesignationService(ErpDbContext context) { _context = context; }

    /// <summary>
    /// Unlike departments, designations are paged by DisplayOrder and then name, with the same
    /// 1-based page arithmetic.
    /// </summary>
    public async Task<List<HrDesignationDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = BaseQuery(branchId);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.DesignationCode.Contains(s) || x.DesignationName.Contains(s));
        }

        return await query
            .OrderBy(x => x.DisplayOrder)
            .ThenBy(x => x.DesignationName)
            .Skip((pageNo - 1) * pageSize)
            .Take(pageSize)
            .Select(x => Map(x))
            .ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        var query = BaseQuery(branchId);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.DesignationCode.Contains(s) || x.DesignationName.Contains(s));
        }

        return await query.CountAsync();
    }

    public async Task<HrDesignationDto?> GetAsync(long id, long branchId)
    {
        // Returns null for ids outside the branch or already soft-deleted.
        var e = await BaseQuery(branchId).FirstOrDefaultAsync(x => x.HrDesignationId == id);
        return e == null ? null : Map(e);
    }

    public async Task<List<HrDesignationDto>> GetAllAsync(long branchId)
    {
        return await BaseQuery(branchId).OrderBy(x => x.DisplayOrder).ThenBy(x => x.DesignationName)
            .Select(x => Map(x)).ToListAsync();
    }

    /// <summary>
    /// Follows the same create-or-update flow as the department save, with DisplayOrder in place of
    /// a parent department.
    /// </summary>
    public async Task<(bool, string, long?)> SaveAsync(HrDesignationDto dto, long branchId, string user)
    {
        if (string.IsNullOrWhiteSpace(dto.Name))
        {
            return (false, "Designation name is required.", null);
        }

        var isNew = dto.Id == 0;
        var entity = isNew
            ? new HrDesignation { BranchId = branchId, UserCreated = user }
            : await _context.HrDesignations.FirstOrDefaultAsync(x =>
                x.HrDesignationId == dto.Id && x.BranchId == branchId && !x.IsDeleted);

        if (entity == null)
        {
            return (false, "Designation not found.", null);
        }

        // A designation name is unique among the branch's non-deleted rows; on update the row
        // itself is excluded from the check.
        var dup = _context.HrDesignations.Where(x =>
            x.BranchId == branchId && x.DesignationName == dto.Name.Trim() && !x.IsDeleted);
        if (!isNew)
        {
            dup = dup.Where(x => x.HrDesignationId != dto.Id);
        }

        if (await dup.AnyAsync())
        {
            return (false, "A designation with this name already exists.", null);
        }

        entity.DesignationCode = dto.Code?.Trim() ?? string.Empty;
        entity.DesignationName = dto.Name.Trim();
        entity.DisplayOrder = dto.DisplayOrder;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        if (isNew)
        {
            _context.HrDesignations.Add(entity);
        }

        await _context.SaveChangesAsync();
        // For a new row, HrDesignationId holds the key generated during SaveChangesAsync.
        return (true, isNew ? "Designation created." : "Designation updated.", entity.HrDesignationId);
    }

    /// <summary>
    /// Employee assignment is the only dependency checked before the designation is marked deleted.
    /// </summary>
    public async Task<(bool, string)> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.HrDesignations.FirstOrDefaultAsync(x =>
            x.HrDesignationId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null)
        {
            return (false, "Designation not found.");
        }

        var hasEmployees = await _context.HrEmployees.AnyAsync(x => x.DesignationId == id && !x.IsDeleted);
        if (hasEmployees)
        {
            return (false, "Cannot delete: employees are assigned to this designation.");
        }

        // The designation stays in the table marked as deleted, so it drops out of every query in
        // this service.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return (true, "Designation deleted.");
    }

    private IQueryable<HrDesignation> BaseQuery(long branchId)
    {
        return _context.HrDesignations.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
    }

    private static HrDesignationDto Map(HrDesignation x) => new()
    {
        Id = x.HrDesignationId,
        Code = x.DesignationCode,
        Name = x.DesignationName,
        DisplayOrder = x.DisplayOrder,
        IsActive = x.IsActive,
        Remarks = x.Remarks,
    };
}
