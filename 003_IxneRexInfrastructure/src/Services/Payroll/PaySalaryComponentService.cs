/*
 * Manages salary components for one branch: listing, counting, single lookup, create or update,
 * and soft delete. Every read goes through BaseQuery, which limits rows to the given branch, skips
 * soft-deleted rows and loads them without tracking, then shapes them with Map. SaveAsync and
 * DeleteAsync instead load tracked entities straight from the context, so their changes are
 * written by SaveChangesAsync. SearchAsync and CountAsync apply the same search filter, so a pager
 * can pair their results.
 */
#nullable disable
using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Entities.Payroll;
using IxneRex.Core.Enums.Payroll;
using IxneRex.Core.Interfaces.Payroll;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Payroll
{
    public class PaySalaryComponentService : IPaySalaryComponentService
    {
        private readonly ErpDbContext _context;
        public PaySalaryComponentService(ErpDbContext context) { _context = context; }

        /// <summary>
        /// Pages are 1-based: pageNo 3 with pageSize 20 skips 40 rows and takes the next 20.
        /// Results are ordered by DisplayOrder, with ComponentName breaking ties, so page contents
        /// stay stable between calls.
        /// </summary>
        public async Task<List<PaySalaryComponentDto>> SearchAsync(long branchId, string search, int pageNo, int pageSize)
        {
            var query = BaseQuery(branchId);
            if (!string.IsNullOrWhiteSpace(search))
            {
                // The search is trimmed, then matched as a substring of either the code or the
                // name.
                var s = search.Trim();
                query = query.Where(x => x.ComponentCode.Contains(s) || x.ComponentName.Contains(s));
            }
            return await query.OrderBy(x => x.DisplayOrder).ThenBy(x => x.ComponentName)
                .Skip((pageNo - 1) * pageSize).Take(pageSize).Select(x => Map(x)).ToListAsync();
        }

        public async Task<int> CountAsync(long branchId, string search)
        {
            var query = BaseQuery(branchId);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                query = query.Where(x => x.ComponentCode.Contains(s) || x.ComponentName.Contains(s));
            }
            return await query.CountAsync();
        }

        public async Task<PaySalaryComponentDto> GetAsync(long id, long branchId)
        {
            var c = await BaseQuery(branchId).FirstOrDefaultAsync(x => x.PaySalaryComponentId == id);
            return c == null ? null : Map(c);
        }

        /// <summary>
        /// Passing no type returns all of the branch's live components, including inactive ones,
        /// sorted by name.
        /// </summary>
        public async Task<List<PayLookupDto>> LookupAsync(long branchId, PayComponentType? type = null)
        {
            var query = BaseQuery(branchId);
            if (type.HasValue)
                query = query.Where(x => x.ComponentType == type.Value);
            return await query.OrderBy(x => x.ComponentName)
                .Select(x => new PayLookupDto { Id = x.PaySalaryComponentId, Code = x.ComponentCode, Name = x.ComponentName }).ToListAsync();
        }

        public async Task<(bool Success, string Message, long? Id)> SaveAsync(PaySalaryComponentDto dto, long branchId, string user)
        {
            if (string.IsNullOrWhiteSpace(dto.Name))
                return (false, "Component name is required.", null);

            // An Id of 0 means create. Any other Id must match a live row in the same branch, or
            // the save is refused.
            var isNew = dto.Id == 0;
            var entity = isNew
                ? new PaySalaryComponent { BranchId = branchId, UserCreated = user }
                : await _context.PaySalaryComponents.FirstOrDefaultAsync(x => x.PaySalaryComponentId == dto.Id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return (false, "Salary component not found.", null);

            // The name is checked against other live rows in the branch, and the entity's own Id
            // is excluded, so an update that keeps its name passes. The check runs against the
            // trimmed name, because that is the value stored below.
            if (await _context.PaySalaryComponents.AnyAsync(x => x.BranchId == branchId && x.ComponentName == dto.Name.Trim() && x.PaySalaryComponentId != dto.Id && !x.IsDeleted))
                return (false, "A component with this name already exists.", null);

            // A missing code is stored as an empty string. A missing remark stays null.
            entity.ComponentCode = dto.Code?.Trim() ?? "";
            entity.ComponentName = dto.Name.Trim();
            entity.ComponentType = dto.ComponentType;
            entity.CalculationType = dto.CalculationType;
            entity.DefaultValue = dto.DefaultValue;
            entity.MaxValue = dto.MaxValue;
            entity.StatutoryType = dto.StatutoryType;
            entity.IsTaxable = dto.IsTaxable;
            entity.IsStatutory = dto.IsStatutory;
            entity.AffectsNetPay = dto.AffectsNetPay;
            entity.ShowOnPayslip = dto.ShowOnPayslip;
            entity.DisplayOrder = dto.DisplayOrder;
            entity.IsActive = dto.IsActive;
            entity.Remarks = dto.Remarks?.Trim();
            entity.UserModified = user;
            // Only new entities are added. An existing one is already tracked from the query
            // above, so SaveChangesAsync picks up its changed fields.
            if (isNew) _context.PaySalaryComponents.Add(entity);

            await _context.SaveChangesAsync();
            // The Id is read after the save, so a key generated on insert is included.
            return (true, isNew ? "Salary component created." : "Salary component updated.", entity.PaySalaryComponentId);
        }

        public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
        {
            var entity = await _context.PaySalaryComponents.FirstOrDefaultAsync(x => x.PaySalaryComponentId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return (false, "Salary component not found.");
            // Deletion is refused while any live salary-structure detail or payroll earning or
            // deduction row refers to this component. Because of ||, deductions are queried only
            // when no earnings are found.
            if (await _context.PaySalaryStructureDetails.AnyAsync(x => x.SalaryComponentId == id && !x.IsDeleted))
                return (false, "Cannot delete: component is used in salary structures.");
            var used = await _context.PayPayrollDetailEarnings.AnyAsync(x => x.SalaryComponentId == id && !x.IsDeleted)
                || await _context.PayPayrollDetailDeductions.AnyAsync(x => x.SalaryComponentId == id && !x.IsDeleted);
            if (used) return (false, "Cannot delete: component has payroll history.");
            // This is a soft delete: the row is only flagged, and BaseQuery and the lookups above
            // then ignore it.
            entity.IsDeleted = true;
            entity.DeletedOn = DateTime.Now;
            entity.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync();
            return (true, "Salary component deleted.");
        }

        /// <summary>
        /// AsNoTracking suits read-only results. Entities returned from here are not
        /// change-tracked, so they cannot be saved back.
        /// </summary>
        private IQueryable<PaySalaryComponent> BaseQuery(long branchId) =>
            _context.PaySalaryComponents.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);

        private static PaySalaryComponentDto Map(PaySalaryComponent x) => new()
        {
            Id = x.PaySalaryComponentId, Code = x.ComponentCode, Name = x.ComponentName,
            ComponentType = x.ComponentType, CalculationType = x.CalculationType,
            DefaultValue = x.DefaultValue, MaxValue = x.MaxValue, StatutoryType = x.StatutoryType,
            IsTaxable = x.IsTaxable, IsStatutory = x.IsStatutory, AffectsNetPay = x.AffectsNetPay,
            ShowOnPayslip = x.ShowOnPayslip, DisplayOrder = x.DisplayOrder, IsActive = x.IsActive, Remarks = x.Remarks
        };
    }
}
