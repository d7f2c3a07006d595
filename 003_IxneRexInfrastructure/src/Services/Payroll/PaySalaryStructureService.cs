/*
 * Manages branch-scoped salary structures: a paged search with a matching count, fetching one
 * structure with its ordered component lines, an active-only lookup list, create or update, and
 * soft delete. Each read of salary structures filters by branch and skips soft-deleted rows.
 * SearchAsync and CountAsync apply the same trimmed code-or-name filter, so a caller can pair one
 * page with its total. SaveAsync replaces every detail line on update rather than merging them.
 * Outcomes are reported through PaySaveResultDto values built by Ok and Fail.
 */
using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Entities.Payroll;
using IxneRex.Core.Interfaces.Payroll;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Payroll;

public class PaySalaryStructureService : IPaySalaryStructureService
{
    private readonly ErpDbContext _context;
    public PaySalaryStructureService(ErpDbContext context) { _context = context; }

    public async Task<List<PaySalaryStructureDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var q = BaseQuery(branchId);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.StructureCode.Contains(s) || x.StructureName.Contains(s));
        }
        // Page numbers start at 1, and rows come newest id first. For example, pageNo 3 with
        // pageSize 20 skips 40 rows and returns rows 41 to 60.
        return await q.OrderByDescending(x => x.PaySalaryStructureId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Select(x => new PaySalaryStructureDto
            {
                Id = x.PaySalaryStructureId, Code = x.StructureCode, Name = x.StructureName,
                Description = x.Description, EffectiveFrom = x.EffectiveFrom, EffectiveTo = x.EffectiveTo,
                ComponentCount = x.Details.Count, IsActive = x.IsActive, Remarks = x.Remarks
            }).ToListAsync();
    }

    public async Task<int> CountAsync(long branchId, string? search)
    {
        var q = BaseQuery(branchId);
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            q = q.Where(x => x.StructureCode.Contains(s) || x.StructureName.Contains(s));
        }
        return await q.CountAsync();
    }

    public async Task<PaySalaryStructureEntryDto?> GetAsync(long id, long branchId)
    {
        var e = await _context.PaySalaryStructures.AsNoTracking().Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.PaySalaryStructureId == id && x.BranchId == branchId && !x.IsDeleted);
        if (e == null) return null;
        return new PaySalaryStructureEntryDto
        {
            Id = e.PaySalaryStructureId, Code = e.StructureCode, Name = e.StructureName,
            Description = e.Description, EffectiveFrom = e.EffectiveFrom, EffectiveTo = e.EffectiveTo,
            IsActive = e.IsActive, Remarks = e.Remarks,
            Details = e.Details.OrderBy(d => d.LineNo).Select(d => new PaySalaryStructureDetailEntryDto
            {
                Id = d.PaySalaryStructureDetailId, SalaryComponentId = d.SalaryComponentId, CalculationType = d.CalculationType,
                DefaultValue = d.DefaultValue, PercentageOf = d.PercentageOf, Formula = d.Formula, LineNo = d.LineNo
            }).ToList()
        };
    }

    /// <summary>
    /// Only active, non-deleted structures are returned, sorted by name, as id, code and name for
    /// selection lists.
    /// </summary>
    public async Task<List<PayLookupDto>> LookupAsync(long branchId) =>
        await _context.PaySalaryStructures.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted)
            .OrderBy(x => x.StructureName)
            .Select(x => new PayLookupDto { Id = x.PaySalaryStructureId, Code = x.StructureCode, Name = x.StructureName })
            .ToListAsync();

    public async Task<PaySaveResultDto> SaveAsync(PaySalaryStructureEntryDto dto, long branchId, string user)
    {
        if (string.IsNullOrWhiteSpace(dto.Name)) return Fail("Structure name is required.");
        // Both checks run before any database access.
        if (dto.Details.Count == 0) return Fail("At least one salary component is required.");

        // An Id of 0 means a new record. Any other Id must match a non-deleted structure in the
        // same branch, or the save fails with "not found".
        bool isNew = dto.Id == 0;
        PaySalaryStructure? entity;
        if (isNew) { entity = new PaySalaryStructure { BranchId = branchId, UserCreated = user }; }
        else
        {
            entity = await _context.PaySalaryStructures.Include(x => x.Details)
                .FirstOrDefaultAsync(x => x.PaySalaryStructureId == dto.Id && x.BranchId == branchId && !x.IsDeleted);
        }
        if (entity == null) return Fail("Salary structure not found.");

        // The name must be unique among the branch's non-deleted structures, not counting the
        // record being saved. The trimmed name is compared, which is the same value that gets
        // stored.
        bool dup = await _context.PaySalaryStructures.AnyAsync(x =>
            x.BranchId == branchId && x.StructureName == dto.Name.Trim() && x.PaySalaryStructureId != dto.Id && !x.IsDeleted);
        if (dup) return Fail("A structure with this name already exists.");

        // A null code is stored as an empty string. A null description or remarks value stays
        // null.
        entity.StructureCode = dto.Code?.Trim() ?? "";
        entity.StructureName = dto.Name.Trim();
        entity.Description = dto.Description?.Trim();
        entity.EffectiveFrom = dto.EffectiveFrom;
        entity.EffectiveTo = dto.EffectiveTo;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks?.Trim();
        entity.UserModified = user;

        if (isNew) _context.PaySalaryStructures.Add(entity);
        else
        {
            // Existing lines are deleted and rebuilt from the dto, so detail ids sent by the
            // client are not kept. Clearing the collection keeps the removed entities out of the
            // lines added below.
            _context.PaySalaryStructureDetails.RemoveRange(entity.Details);
            entity.Details.Clear();
        }

        // Lines are renumbered from 1 in dto order, and any LineNo in the dto is ignored. For
        // example, three details get 1, 2 and 3.
        int line = 1;
        foreach (var d in dto.Details)
        {
            entity.Details.Add(new PaySalaryStructureDetail
            {
                SalaryComponentId = d.SalaryComponentId, CalculationType = d.CalculationType,
                DefaultValue = d.DefaultValue, PercentageOf = d.PercentageOf, Formula = d.Formula?.Trim(),
                LineNo = line++, UserCreated = user
            });
        }

        // One save writes the header, the deleted lines and the new lines together. A new
        // structure's id is read after this call for the result.
        await _context.SaveChangesAsync();
        return Ok(entity.PaySalaryStructureId, isNew ? "Salary structure created." : "Salary structure updated.");
    }

    public async Task<PaySaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.PaySalaryStructures.FirstOrDefaultAsync(
            x => x.PaySalaryStructureId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Salary structure not found.");
        // Deletion is refused while any non-deleted employee payroll setup still points to this
        // structure.
        bool inUse = await _context.PayEmployeePayrollSetups.AnyAsync(x => x.SalaryStructureId == id && !x.IsDeleted);
        if (inUse) return Fail("Cannot delete: structure is assigned to employees.");
        // This is a soft delete: the row stays in the table but is flagged, so every query here
        // skips it.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        await _context.SaveChangesAsync();
        return Ok(null, "Salary structure deleted.");
    }

    /// <summary>
    /// Search and Count share this query, so a page and its total always use the same branch and
    /// deletion filter.
    /// </summary>
    private IQueryable<PaySalaryStructure> BaseQuery(long branchId) =>
        _context.PaySalaryStructures.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);

    private static PaySaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    /// <summary>
    /// A failure result leaves Id unset.
    /// </summary>
    private static PaySaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
