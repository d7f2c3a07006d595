/*
 * Reads and saves the payroll configuration of a branch, kept as one row per branch. GetAsync maps
 * only an active row to the DTO and otherwise returns null. SaveAsync finds the branch's row
 * whatever its active flag, creates it if it is missing, overwrites every setting from the DTO and
 * marks it active, so after a save GetAsync can see the row.
 */
using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Entities.Payroll;
using IxneRex.Core.Interfaces.Payroll;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Payroll
{
    public class PayPayrollConfigService : IPayPayrollConfigService
    {
        private readonly ErpDbContext _context;

        public PayPayrollConfigService(ErpDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Null means the branch has no active configuration, and no default values are filled in
        /// here.
        /// </summary>
        public async Task<PayPayrollConfigDto?> GetAsync(long branchId)
        {
            var x = await _context.PayPayrollConfigs.AsNoTracking()
                .FirstOrDefaultAsync(p => p.BranchId == branchId && p.IsActive);
            if (x == null)
            {
                return null;
            }

            return new PayPayrollConfigDto
            {
                Id = x.PayPayrollConfigId,
                PayFrequency = x.PayFrequency,
                WorkingDaysPerMonth = x.WorkingDaysPerMonth,
                WorkingDaysPerWeek = x.WorkingDaysPerWeek,
                OvertimeRateMultiplier = x.OvertimeRateMultiplier,
                ConsiderWeeklyOffAsPaid = x.ConsiderWeeklyOffAsPaid,
                ConsiderHolidayAsPaid = x.ConsiderHolidayAsPaid,
                CalculateLossOfPay = x.CalculateLossOfPay,
                RoundingType = x.RoundingType,
                RoundingDigits = x.RoundingDigits,
                AutoCalculateStatutory = x.AutoCalculateStatutory,
                Remarks = x.Remarks
            };
        }

        public async Task<(bool Success, string Message)> SaveAsync(PayPayrollConfigDto dto, long branchId, string user)
        {
            // Acts as an upsert: an existing row is updated in place, otherwise a new row is
            // added, with BranchId and UserCreated set only at creation.
            var entity = await _context.PayPayrollConfigs.FirstOrDefaultAsync(x => x.BranchId == branchId);
            if (entity == null)
            {
                entity = new PayPayrollConfig { BranchId = branchId, UserCreated = user };
                _context.PayPayrollConfigs.Add(entity);
            }

            entity.PayFrequency = dto.PayFrequency;
            entity.WorkingDaysPerMonth = dto.WorkingDaysPerMonth;
            entity.WorkingDaysPerWeek = dto.WorkingDaysPerWeek;
            entity.OvertimeRateMultiplier = dto.OvertimeRateMultiplier;
            entity.ConsiderWeeklyOffAsPaid = dto.ConsiderWeeklyOffAsPaid;
            entity.ConsiderHolidayAsPaid = dto.ConsiderHolidayAsPaid;
            entity.CalculateLossOfPay = dto.CalculateLossOfPay;
            entity.RoundingType = dto.RoundingType;
            entity.RoundingDigits = dto.RoundingDigits;
            entity.AutoCalculateStatutory = dto.AutoCalculateStatutory;
            entity.Remarks = dto.Remarks?.Trim();
            // Setting IsActive to true on every save is what lets GetAsync, which filters on it,
            // return the row afterwards.
            entity.IsActive = true;
            entity.UserModified = user;

            // Success is returned whenever SaveChangesAsync completes. A database failure surfaces
            // as an exception, not as a false result.
            await _context.SaveChangesAsync();
            return (true, "Payroll configuration saved.");
        }
    }
}
