/*
 * Manages per-employee payroll setups within a branch: a paged, searchable list, one setup with
 * its component lines for editing, create or update with replacement of the lines, and soft
 * deletion. Every query is scoped by branch id and skips rows flagged IsDeleted, so a setup from
 * another branch reads as not found. Saves recompute the gross salary from the Fixed earning lines
 * sent. Update and delete check existing payroll records before they allow the change, and both
 * report the outcome through PaySaveResultDto rather than throwing.
 */
using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Entities.HR;
using IxneRex.Core.Entities.Payroll;
using IxneRex.Core.Enums.Payroll;
using IxneRex.Core.Interfaces.Payroll;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Payroll
{
    public class PayEmployeePayrollSetupService : IPayEmployeePayrollSetupService
    {
        private readonly ErpDbContext _context;

        public PayEmployeePayrollSetupService(ErpDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns one page of setups, newest id first, with the employee and structure names
        /// projected into the list DTO. pageNo is 1-based: pageNo 3 with pageSize 20 skips 40 rows
        /// and takes the next 20.
        /// </summary>
        public async Task<List<PayEmployeePayrollSetupDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            var query = _context.PayEmployeePayrollSetups.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted)
                .Include(x => x.Employee)
                .Include(x => x.SalaryStructure)
                .AsQueryable();

            // A blank or whitespace search applies no filter. Otherwise the trimmed text must
            // appear in the employee code or full name, and setups without an employee are
            // dropped.
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                query = query.Where(x => x.Employee != null && (x.Employee.EmployeeCode.Contains(s) || x.Employee.FullName.Contains(s)));
            }

            // Ordering before Skip/Take keeps the pages stable. IsActive is derived from the
            // status, not stored, and is true only for Active.
            return await query.OrderByDescending(x => x.PayEmployeePayrollSetupId)
                .Skip((pageNo - 1) * pageSize).Take(pageSize)
                .Select(x => new PayEmployeePayrollSetupDto
                {
                    Id = x.PayEmployeePayrollSetupId,
                    EmployeeCode = x.Employee != null ? x.Employee.EmployeeCode : null,
                    EmployeeName = x.Employee != null ? x.Employee.FullName : null,
                    SalaryStructureId = x.SalaryStructureId,
                    SalaryStructureName = x.SalaryStructure != null ? x.SalaryStructure.StructureName : null,
                    GrossSalary = x.GrossSalary,
                    PayrollStatus = x.PayrollStatus.ToString(),
                    EffectiveFrom = x.EffectiveFrom,
                    EffectiveTo = x.EffectiveTo,
                    IsActive = x.PayrollStatus == PayEmployeePayrollStatus.Active
                })
                .ToListAsync();
        }

        /// <summary>
        /// Uses the same branch, deletion and search filters as SearchAsync, so the total matches
        /// the rows it pages through.
        /// </summary>
        public async Task<int> CountAsync(long branchId, string? search)
        {
            var query = _context.PayEmployeePayrollSetups.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted)
                .Include(x => x.Employee)
                .AsQueryable();

            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                query = query.Where(x => x.Employee != null && (x.Employee.EmployeeCode.Contains(s) || x.Employee.FullName.Contains(s)));
            }

            return await query.CountAsync();
        }

        /// <summary>
        /// Returns null when the id is unknown, soft-deleted or in another branch. Lines come back
        /// sorted by LineNo, the order SaveAsync assigned.
        /// </summary>
        public async Task<PayEmployeePayrollSetupEntryDto?> GetAsync(long id, long branchId)
        {
            var x = await _context.PayEmployeePayrollSetups.AsNoTracking()
                .Include(e => e.Details)
                .FirstOrDefaultAsync(e => e.PayEmployeePayrollSetupId == id && e.BranchId == branchId && !e.IsDeleted);
            if (x == null)
            {
                return null;
            }

            return new PayEmployeePayrollSetupEntryDto
            {
                Id = x.PayEmployeePayrollSetupId,
                EmployeeId = x.EmployeeId,
                SalaryStructureId = x.SalaryStructureId,
                GrossSalary = x.GrossSalary,
                PayrollStatus = x.PayrollStatus,
                EffectiveFrom = x.EffectiveFrom,
                EffectiveTo = x.EffectiveTo,
                Remarks = x.Remarks,
                Details = x.Details.OrderBy(d => d.LineNo).Select(d => new PayEmployeePayrollSetupDetailEntryDto
                {
                    Id = d.PayEmployeePayrollSetupDetailId,
                    SalaryComponentId = d.SalaryComponentId,
                    CalculationType = d.CalculationType,
                    Value = d.Value,
                    PercentageOf = d.PercentageOf,
                    LineNo = d.LineNo
                }).ToList()
            };
        }

        /// <summary>
        /// Creates a setup when dto.Id is 0 and updates otherwise. The employee must exist, be
        /// undeleted and belong to the same branch before anything else is checked.
        /// </summary>
        public async Task<PaySaveResultDto> SaveAsync(PayEmployeePayrollSetupEntryDto dto, long branchId, string user)
        {
            var employee = await _context.HrEmployees.FirstOrDefaultAsync(x => x.HrEmployeeId == dto.EmployeeId && x.BranchId == branchId && !x.IsDeleted);
            if (employee == null)
            {
                return Fail("Employee not found.");
            }

            var isNew = dto.Id == 0;
            var entity = isNew
                ? new PayEmployeePayrollSetup { BranchId = branchId, UserCreated = user }
                : await _context.PayEmployeePayrollSetups.Include(x => x.Details)
                    .FirstOrDefaultAsync(x => x.PayEmployeePayrollSetupId == dto.Id && x.BranchId == branchId && !x.IsDeleted);
            // Only an update can reach this, because a new entity is never null.
            if (entity == null)
            {
                return Fail("Payroll setup not found.");
            }

            // Once payroll has been run for this employee, the salary structure may no longer change.
            if (!isNew)
            {
                var payrollRun = await _context.PayPayrolls
                    .AnyAsync(x => x.BranchId == branchId && x.Details.Any(d => d.EmployeeId == dto.EmployeeId) && !x.IsDeleted);
                // Any undeleted payroll in the branch with a detail line for the sent employee id
                // counts as a run. It blocks only a change of SalaryStructureId; other fields may
                // still be edited.
                if (payrollRun && entity.SalaryStructureId != dto.SalaryStructureId)
                {
                    return Fail("Cannot change salary structure after payroll has been run. Create a new setup instead.");
                }
            }

            entity.EmployeeId = dto.EmployeeId;
            entity.SalaryStructureId = dto.SalaryStructureId;
            // With lines, the gross is the sum of the Fixed earning lines, not the value sent.
            var componentIds = dto.Details.Select(d => d.SalaryComponentId).ToList();
            // Only ids of components that exist with type Earning are collected, so deduction
            // lines and unknown ids never add to the gross.
            var earningIds = await _context.PaySalaryComponents
                .Where(c => componentIds.Contains(c.PaySalaryComponentId) && c.ComponentType == PayComponentType.Earning)
                .Select(c => c.PaySalaryComponentId).ToListAsync();
            // Example: Fixed earning lines of 5000 and 2000, plus a non-Fixed earning line and a
            // Fixed deduction line, give 7000. With no lines the sent GrossSalary is kept. With
            // lines but no Fixed earning, the gross becomes 0.
            entity.GrossSalary = dto.Details.Count == 0 ? dto.GrossSalary
                : dto.Details.Where(d => d.CalculationType == PayComponentCalculationType.Fixed && earningIds.Contains(d.SalaryComponentId)).Sum(d => d.Value);
            entity.PayrollStatus = dto.PayrollStatus;
            entity.EffectiveFrom = dto.EffectiveFrom;
            entity.EffectiveTo = dto.EffectiveTo;
            entity.Remarks = dto.Remarks?.Trim();
            entity.UserModified = user;

            if (isNew)
            {
                _context.PayEmployeePayrollSetups.Add(entity);
            }
            else
            {
                // The old lines are marked for deletion and the collection is emptied, so the
                // lines sent replace all of them instead of being merged by id.
                _context.PayEmployeePayrollSetupDetails.RemoveRange(entity.Details);
                entity.Details.Clear();
            }

            // Lines are renumbered 1, 2, 3 in the order they arrive. Any Id or LineNo in the
            // detail DTOs is ignored.
            int lineNo = 1;
            foreach (var d in dto.Details)
            {
                entity.Details.Add(new PayEmployeePayrollSetupDetail
                {
                    SalaryComponentId = d.SalaryComponentId,
                    CalculationType = d.CalculationType,
                    Value = d.Value,
                    PercentageOf = d.PercentageOf,
                    LineNo = lineNo++,
                    UserCreated = user
                });
            }

            // One save commits the header, the removed lines and the new lines together. For a new
            // setup, the generated id is read back after it.
            await _context.SaveChangesAsync();
            return Ok(entity.PayEmployeePayrollSetupId, isNew ? "Payroll setup created." : "Payroll setup updated.");
        }

        /// <summary>
        /// Soft-deletes a setup by setting IsDeleted and the deletion stamps, so the row stays in
        /// the table.
        /// </summary>
        public async Task<PaySaveResultDto> DeleteAsync(long id, long branchId)
        {
            var entity = await _context.PayEmployeePayrollSetups
                .FirstOrDefaultAsync(x => x.PayEmployeePayrollSetupId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null)
            {
                return Fail("Payroll setup not found.");
            }

            // Block deletion if this setup already produced payroll data.
            var referenced = await _context.PayPayrollDetails
                .AnyAsync(x => x.EmployeePayrollSetupId == id && !x.IsDeleted);
            // Usage is checked by setup id, not by employee. A setup that no payroll detail points
            // to can be deleted even if the employee appears in other runs.
            if (referenced)
            {
                return Fail("Cannot delete: this setup has been used in payroll runs.");
            }

            entity.IsDeleted = true;
            entity.DeletedOn = DateTime.Now;
            entity.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync();
            return Ok(null, "Payroll setup deleted.");
        }

        /// <summary>
        /// Ok carries the saved id when there is one. Fail leaves Id at its default.
        /// </summary>
        private static PaySaveResultDto Ok(long? id, string msg) => new PaySaveResultDto { Success = true, Message = msg, Id = id };
        private static PaySaveResultDto Fail(string msg) => new PaySaveResultDto { Success = false, Message = msg };
    }
}
