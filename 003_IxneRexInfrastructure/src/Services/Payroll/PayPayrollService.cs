/*
 * Handles a branch's monthly payroll runs through EF Core. It offers paged search and count, reads
 * of a single run and its per-employee detail rows, and a lifecycle of Draft, then Calculated,
 * then Finalized, then Posted, plus soft delete. CreatePayrollAsync builds a draft from the
 * employee payroll setups active during the month, copying their fixed and percentage lines.
 * CalculateAsync then recomputes loss of pay, totals, overtime and net pay for each detail using
 * the branch config, and rolls the sums onto the header. Each step loads the run scoped by branch
 * and non-deleted, checks the status it requires, and ends with one SaveChangesAsync.
 */
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Entities.Payroll;
using IxneRex.Core.Enums.Payroll;
using IxneRex.Core.Interfaces.Payroll;
using IxneRex.Data.Context;

namespace IxneRex.Infrastructure.Services.Payroll;

/// <summary>
/// Holds no state besides the injected context. Every public method takes a branchId and filters by
/// it, so a run from another branch behaves as if it were missing.
/// </summary>
public class PayPayrollService : IPayPayrollService
{
    /// <summary>
    /// Shared by all methods. Write methods rely on its change tracking: entities loaded without
    /// AsNoTracking are modified in place and saved together.
    /// </summary>
    private readonly ErpDbContext _context;

    public PayPayrollService(ErpDbContext context)
    {
        _context = context;
    }

    #region Read

    /// <summary>
    /// pageNo is 1-based: page 1 skips nothing, and page 3 with a pageSize of 20 skips 40 rows.
    /// Soft-deleted runs are excluded, and the newest year and month come first.
    /// </summary>
    public async Task<List<PayPayrollDto>> SearchAsync(long branchId, string? search, int pageNo, int pageSize)
    {
        var query = _context.PayPayrolls.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        // A null or whitespace-only search is ignored. Otherwise the trimmed text must appear
        // somewhere in RefNo, so "0005" matches "PAY-202405-0005".
        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.RefNo.Contains(s));
        }

        return await query
            .OrderByDescending(x => x.PayrollYear)
            .ThenByDescending(x => x.PayrollMonth)
            .Skip((pageNo - 1) * pageSize)
            .Take(pageSize)
            .Select(x => new PayPayrollDto
            {
                Id = x.PayPayrollId,
                RefNo = x.RefNo,
                PayrollMonth = x.PayrollMonth,
                PayrollYear = x.PayrollYear,
                Status = x.Status,
                TotalEmployees = x.TotalEmployees,
                TotalGrossEarnings = x.TotalGrossEarnings,
                TotalDeductions = x.TotalDeductions,
                TotalNetPay = x.TotalNetPay,
                CalculatedOn = x.CalculatedOn,
                FinalizedOn = x.FinalizedOn,
                PostedOn = x.PostedOn,
                Remarks = x.Remarks
            })
            .ToListAsync();
    }

    /// <summary>
    /// Applies the same filter as SearchAsync, so the total it returns matches the pages
    /// SearchAsync returns. The two filters must be changed together.
    /// </summary>
    public async Task<int> CountAsync(long branchId, string? search)
    {
        var query = _context.PayPayrolls.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);

        if (!string.IsNullOrWhiteSpace(search))
        {
            var s = search.Trim();
            query = query.Where(x => x.RefNo.Contains(s));
        }

        return await query.CountAsync();
    }

    /// <summary>
    /// Returns null when the id does not exist, belongs to another branch, or is soft-deleted. It
    /// maps the same fields as SearchAsync's projection.
    /// </summary>
    public async Task<PayPayrollDto?> GetAsync(long id, long branchId)
    {
        var x = await _context.PayPayrolls.AsNoTracking()
            .FirstOrDefaultAsync(x => x.PayPayrollId == id && x.BranchId == branchId && !x.IsDeleted);
        if (x is null) return null;

        return new PayPayrollDto
        {
            Id = x.PayPayrollId,
            RefNo = x.RefNo,
            PayrollMonth = x.PayrollMonth,
            PayrollYear = x.PayrollYear,
            Status = x.Status,
            TotalEmployees = x.TotalEmployees,
            TotalGrossEarnings = x.TotalGrossEarnings,
            TotalDeductions = x.TotalDeductions,
            TotalNetPay = x.TotalNetPay,
            CalculatedOn = x.CalculatedOn,
            FinalizedOn = x.FinalizedOn,
            PostedOn = x.PostedOn,
            Remarks = x.Remarks
        };
    }

    /// <summary>
    /// Detail rows carry no branch filter of their own here, so the subquery on PayPayrolls
    /// confines them to runs of the given branch. A wrong branch gives an empty list, not null.
    /// </summary>
    public async Task<List<PayPayrollDetailDto>> GetDetailsAsync(long payrollId, long branchId)
    {
        // The names of employee, department, designation and component are read through
        // navigations inside the projection. Each is null-checked, so a missing employee yields
        // null names, and the empty-string sort key puts such rows first.
        return await _context.PayPayrollDetails
            .AsNoTracking()
            .Where(x => x.PayPayrollId == payrollId && !x.IsDeleted)
            .Where(x => _context.PayPayrolls.Any(p => p.PayPayrollId == x.PayPayrollId && p.BranchId == branchId))
            .Include(x => x.Employee).ThenInclude(e => e != null ? e.Department : null)
            .Include(x => x.Employee).ThenInclude(e => e != null ? e.Designation : null)
            .Include(x => x.Earnings).ThenInclude(e => e.SalaryComponent)
            .Include(x => x.Deductions).ThenInclude(d => d.SalaryComponent)
            .OrderBy(x => x.Employee != null ? x.Employee.FullName : "")
            .Select(x => new PayPayrollDetailDto
            {
                Id = x.PayPayrollDetailId,
                EmployeeId = x.EmployeeId,
                EmployeeCode = x.Employee != null ? x.Employee.EmployeeCode : null,
                EmployeeName = x.Employee != null ? x.Employee.FullName : null,
                DepartmentName = x.Employee != null && x.Employee.Department != null ? x.Employee.Department.DepartmentName : null,
                DesignationName = x.Employee != null && x.Employee.Designation != null ? x.Employee.Designation.DesignationName : null,
                TotalDays = x.TotalDays,
                PresentDays = x.PresentDays,
                PaidLeaveDays = x.PaidLeaveDays,
                UnpaidLeaveDays = x.UnpaidLeaveDays,
                HolidayDays = x.HolidayDays,
                WeeklyOffDays = x.WeeklyOffDays,
                OvertimeHours = x.OvertimeHours,
                LossOfPayDays = x.LossOfPayDays,
                PayableDays = x.PayableDays,
                GrossEarnings = x.GrossEarnings,
                TotalEarnings = x.TotalEarnings,
                TotalOvertime = x.TotalOvertime,
                TotalDeductions = x.TotalDeductions,
                TotalStatutoryDeductions = x.TotalStatutoryDeductions,
                TotalEmployerContributions = x.TotalEmployerContributions,
                NetPay = x.NetPay,
                Remarks = x.Remarks,
                Earnings = x.Earnings.Select(e => new PayPayrollDetailEarningDto
                {
                    Id = e.PayPayrollDetailEarningId,
                    SalaryComponentId = e.SalaryComponentId,
                    ComponentName = e.SalaryComponent != null ? e.SalaryComponent.ComponentName : null,
                    Amount = e.Amount,
                    CalculationNote = e.CalculationNote
                }).ToList(),
                Deductions = x.Deductions.Select(d => new PayPayrollDetailDeductionDto
                {
                    Id = d.PayPayrollDetailDeductionId,
                    SalaryComponentId = d.SalaryComponentId,
                    ComponentName = d.SalaryComponent != null ? d.SalaryComponent.ComponentName : null,
                    Amount = d.Amount,
                    StatutoryType = d.StatutoryType,
                    IsEmployerContribution = d.IsEmployerContribution,
                    CalculationNote = d.CalculationNote
                }).ToList()
            })
            .ToListAsync();
    }

    #endregion

    #region Create Payroll

    /// <summary>
    /// Fails without writing anything if a non-deleted run already exists for the same branch,
    /// month and year. A month outside 1–12 makes the DateTime constructor below throw.
    /// </summary>
    public async Task<PaySaveResultDto> CreatePayrollAsync(long branchId, int month, int year, string user)
    {
        // Check if payroll already exists for this month
        if (await _context.PayPayrolls.AnyAsync(x => x.BranchId == branchId && x.PayrollMonth == month && x.PayrollYear == year && !x.IsDeleted))
            return Fail($"Payroll for {month}/{year} already exists.");

        // Get the active setups in force during the month, of employees in payroll runs
        var monthStart = new DateTime(year, month, 1);
        // monthEnd is exclusive. For March 2024 the window is 1 Mar to 1 Apr, so a setup effective
        // from 15 Mar with no end date counts. One that ended on 28 Feb does not, while one ending
        // exactly on 1 Mar still does.
        var monthEnd = monthStart.AddMonths(1);
        // Setups must be Active, not deleted, and belong to an employee flagged IsPayrollActive.
        // Details are loaded here because the loop below chooses between setup lines and
        // salary-structure lines based on them.
        var activeSetups = await _context.PayEmployeePayrollSetups.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.PayrollStatus == PayEmployeePayrollStatus.Active && !x.IsDeleted)
            .Where(x => x.Employee.IsPayrollActive && x.EffectiveFrom < monthEnd && (x.EffectiveTo == null || x.EffectiveTo >= monthStart))
            .Include(x => x.Employee)
            .Include(x => x.Details)
            .ToListAsync();

        // With no qualifying setups, no header is created and the month stays free for a later
        // attempt.
        if (activeSetups.Count == 0)
            return Fail("No active employee payroll setups found.");

        // Generate RefNo
        var refNo = $"PAY-{year}{month:D2}-{(await _context.PayPayrolls.CountAsync(x => x.BranchId == branchId && !x.IsDeleted) + 1):D4}";

        // The RefNo built above is PAY-yyyyMM-nnnn, where nnnn is one more than the branch's
        // non-deleted runs. For example, 7 existing runs and May 2024 give PAY-202405-0008.
        // TotalEmployees is the setup count, and the money totals are left for CalculateAsync to
        // fill.
        var payroll = new PayPayroll
        {
            BranchId = branchId,
            RefNo = refNo,
            PayrollMonth = month,
            PayrollYear = year,
            Status = PayPayrollStatus.Draft,
            TotalEmployees = activeSetups.Count,
            UserCreated = user
        };
        // Details and their lines are attached through payroll.Details rather than added to the
        // context one by one, so the single SaveChangesAsync at the end inserts the whole graph at
        // once.
        _context.PayPayrolls.Add(payroll);

        foreach (var setup in activeSetups)
        {
            // Every calendar day starts as present and payable. February 2024 gives 29 for all
            // three fields, and the other attendance fields keep their defaults.
            var detail = new PayPayrollDetail
            {
                EmployeeId = setup.EmployeeId,
                EmployeePayrollSetupId = setup.PayEmployeePayrollSetupId,
                TotalDays = DateTime.DaysInMonth(year, month),
                PresentDays = DateTime.DaysInMonth(year, month),
                PayableDays = DateTime.DaysInMonth(year, month),
                UserCreated = user
            };
            payroll.Details.Add(detail);

            // Add earnings/deductions from setup details
            if (setup.Details.Count > 0)
            {
                // A setup's own lines take precedence; the salary structure is used only when the
                // setup has none. Formula lines are dropped in both branches.
                foreach (var comp in setup.Details)
                {
                    // Fixed and percentage components are copied into the draft. Formula lines
                    // produce no earning or deduction line.
                    if (comp.CalculationType is PayComponentCalculationType.Fixed or PayComponentCalculationType.Percentage)
                    {
                        // Runs one query per qualifying line. If the component is not found, the
                        // line is skipped without any error.
                        var salaryComponent = await _context.PaySalaryComponents.AsNoTracking()
                            .FirstOrDefaultAsync(c => c.PaySalaryComponentId == comp.SalaryComponentId);

                        if (salaryComponent != null)
                        {
                            // Here comp.Value is either the fixed amount or the percent. For
                            // example, 40 percent of a PercentageOf of 25000 is 10000, capped to
                            // 8000 if the component's MaxValue is 8000.
                            var amount = LineAmount(comp.CalculationType, comp.Value, comp.PercentageOf, salaryComponent);
                            // Any component type other than Earning becomes a deduction line.
                            // Lines created here are never marked as employer contributions.
                            if (salaryComponent.ComponentType == PayComponentType.Earning)
                            {
                                detail.Earnings.Add(new PayPayrollDetailEarning
                                {
                                    SalaryComponentId = comp.SalaryComponentId,
                                    Amount = amount,
                                    UserCreated = user
                                });
                            }
                            else
                            {
                                detail.Deductions.Add(new PayPayrollDetailDeduction
                                {
                                    SalaryComponentId = comp.SalaryComponentId,
                                    Amount = amount,
                                    StatutoryType = salaryComponent.StatutoryType,
                                    IsEmployerContribution = false,
                                    UserCreated = user
                                });
                            }
                        }
                    }
                }
            }
            else if (setup.SalaryStructureId.HasValue)
            {
                // Fall back to salary structure component-wise values
                var structureDetails = await _context.PaySalaryStructureDetails.AsNoTracking()
                    .Where(x => x.PaySalaryStructureId == setup.SalaryStructureId.Value)
                    .Include(x => x.SalaryComponent)
                    .ToListAsync();

                // Structure lines carry the component's default value, which serves as the amount
                // for Fixed lines and as the percent for Percentage lines.
                foreach (var sd in structureDetails)
                {
                    // A structure line whose component did not load is skipped, because LineAmount
                    // and the earning or deduction choice both need it.
                    if (sd.SalaryComponent is null) continue;

                    // Fixed and percentage lines are copied (the percent is DefaultValue); Formula
                    // lines are not.
                    if (sd.CalculationType is PayComponentCalculationType.Fixed or PayComponentCalculationType.Percentage)
                    {
                        var amount = LineAmount(sd.CalculationType, sd.DefaultValue, sd.PercentageOf, sd.SalaryComponent);
                        if (sd.SalaryComponent.ComponentType == PayComponentType.Earning)
                        {
                            detail.Earnings.Add(new PayPayrollDetailEarning
                            {
                                SalaryComponentId = sd.SalaryComponentId,
                                Amount = amount,
                                UserCreated = user
                            });
                        }
                        else
                        {
                            detail.Deductions.Add(new PayPayrollDetailDeduction
                            {
                                SalaryComponentId = sd.SalaryComponentId,
                                Amount = amount,
                                StatutoryType = sd.SalaryComponent.StatutoryType,
                                IsEmployerContribution = false,
                                UserCreated = user
                            });
                        }
                    }
                }
            }
        }

        // Inserts the header, details, earnings and deductions in one save. PayPayrollId is
        // generated by this call, which is why the id is read only afterwards.
        await _context.SaveChangesAsync();
        return Ok(payroll.PayPayrollId, "Payroll created successfully.");
    }

    #endregion

    #region Calculate

    /// <summary>
    /// Only a Draft run can be calculated, and success moves it to Calculated, so a run is
    /// calculated once. Without a branch config, no loss of pay is computed, overtime is zero, and
    /// net pay is not rounded.
    /// </summary>
    public async Task<PaySaveResultDto> CalculateAsync(long payrollId, long branchId, string user)
    {
        var payroll = await _context.PayPayrolls.FirstOrDefaultAsync(x => x.PayPayrollId == payrollId && x.BranchId == branchId && !x.IsDeleted);
        if (payroll is null) return Fail("Payroll not found.");

        if (payroll.Status != PayPayrollStatus.Draft)
            return Fail("Only draft payrolls can be calculated.");

        // Reads the first config row found for the branch. It is not tracked because it is only
        // read.
        var config = await _context.PayPayrollConfigs.AsNoTracking()
            .FirstOrDefaultAsync(x => x.BranchId == branchId);

        // Loaded with tracking so the field assignments in the loop are saved. SalaryComponent is
        // included because the net-pay step reads AffectsNetPay on every line.
        var details = await _context.PayPayrollDetails
            .Include(x => x.Earnings).ThenInclude(e => e.SalaryComponent)
            .Include(x => x.Deductions).ThenInclude(e => e.SalaryComponent)
            .Where(x => x.PayPayrollId == payrollId && !x.IsDeleted)
            .ToListAsync();

        decimal totalGross = 0, totalDeductions = 0, totalNet = 0;

        foreach (var d in details)
        {
            // Loss of Pay
            if (config is not null && config.CalculateLossOfPay)
            {
                // Example: 26 working days, 20 present, 2 paid leave, 1 holiday and 0 weekly off
                // give 3 loss-of-pay days and 23 payable. If the days add up to more than working
                // days, loss of pay is 0 and payable equals working days. Earning amounts are not
                // scaled by these days here.
                int workingDays = config.WorkingDaysPerMonth;
                d.LossOfPayDays = Math.Max(0, workingDays - d.PresentDays - d.PaidLeaveDays - d.HolidayDays - d.WeeklyOffDays);
                d.PayableDays = workingDays - d.LossOfPayDays;
            }

            // Totals
            d.TotalEarnings = d.Earnings.Sum(e => e.Amount);
            // GrossEarnings is reassigned a few lines below, so this test uses the earnings just
            // computed above rather than the stored gross. Overtime is hours times
            // the multiplier only. For example, 4 hours at a multiplier of 1.5 gives 6, with no
            // hourly rate applied.
            d.TotalOvertime = d.OvertimeHours * (d.TotalEarnings > 0 && config != null ? config.OvertimeRateMultiplier : 0);
            // The lambda parameter shadows the loop's d. Employer contributions are kept out of
            // the employee's deductions and totalled separately. Statutory deductions are the
            // subset whose StatutoryType is not None.
            d.TotalDeductions = d.Deductions.Where(d => !d.IsEmployerContribution).Sum(d => d.Amount);
            d.TotalStatutoryDeductions = d.Deductions.Where(d => d.StatutoryType != PayStatutoryType.None && !d.IsEmployerContribution).Sum(d => d.Amount);
            d.TotalEmployerContributions = d.Deductions.Where(d => d.IsEmployerContribution).Sum(d => d.Amount);

            // GrossEarnings is replaced on every calculation, so it is always TotalEarnings plus
            // TotalOvertime from the same pass.
            d.GrossEarnings = d.TotalEarnings + d.TotalOvertime;
            // Lines whose component does not affect net pay stay in the totals above but not in net pay.
            d.NetPay = d.GrossEarnings - d.TotalDeductions
                - d.Earnings.Where(e => !e.SalaryComponent.AffectsNetPay).Sum(e => e.Amount)
                + d.Deductions.Where(x => !x.IsEmployerContribution && !x.SalaryComponent.AffectsNetPay).Sum(x => x.Amount);

            // Rounding
            MidpointRounding? rounding = config?.RoundingType switch
            {
                PayRoundingType.Nearest => MidpointRounding.AwayFromZero,
                PayRoundingType.Up => MidpointRounding.ToPositiveInfinity,
                PayRoundingType.Down => MidpointRounding.ToNegativeInfinity,
                _ => null
            };
            // Only NetPay is rounded; gross and deductions keep full precision. With 2 digits,
            // Nearest turns 1234.565 into 1234.57. With 0 digits, Down turns 1234.9 into 1234 and
            // Up turns 1234.1 into 1235. Any other RoundingType leaves the value unrounded.
            if (rounding is not null)
                d.NetPay = Math.Round(d.NetPay, config!.RoundingDigits, rounding.Value);

            // The header totals add up the rounded net pay of each detail. Employer contributions
            // are left out of the header totals.
            totalGross += d.GrossEarnings;
            totalDeductions += d.TotalDeductions;
            totalNet += d.NetPay;
        }

        // These header changes and every modified detail row are written in the one save below.
        // CalculatedOn uses the server's local time.
        payroll.Status = PayPayrollStatus.Calculated;
        payroll.TotalGrossEarnings = totalGross;
        payroll.TotalDeductions = totalDeductions;
        payroll.TotalNetPay = totalNet;
        payroll.CalculatedOn = DateTime.Now;
        payroll.CalculatedBy = user;
        payroll.UserModified = user;

        await _context.SaveChangesAsync();
        return Ok(payrollId, "Payroll calculated successfully.");
    }

    #endregion

    #region Finalize / Post

    /// <summary>
    /// Finalizing requires a Calculated run. It changes only status and audit fields; the amounts
    /// stay as CalculateAsync left them.
    /// </summary>
    public async Task<PaySaveResultDto> FinalizeAsync(long payrollId, long branchId, string user)
    {
        var payroll = await _context.PayPayrolls.FirstOrDefaultAsync(x => x.PayPayrollId == payrollId && x.BranchId == branchId && !x.IsDeleted);
        if (payroll is null) return Fail("Payroll not found.");

        if (payroll.Status != PayPayrollStatus.Calculated)
            return Fail("Only calculated payrolls can be finalized.");

        payroll.Status = PayPayrollStatus.Finalized;
        payroll.FinalizedOn = DateTime.Now;
        payroll.FinalizedBy = user;
        payroll.UserModified = user;

        await _context.SaveChangesAsync();
        return Ok(payrollId, "Payroll finalized.");
    }

    /// <summary>
    /// Posting requires a Finalized run. After this step DeleteAsync refuses the run, and no method
    /// here moves it to any other status.
    /// </summary>
    public async Task<PaySaveResultDto> PostAsync(long payrollId, long branchId, string user)
    {
        var payroll = await _context.PayPayrolls.FirstOrDefaultAsync(x => x.PayPayrollId == payrollId && x.BranchId == branchId && !x.IsDeleted);
        if (payroll is null) return Fail("Payroll not found.");

        if (payroll.Status != PayPayrollStatus.Finalized)
            return Fail("Only finalized payrolls can be posted.");

        payroll.Status = PayPayrollStatus.Posted;
        payroll.PostedOn = DateTime.Now;
        payroll.PostedBy = user;
        payroll.UserModified = user;

        await _context.SaveChangesAsync();
        return Ok(payrollId, "Payroll posted.");
    }

    #endregion

    /// <summary>
    /// Details are included so they can be flagged in the same save as the header. A run that is
    /// missing, in another branch, or already deleted fails.
    /// </summary>
    public async Task<PaySaveResultDto> DeleteAsync(long id, long branchId)
    {
        var entity = await _context.PayPayrolls.Include(x => x.Details).FirstOrDefaultAsync(x => x.PayPayrollId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Payroll not found.");

        // Runs can be soft-deleted at any status except Posted. The header and its detail rows
        // are flagged together.
        if (entity.Status == PayPayrollStatus.Posted)
            return Fail("Posted payrolls cannot be deleted.");

        // The deletion is recorded under the fixed name "SYSTEM", since this method receives no
        // user.
        entity.IsDeleted = true;
        entity.DeletedOn = DateTime.Now;
        entity.DeletedBy = "SYSTEM";
        // Each detail row gets exactly the header's timestamp and deleter, so header and details
        // stay consistent. The search and detail queries then exclude all of them.
        foreach (var detail in entity.Details)
            (detail.IsDeleted, detail.DeletedOn, detail.DeletedBy) = (true, entity.DeletedOn, entity.DeletedBy);
        await _context.SaveChangesAsync();
        // No id is returned, because the run no longer appears in any query here.
        return Ok(null, "Payroll deleted.");
    }

    /// <summary>
    /// A Fixed line's amount is its value; a Percentage line's is value percent of percentageOf,
    /// rounded to 2 places and capped at the component's MaxValue when that is above 0.
    /// </summary>
    private static decimal LineAmount(PayComponentCalculationType type, decimal value, decimal percentageOf, PaySalaryComponent component)
        => type == PayComponentCalculationType.Fixed ? value
            : Math.Min(Math.Round(value * percentageOf / 100, 2), component.MaxValue > 0 ? component.MaxValue : decimal.MaxValue);

    /// <summary>
    /// Ok carries the affected run's id, or null after a delete. Fail leaves Id unset, and callers
    /// should check Success before reading it.
    /// </summary>
    private static PaySaveResultDto Ok(long? id, string msg) => new() { Success = true, Message = msg, Id = id };
    private static PaySaveResultDto Fail(string msg) => new() { Success = false, Message = msg };
}
