/*
 * Lists, looks up, creates, updates and soft-deletes HR employees, always scoped to a single
 * branch through the ErpDbContext. Reads go through BaseQuery, which keeps only the branch's
 * non-deleted rows, loads them untracked along with department and designation, and Map turns each
 * into a DTO. SearchAsync and CountAsync apply the same text filter, so a page and its total
 * describe the same set. SaveAsync and DeleteAsync load tracked entities, reject conflicting cases
 * with a message, and commit with a single SaveChangesAsync.
 */
using IxneRex.Core.DTOs.HR;
using IxneRex.Core.Entities.HR;
using IxneRex.Core.Entities.Payroll;
using IxneRex.Core.Interfaces.HR;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.HR
{
    public class HrEmployeeService : IHrEmployeeService
    {
        private readonly ErpDbContext _context;
        public HrEmployeeService(ErpDbContext context) { _context = context; }

        /// <summary>
        /// pageNo counts from 1, so pageNo 3 with pageSize 20 skips 40 rows and takes the next 20.
        /// Rows come newest id first.
        /// </summary>
        public async Task<List<HrEmployeeDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
        {
            var q = BaseQuery(branchId);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                // The trimmed text is matched as a substring of the code, the full name or the
                // mobile number. The null check keeps employees with no mobile number from being
                // evaluated against it.
                q = q.Where(x => x.EmployeeCode.Contains(s) || x.FullName.Contains(s) || (x.MobileNo != null && x.MobileNo.Contains(s)));
            }
            return await q.OrderByDescending(x => x.HrEmployeeId).Skip((pageNo - 1) * pageSize).Take(pageSize).Select(x => Map(x)).ToListAsync();
        }

        public async Task<int> CountAsync(long branchId, string? search)
        {
            var q = BaseQuery(branchId);
            if (!string.IsNullOrWhiteSpace(search))
            {
                var s = search.Trim();
                // This filter must stay identical to the one in SearchAsync, or the count will not
                // match the pages it is meant to describe.
                q = q.Where(x => x.EmployeeCode.Contains(s) || x.FullName.Contains(s) || (x.MobileNo != null && x.MobileNo.Contains(s)));
            }
            return await q.CountAsync();
        }

        public async Task<HrEmployeeDto?> GetAsync(long id, long branchId)
        {
            var e = await BaseQuery(branchId).FirstOrDefaultAsync(x => x.HrEmployeeId == id);
            return e == null ? null : Map(e);
        }

        public async Task<(bool Success, string Message, long? Id)> SaveAsync(HrEmployeeDto dto, long branchId, string? user)
        {
            if (string.IsNullOrWhiteSpace(dto.FullName)) return (false, "Employee name is required.", null);
            // An Id of 0 marks a new employee. Any other value is treated as an update.
            bool isNew = dto.Id == 0;
            // A new entity is stamped with the branch and creator. An existing one is fetched
            // tracked, and only if it belongs to this branch and is not deleted, so an id from
            // another branch or a deleted row yields "Employee not found."
            var entity = isNew ? new HrEmployee { BranchId = branchId, UserCreated = user } :
                await _context.HrEmployees.FirstOrDefaultAsync(x => x.HrEmployeeId == dto.Id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return (false, "Employee not found.", null);

            // Full names must be unique among a branch's non-deleted employees, compared after
            // trimming. Excluding dto.Id lets an update keep its own name.
            if (await _context.HrEmployees.AnyAsync(x => x.BranchId == branchId && x.FullName == dto.FullName.Trim() && x.HrEmployeeId != dto.Id && !x.IsDeleted))
                return (false, "An employee with this name already exists.", null);

            // A missing code is stored as an empty string, while the other optional text fields
            // stay null.
            entity.EmployeeCode = dto.Code?.Trim() ?? "";
            entity.FullName = dto.FullName.Trim();
            entity.FirstName = dto.FirstName?.Trim();
            entity.LastName = dto.LastName?.Trim();
            entity.Gender = dto.Gender;
            entity.DateOfBirth = dto.DateOfBirth;
            entity.DateOfJoining = dto.DateOfJoining;
            entity.FatherName = dto.FatherName?.Trim();
            entity.MobileNo = dto.MobileNo?.Trim();
            entity.Email = dto.Email?.Trim();
            entity.Address = dto.Address?.Trim();
            entity.City = dto.City?.Trim();
            entity.State = dto.State?.Trim();
            entity.PanNo = dto.PanNo?.Trim();
            entity.AadharNo = dto.AadharNo?.Trim();
            entity.BloodGroup = dto.BloodGroup?.Trim();
            entity.BankAccountNo = dto.BankAccountNo?.Trim();
            entity.BankName = dto.BankName?.Trim();
            entity.IfscCode = dto.IfscCode?.Trim();
            entity.DepartmentId = dto.DepartmentId;
            entity.DesignationId = dto.DesignationId;
            entity.IsPayrollActive = dto.IsPayrollActive;
            entity.IsActive = dto.IsActive;
            entity.Remarks = dto.Remarks?.Trim();
            entity.UserModified = user;

            // Only new entities need Add, because an existing one is already tracked. HrEmployeeId
            // for a new row is available after SaveChangesAsync.
            if (isNew) _context.HrEmployees.Add(entity);
            await _context.SaveChangesAsync();
            return (true, isNew ? "Employee created." : "Employee updated.", entity.HrEmployeeId);
        }

        public async Task<(bool Success, string Message)> DeleteAsync(long id, long branchId)
        {
            var entity = await _context.HrEmployees.FirstOrDefaultAsync(x => x.HrEmployeeId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity == null) return (false, "Employee not found.");

            // These payroll references are checked by employee id alone. Any non-deleted setup or
            // payroll detail blocks the delete.
            if (await _context.PayEmployeePayrollSetups.AnyAsync(x => x.EmployeeId == id && !x.IsDeleted))
                return (false, "Cannot delete: employee has payroll setup records.");
            if (await _context.PayPayrollDetails.AnyAsync(x => x.EmployeeId == id && !x.IsDeleted))
                return (false, "Cannot delete: employee has payroll history.");

            // The delete is soft: the row stays, and the flag hides it from BaseQuery and every
            // lookup here. DeletedBy is always "SYSTEM".
            entity.IsDeleted = true; entity.DeletedOn = DateTime.Now; entity.DeletedBy = "SYSTEM";
            await _context.SaveChangesAsync();
            return (true, "Employee deleted.");
        }

        /// <summary>
        /// AsNoTracking makes these results read-only. The Includes load the department and
        /// designation names that Map reads.
        /// </summary>
        private IQueryable<HrEmployee> BaseQuery(long branchId) =>
            _context.HrEmployees.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted)
                .Include(x => x.Department).Include(x => x.Designation);

        /// <summary>
        /// Department and Designation may be null, and in that case the name fields are left null.
        /// </summary>
        private static HrEmployeeDto Map(HrEmployee x) => new()
        {
            Id = x.HrEmployeeId, Code = x.EmployeeCode, FullName = x.FullName,
            FirstName = x.FirstName, LastName = x.LastName, Gender = x.Gender,
            DateOfBirth = x.DateOfBirth, DateOfJoining = x.DateOfJoining, FatherName = x.FatherName,
            MobileNo = x.MobileNo, Email = x.Email, Address = x.Address, City = x.City, State = x.State,
            PanNo = x.PanNo, AadharNo = x.AadharNo, BloodGroup = x.BloodGroup,
            BankAccountNo = x.BankAccountNo, BankName = x.BankName, IfscCode = x.IfscCode,
            DepartmentId = x.DepartmentId, DepartmentName = x.Department?.DepartmentName,
            DesignationId = x.DesignationId, DesignationName = x.Designation?.DesignationName,
            IsPayrollActive = x.IsPayrollActive, IsActive = x.IsActive, Remarks = x.Remarks
        };
    }
}
