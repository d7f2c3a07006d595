/*
 * Tests HR masters (departments, designations, employees) and payroll (components, structures,
 * employee setups, settings and monthly runs) only through service interfaces. Each call runs in a
 * fresh scope through ErpFactory.RunAsync, and the tests assert the tuples or result DTOs the
 * calls return. StaffAsync builds a shared baseline the first time any test calls it, and later
 * calls only look the ids up, so every test sees the same two baseline employees, E001 and E002. A
 * run moves from Draft through Calculated and Finalized to Posted, with one service call per step.
 * All tests of the class share one database, so anything a test adds that would fall into another
 * test's payroll month is deleted again.
 */
using IxneRex.Core.DTOs.HR;
using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Enums.Payroll;
using IxneRex.Core.Interfaces.HR;
using IxneRex.Core.Interfaces.Payroll;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

public class HrPayrollTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _factory;

    public HrPayrollTests(ErpFactory factory) => _factory = factory;

    /// <summary>
    /// Id of the seeded HO branch, to which every service call below is scoped.
    /// </summary>
    private Task<long> BranchAsync() => _factory.DbAsync(db => db.AdmBranches.Where(x => x.BranchCode == "HO").Select(x => x.BranchId).SingleAsync());

    [Fact]
    public async Task Departments_and_designations_are_saved_listed_and_deleted()
    {
        var branchId = await BranchAsync();

        // C# ignores tuple element names for type identity, so the unnamed (bool, string, long?)
        // used in other calls is the same type as this named one.
        var dept = await _factory.RunAsync<IHrDepartmentService, (bool Success, string Message, long? Id)>(s => s.SaveAsync(new HrDepartmentDto { Code = "ACC", Name = "Accounts" }, branchId, "admin"));
        var desig = await _factory.RunAsync<IHrDesignationService, (bool Success, string Message, long? Id)>(s => s.SaveAsync(new HrDesignationDto { Code = "CLK", Name = "Clerk" }, branchId, "admin"));

        Assert.Equal((true, "Department created."), (dept.Success, dept.Message));
        Assert.Equal((true, "Designation created."), (desig.Success, desig.Message));
        Assert.Contains(await _factory.RunAsync<IHrDepartmentService, List<HrDepartmentDto>>(s => s.GetAllAsync(branchId)), x => x.Id == dept.Id && x.Code == "ACC");
        Assert.Equal("Accounts", (await _factory.RunAsync<IHrDepartmentService, HrDepartmentDto?>(s => s.GetAsync(dept.Id!.Value, branchId)))!.Name);
        // Count and search both filter on the text Clerk, which matches the designation's name.
        Assert.Equal(1, await _factory.RunAsync<IHrDesignationService, int>(s => s.CountAsync(branchId, "Clerk")));
        Assert.Single(await _factory.RunAsync<IHrDesignationService, List<HrDesignationDto>>(s => s.SearchAsync(branchId, "Clerk", 1, 10)));

        Assert.True((await _factory.RunAsync<IHrDesignationService, (bool Success, string Message)>(s => s.DeleteAsync(desig.Id!.Value, branchId))).Success);
        // After the delete, the get returns null.
        Assert.Null(await _factory.RunAsync<IHrDesignationService, HrDesignationDto?>(s => s.GetAsync(desig.Id!.Value, branchId)));
    }

    [Fact]
    public async Task Department_with_a_name_already_used_is_refused()
    {
        var branchId = await BranchAsync();
        await _factory.RunAsync<IHrDepartmentService, (bool, string, long?)>(s => s.SaveAsync(new HrDepartmentDto { Code = "STR", Name = "Stores" }, branchId, "admin"));

        // A different code with the same name wrapped in spaces must still be refused, so names
        // are expected to be compared after trimming.
        var again = await _factory.RunAsync<IHrDepartmentService, (bool Success, string Message, long? Id)>(s => s.SaveAsync(new HrDepartmentDto { Code = "STR2", Name = " Stores " }, branchId, "admin"));

        Assert.Equal((false, "A department with this name already exists.", (long?)null), again);
    }

    [Fact]
    public async Task Employee_is_saved_with_department_and_designation_and_deleted()
    {
        var branchId = await BranchAsync();
        // StaffAsync makes sure the Operations department and the Operator designation exist. The
        // employee is linked to them by id, and the get is expected to return their names.
        var staff = await StaffAsync(branchId);

        var saved = await _factory.RunAsync<IHrEmployeeService, (bool Success, string Message, long? Id)>(s => s.SaveAsync(
            new HrEmployeeDto { Code = "E900", FullName = "Kiran Das", DepartmentId = staff.DepartmentId, DesignationId = staff.DesignationId, MobileNo = "9800000900" }, branchId, "admin"));

        Assert.Equal((true, "Employee created."), (saved.Success, saved.Message));
        var employee = await _factory.RunAsync<IHrEmployeeService, HrEmployeeDto?>(s => s.GetAsync(saved.Id!.Value, branchId));
        Assert.Equal(("Operations", "Operator"), (employee!.DepartmentName, employee.DesignationName));
        // A search on the mobile number must find this employee and no other.
        Assert.Equal(saved.Id, Assert.Single(await _factory.RunAsync<IHrEmployeeService, List<HrEmployeeDto>>(s => s.SearchAsync(branchId, "9800000900", 1, 10))).Id);
        Assert.Equal(1, await _factory.RunAsync<IHrEmployeeService, int>(s => s.CountAsync(branchId, "Kiran")));

        Assert.Equal((true, "Employee deleted."), await _factory.RunAsync<IHrEmployeeService, (bool, string)>(s => s.DeleteAsync(saved.Id!.Value, branchId)));
        Assert.Equal(0, await _factory.RunAsync<IHrEmployeeService, int>(s => s.CountAsync(branchId, "Kiran")));
    }

    [Fact]
    public async Task Department_with_employees_is_not_deleted()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);

        // The Operations department holds the two baseline employees that StaffAsync created, so
        // its delete must be refused.
        var result = await _factory.RunAsync<IHrDepartmentService, (bool Success, string Message)>(s => s.DeleteAsync(staff.DepartmentId, branchId));

        Assert.Equal((false, "Cannot delete: employees are assigned to this department."), result);
    }

    [Fact]
    public async Task Salary_components_and_structure_are_saved_and_looked_up()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);

        var earnings = await _factory.RunAsync<IPaySalaryComponentService, List<PayLookupDto>>(s => s.LookupAsync(branchId, PayComponentType.Earning));
        // Only earnings are returned. The expected order Basic, Food Coupon, HRA is alphabetical,
        // not the order in which the components were created.
        Assert.Equal(new[] { "Basic", "Food Coupon", "HRA" }, earnings.Select(x => x.Name));
        Assert.Equal(PayStatutoryType.PF, (await _factory.RunAsync<IPaySalaryComponentService, PaySalaryComponentDto?>(s => s.GetAsync(staff.PfId, branchId)))!.StatutoryType);
        Assert.Equal(1, await _factory.RunAsync<IPaySalaryComponentService, int>(s => s.CountAsync(branchId, "PF")));

        var structure = await _factory.RunAsync<IPaySalaryStructureService, PaySalaryStructureEntryDto?>(s => s.GetAsync(staff.StructureId, branchId));
        // Structure lines come back numbered 1 to 3 in the order StaffAsync sent them: Basic, HRA,
        // PF.
        Assert.Equal(new[] { (staff.BasicId, 1), (staff.HraId, 2), (staff.PfId, 3) }, structure!.Details.Select(x => (x.SalaryComponentId, x.LineNo)));
        Assert.Equal(3, Assert.Single(await _factory.RunAsync<IPaySalaryStructureService, List<PaySalaryStructureDto>>(s => s.SearchAsync(branchId, "Staff", 1, 10))).ComponentCount);
        Assert.Contains(await _factory.RunAsync<IPaySalaryStructureService, List<PayLookupDto>>(s => s.LookupAsync(branchId)), x => x.Id == staff.StructureId);

        // A component that no structure uses can be deleted, unlike Basic in the next test.
        var spare = await _factory.RunAsync<IPaySalaryComponentService, (bool Success, string Message, long? Id)>(s => s.SaveAsync(new PaySalaryComponentDto { Code = "BON", Name = "Bonus", ComponentType = PayComponentType.Earning }, branchId, "admin"));
        Assert.Equal((true, "Salary component deleted."), await _factory.RunAsync<IPaySalaryComponentService, (bool, string)>(s => s.DeleteAsync(spare.Id!.Value, branchId)));
    }

    [Fact]
    public async Task Structure_without_components_and_deleting_a_component_in_use_are_refused()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);

        // An entry with an empty Details list must fail. Basic, which the STD structure uses, must
        // not be deletable.
        var empty = await _factory.RunAsync<IPaySalaryStructureService, PaySaveResultDto>(s => s.SaveAsync(new PaySalaryStructureEntryDto { Code = "EMPTY", Name = "Empty" }, branchId, "admin"));
        var inUse = await _factory.RunAsync<IPaySalaryComponentService, (bool Success, string Message)>(s => s.DeleteAsync(staff.BasicId, branchId));

        Assert.Equal((false, "At least one salary component is required."), (empty.Success, empty.Message));
        Assert.Equal((false, "Cannot delete: component is used in salary structures."), inUse);
    }

    [Fact]
    public async Task Employee_payroll_setup_and_payroll_settings_are_saved()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);
        var employee = await _factory.RunAsync<IHrEmployeeService, (bool Success, string Message, long? Id)>(s => s.SaveAsync(new HrEmployeeDto { Code = "E901", FullName = "Meena Iyer" }, branchId, "admin"));

        var saved = await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.SaveAsync(new PayEmployeePayrollSetupEntryDto
        {
            EmployeeId = employee.Id!.Value, SalaryStructureId = staff.StructureId, GrossSalary = 0, EffectiveFrom = new DateTime(2026, 4, 1),
            Details =
            {
                new() { SalaryComponentId = staff.BasicId, Value = 20000 }, new() { SalaryComponentId = staff.HraId, Value = 7450.55m },
                new() { SalaryComponentId = staff.PfId, Value = 1800 }, new() { SalaryComponentId = staff.FoodId, CalculationType = PayComponentCalculationType.Percentage, Value = 10, PercentageOf = 20000 }
            }
        }, branchId, "admin"));

        Assert.Equal((true, "Payroll setup created."), (saved.Success, saved.Message));
        var setup = await _factory.RunAsync<IPayEmployeePayrollSetupService, PayEmployeePayrollSetupEntryDto?>(s => s.GetAsync(saved.Id!.Value, branchId));
        // Details keep the order in which they were sent, with Basic first.
        Assert.Equal((staff.BasicId, 20000m), (setup!.Details[0].SalaryComponentId, setup.Details[0].Value));
        // The gross sent (0) is replaced by the Fixed earning lines: 20000 + 7450.55, without PF or the percentage line.
        var listed = Assert.Single(await _factory.RunAsync<IPayEmployeePayrollSetupService, List<PayEmployeePayrollSetupDto>>(s => s.SearchAsync(branchId, "Meena", 1, 10)));
        Assert.Equal(("E901", "Staff Standard", "Active", 27450.55m), (listed.EmployeeCode, listed.SalaryStructureName, listed.PayrollStatus, listed.GrossSalary));
        Assert.Equal(1, await _factory.RunAsync<IPayEmployeePayrollSetupService, int>(s => s.CountAsync(branchId, "E901")));
        // Deleted again, so the payroll runs below take only their own two employees.
        Assert.True((await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.DeleteAsync(saved.Id!.Value, branchId))).Success);
        Assert.Equal(0, await _factory.RunAsync<IPayEmployeePayrollSetupService, int>(s => s.CountAsync(branchId, "E901")));

        var config = await _factory.RunAsync<IPayPayrollConfigService, PayPayrollConfigDto?>(s => s.GetAsync(branchId));
        // These are the settings StaffAsync saved: round down to 0 digits, with 26 working days a
        // month.
        Assert.Equal((PayRoundingType.Down, 0, 26), (config!.RoundingType, config.RoundingDigits, config.WorkingDaysPerMonth));
    }

    [Fact]
    public async Task Setup_for_an_unknown_employee_is_refused()
    {
        var branchId = await BranchAsync();

        // No employee has this id, and nothing else in the entry is filled in.
        var result = await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.SaveAsync(new PayEmployeePayrollSetupEntryDto { EmployeeId = 999999 }, branchId, "admin"));

        Assert.Equal((false, "Employee not found."), (result.Success, result.Message));
    }

    [Fact]
    public async Task Monthly_payroll_is_created_calculated_finalized_and_posted()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);

        // Each payroll test uses its own month of 2026 (5, 6, 8, 9 or 10), because a second
        // payroll for the same month is refused and the database is shared across the class.
        var created = await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CreatePayrollAsync(branchId, 5, 2026, "admin"));
        Assert.True(created.Success, created.Message);
        var id = created.Id!.Value;
        // The three steps must run in this order, each in its own scope, and the stored status is
        // read back after each one, because each step depends on the status the step before it
        // set.
        foreach (var (step, expected) in new (Func<IPayPayrollService, Task<PaySaveResultDto>>, PayPayrollStatus)[]
        {
            (s => s.CalculateAsync(id, branchId, "admin"), PayPayrollStatus.Calculated),
            (s => s.FinalizeAsync(id, branchId, "admin"), PayPayrollStatus.Finalized),
            (s => s.PostAsync(id, branchId, "admin"), PayPayrollStatus.Posted)
        })
        {
            // The type arguments are inferred from the step delegate: IPayPayrollService for the
            // service and PaySaveResultDto for the result.
            var result = await _factory.RunAsync(step);
            Assert.True(result.Success, result.Message);
            Assert.Equal(expected, (await _factory.RunAsync<IPayPayrollService, PayPayrollDto?>(s => s.GetAsync(id, branchId)))!.Status);
        }

        // Asha's own setup lines: Basic 25000.50 + HRA 20% of 25000.50 (5000.10) less PF 12% of 15000.50 (1800.06)
        // = 28200.54, rounded down to 28200. Ravi has no lines, so his structure's count: Basic 18000.60 + HRA 40%
        // of it (7200.24) less PF 12% of it (2160.07) = 23040.77, rounded down to 23040 (Nearest would give 23041).
        var details = await _factory.RunAsync<IPayPayrollService, List<PayPayrollDetailDto>>(s => s.GetDetailsAsync(id, branchId));
        // Gross for E001 is 25000.50 + 5000.10 = 30000.60, and for E002 it is 18000.60 + 7200.24 =
        // 25200.84. Each employee's deductions are the PF amount alone.
        Assert.Equal(new[] { ("Asha Rao", 30000.60m, 1800.06m, 28200m), ("Ravi Kumar", 25200.84m, 2160.07m, 23040m) },
            details.Select(x => (x.EmployeeName!, x.GrossEarnings, x.TotalDeductions, x.NetPay)));
        // Only Basic and HRA appear, in that order. PF is the single deduction, and it counts as
        // statutory.
        Assert.Equal(new[] { "Basic", "HRA" }, details[0].Earnings.Select(x => x.ComponentName));
        Assert.Equal((PayStatutoryType.PF, 1800.06m), (Assert.Single(details[0].Deductions).StatutoryType, details[0].TotalStatutoryDeductions));
        var payroll = Assert.Single(await _factory.RunAsync<IPayPayrollService, List<PayPayrollDto>>(s => s.SearchAsync(branchId, "PAY-202605", 1, 10)));
        // Run totals add both employees: 30000.60 + 25200.84 = 55201.44, 1800.06 + 2160.07 =
        // 3960.13 and 28200 + 23040 = 51240. The run is found by searching on PAY-202605.
        Assert.Equal((2, 55201.44m, 3960.13m, 51240m), (payroll.TotalEmployees, payroll.TotalGrossEarnings, payroll.TotalDeductions, payroll.TotalNetPay));
        // Once a run is posted, it cannot be deleted.
        Assert.Equal((false, "Posted payrolls cannot be deleted."), await ResultAsync(s => s.DeleteAsync(id, branchId)));
    }

    [Fact]
    public async Task Payroll_run_takes_only_payroll_employees_setups_of_its_month_capped_lines_and_net_pay_lines()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);
        // Adds an employee with the given payroll flag and one setup per tuple, all on the STD
        // structure. The save results are not checked here.
        async Task Setup(string code, string name, bool inPayroll, params (DateTime From, DateTime? To, List<PayEmployeePayrollSetupDetailEntryDto> Lines)[] setups)
        {
            var employee = await _factory.RunAsync<IHrEmployeeService, (bool, string, long? Id)>(s => s.SaveAsync(new HrEmployeeDto { Code = code, FullName = name, IsPayrollActive = inPayroll }, branchId, "admin"));
            foreach (var (from, to, lines) in setups)
                await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.SaveAsync(new PayEmployeePayrollSetupEntryDto
                {
                    EmployeeId = employee.Id!.Value, SalaryStructureId = staff.StructureId, EffectiveFrom = from, EffectiveTo = to, Details = lines
                }, branchId, "admin"));
        }
        // E003 has an open-ended setup from April but is not in payroll, so the August run must
        // skip it even though its setup covers August.
        await Setup("E003", "Nisha Pal", false, (new DateTime(2026, 4, 1), null, new() { new() { SalaryComponentId = staff.BasicId, Value = 15000 } }));
        // E004's first setup covers only July. The second starts on 1 August and is the one the
        // August run must use.
        await Setup("E004", "Vikram Shah", true, (new DateTime(2026, 7, 1), new DateTime(2026, 7, 31), new() { new() { SalaryComponentId = staff.BasicId, Value = 19000 } }),
            (new DateTime(2026, 8, 1), null, new()
            {
                new() { SalaryComponentId = staff.BasicId, Value = 20000 }, new() { SalaryComponentId = staff.FoodId, Value = 1000 }, new() { SalaryComponentId = staff.RecoveryId, Value = 400 },
                new() { SalaryComponentId = staff.LwfId, CalculationType = PayComponentCalculationType.Percentage, Value = 0.2m, PercentageOf = 20000 }
            }));

        var created = await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CreatePayrollAsync(branchId, 8, 2026, "admin"));
        await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CalculateAsync(created.Id!.Value, branchId, "admin"));

        // Nisha is out of payroll and Vikram's July setup is closed. His LWF (0.2% of 20000 = 40) is capped at 25;
        // the food coupon (1000) and its recovery (400) stay in his totals but not in his net pay: 20000 - 25.
        var details = await _factory.RunAsync<IPayPayrollService, List<PayPayrollDetailDto>>(s => s.GetDetailsAsync(created.Id!.Value, branchId));
        // The two baseline employees are in every run, and the expected order matches the codes
        // E001, E002, E004.
        Assert.Equal(new[] { "Asha Rao", "Ravi Kumar", "Vikram Shah" }, details.Select(x => x.EmployeeName));
        // Gross 21000 is Basic 20000 plus the food coupon 1000. Deductions of 425 are the 400
        // recovery plus the 25 cap on LWF.
        Assert.Equal((21000m, 425m, 19975m), (details[2].GrossEarnings, details[2].TotalDeductions, details[2].NetPay));
    }

    [Fact]
    public async Task Overtime_hours_are_paid_at_the_multiplier_on_the_first_calculation()
    {
        var branchId = await BranchAsync();
        await StaffAsync(branchId);
        // The run is created first so that its detail rows exist. The hours are then set on E001's
        // row before the only calculation.
        var created = await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CreatePayrollAsync(branchId, 10, 2026, "admin"));
        // Attendance comes from outside this project's jobs: 3 overtime hours for Asha.
        await _factory.DbAsync(async db =>
        {
            // Finds E001's row through the employee navigation by full name, which needs exactly
            // one such row in this run.
            var detail = await db.PayPayrollDetails.SingleAsync(x => x.PayPayrollId == created.Id && x.Employee.FullName == "Asha Rao");
            detail.OvertimeHours = 3;
            return await db.SaveChangesAsync();
        });

        await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CalculateAsync(created.Id!.Value, branchId, "admin"));

        var asha = (await _factory.RunAsync<IPayPayrollService, List<PayPayrollDetailDto>>(s => s.GetDetailsAsync(created.Id!.Value, branchId))).Single(x => x.EmployeeName == "Asha Rao");
        // Overtime 6 is the 3 hours times the configured multiplier 2, and gross 30006.60 is
        // E001's usual 30000.60 plus that 6.
        Assert.Equal((6m, 30006.60m), (asha.TotalOvertime, asha.GrossEarnings));
    }

    [Fact]
    public async Task Second_payroll_for_a_month_and_posting_before_finalizing_are_refused()
    {
        var branchId = await BranchAsync();
        await StaffAsync(branchId);
        var created = await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CreatePayrollAsync(branchId, 6, 2026, "admin"));

        // All three checks run against a Draft run: a second run for the month, posting before
        // finalizing and finalizing before calculating are each refused, and the run stays Draft.
        Assert.Equal((false, "Payroll for 6/2026 already exists."), await ResultAsync(s => s.CreatePayrollAsync(branchId, 6, 2026, "admin")));
        Assert.Equal((false, "Only finalized payrolls can be posted."), await ResultAsync(s => s.PostAsync(created.Id!.Value, branchId, "admin")));
        Assert.Equal((false, "Only calculated payrolls can be finalized."), await ResultAsync(s => s.FinalizeAsync(created.Id!.Value, branchId, "admin")));
        Assert.Equal(PayPayrollStatus.Draft, (await _factory.RunAsync<IPayPayrollService, PayPayrollDto?>(s => s.GetAsync(created.Id!.Value, branchId)))!.Status);
    }

    [Fact]
    public async Task Deleted_draft_run_no_longer_holds_its_setup_or_employee()
    {
        var branchId = await BranchAsync();
        var staff = await StaffAsync(branchId);
        var employee = await _factory.RunAsync<IHrEmployeeService, (bool, string, long? Id)>(s => s.SaveAsync(new HrEmployeeDto { Code = "E106", FullName = "Meena Joshi", IsPayrollActive = true }, branchId, "admin"));
        // The setup starts on 1 September, so the September run created next takes this employee
        // in.
        var setup = await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.SaveAsync(new PayEmployeePayrollSetupEntryDto
        {
            EmployeeId = employee.Id!.Value, SalaryStructureId = staff.StructureId, EffectiveFrom = new DateTime(2026, 9, 1), Details = { new() { SalaryComponentId = staff.BasicId, Value = 12000 } }
        }, branchId, "admin"));
        var created = await _factory.RunAsync<IPayPayrollService, PaySaveResultDto>(s => s.CreatePayrollAsync(branchId, 9, 2026, "admin"));

        // Deleting the Draft run comes first, and it is after that delete that the setup and then
        // the employee must delete successfully.
        Assert.Equal((true, "Payroll deleted."), await ResultAsync(s => s.DeleteAsync(created.Id!.Value, branchId)));
        Assert.True((await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.DeleteAsync(setup.Id!.Value, branchId))).Success);
        Assert.Equal((true, "Employee deleted."), await _factory.RunAsync<IHrEmployeeService, (bool, string)>(s => s.DeleteAsync(employee.Id!.Value, branchId)));
    }

    /// <summary>
    /// Runs a payroll job and keeps only the success flag and the message, so the result can be
    /// compared with a single tuple.
    /// </summary>
    private async Task<(bool, string)> ResultAsync(Func<IPayPayrollService, Task<PaySaveResultDto>> job)
    {
        var result = await _factory.RunAsync(job);
        return (result.Success, result.Message);
    }

    /// <summary>
    /// Ids of the baseline masters, read by code on every StaffAsync call.
    /// </summary>
    private record Staff(long DepartmentId, long DesignationId, long BasicId, long HraId, long PfId, long StructureId, long FoodId, long RecoveryId, long LwfId);

    /// <summary>
    /// Through the services, the first time: a department and designation, Basic/HRA/PF components,
    /// a structure, payroll settings (round down to the rupee) and two employees with active setups; also a food
    /// coupon and its recovery that do not affect net pay, and LWF capped at 25.
    /// </summary>
    private async Task<Staff> StaffAsync(long branchId)
    {
        // An empty component list is taken as the sign that nothing has been set up yet. Once any
        // component exists, creation is skipped and only the ids are read.
        var components = await _factory.RunAsync<IPaySalaryComponentService, List<PayLookupDto>>(s => s.LookupAsync(branchId));
        if (components.Count == 0)
        {
            var dept = await _factory.RunAsync<IHrDepartmentService, (bool, string, long? Id)>(s => s.SaveAsync(new HrDepartmentDto { Code = "OPS", Name = "Operations" }, branchId, "admin"));
            var desig = await _factory.RunAsync<IHrDesignationService, (bool, string, long? Id)>(s => s.SaveAsync(new HrDesignationDto { Code = "OPR", Name = "Operator" }, branchId, "admin"));
            // Saves one component and returns its new id. Id!.Value throws if the save gave no id.
            async Task<long> Component(string code, string name, PayComponentType type, PayStatutoryType statutory, bool affectsNetPay = true, decimal maxValue = 0) =>
                (await _factory.RunAsync<IPaySalaryComponentService, (bool, string, long? Id)>(s => s.SaveAsync(
                    new PaySalaryComponentDto { Code = code, Name = name, ComponentType = type, StatutoryType = statutory, AffectsNetPay = affectsNetPay, MaxValue = maxValue }, branchId, "admin"))).Id!.Value;
            var basic = await Component("BASIC", "Basic", PayComponentType.Earning, PayStatutoryType.None);
            var hra = await Component("HRA", "HRA", PayComponentType.Earning, PayStatutoryType.None);
            var pf = await Component("PF", "PF", PayComponentType.Deduction, PayStatutoryType.PF);
            await Component("FOOD", "Food Coupon", PayComponentType.Earning, PayStatutoryType.None, affectsNetPay: false);
            await Component("FOODREC", "Food Coupon Recovery", PayComponentType.Deduction, PayStatutoryType.None, affectsNetPay: false);
            await Component("LWF", "Labour Welfare", PayComponentType.Deduction, PayStatutoryType.None, maxValue: 25);
            // Percentage lines carry their own base in PercentageOf, here Basic's 18000.60. That
            // makes the HRA default 7200.24 and the PF default 12% of it, 2160.072, which is
            // asserted as 2160.07.
            var structure = await _factory.RunAsync<IPaySalaryStructureService, PaySaveResultDto>(s => s.SaveAsync(new PaySalaryStructureEntryDto
            {
                Code = "STD", Name = "Staff Standard", EffectiveFrom = new DateTime(2026, 4, 1),
                Details =
                {
                    new() { SalaryComponentId = basic, DefaultValue = 18000.60m },
                    new() { SalaryComponentId = hra, CalculationType = PayComponentCalculationType.Percentage, DefaultValue = 40, PercentageOf = 18000.60m },
                    new() { SalaryComponentId = pf, CalculationType = PayComponentCalculationType.Percentage, DefaultValue = 12, PercentageOf = 18000.60m }
                }
            }, branchId, "admin"));
            // Rounding Down to 0 digits drops the paise from net pay, and the overtime test relies
            // on the multiplier 2.
            await _factory.RunAsync<IPayPayrollConfigService, (bool, string)>(s => s.SaveAsync(new PayPayrollConfigDto
            {
                PayFrequency = PayFrequency.Monthly, WorkingDaysPerMonth = 26, WorkingDaysPerWeek = 6, OvertimeRateMultiplier = 2, RoundingType = PayRoundingType.Down, RoundingDigits = 0
            }, branchId, "admin"));

            // Adds one employee in the Operations department as an Operator, with a setup on the
            // STD structure from April 2026, and fails the test if that setup is refused.
            async Task Employee(string code, string name, List<PayEmployeePayrollSetupDetailEntryDto> lines)
            {
                var employee = await _factory.RunAsync<IHrEmployeeService, (bool, string, long? Id)>(s => s.SaveAsync(
                    new HrEmployeeDto { Code = code, FullName = name, DepartmentId = dept.Id, DesignationId = desig.Id }, branchId, "admin"));
                var setup = await _factory.RunAsync<IPayEmployeePayrollSetupService, PaySaveResultDto>(s => s.SaveAsync(new PayEmployeePayrollSetupEntryDto
                {
                    EmployeeId = employee.Id!.Value, SalaryStructureId = structure.Id, EffectiveFrom = new DateTime(2026, 4, 1), Details = lines
                }, branchId, "admin"));
                Assert.True(setup.Success, setup.Message);
            }
            // Each percentage line carries its own base, HRA on 25000.50 and PF on 15000.50,
            // instead of the structure's 18000.60.
            await Employee("E001", "Asha Rao", new()
            {
                new() { SalaryComponentId = basic, Value = 25000.50m },
                new() { SalaryComponentId = hra, CalculationType = PayComponentCalculationType.Percentage, Value = 20, PercentageOf = 25000.50m },
                new() { SalaryComponentId = pf, CalculationType = PayComponentCalculationType.Percentage, Value = 12, PercentageOf = 15000.50m }
            });
            await Employee("E002", "Ravi Kumar", new());
            // Reads the list again so that the dictionary below sees the components just created.
            components = await _factory.RunAsync<IPaySalaryComponentService, List<PayLookupDto>>(s => s.LookupAsync(branchId));
        }

        // ToDictionary needs unique codes, and each code indexed below must exist, or the lookup
        // throws.
        var ids = components.ToDictionary(x => x.Code, x => x.Id);
        var departments = await _factory.RunAsync<IHrDepartmentService, List<HrDepartmentDto>>(s => s.GetAllAsync(branchId));
        var designations = await _factory.RunAsync<IHrDesignationService, List<HrDesignationDto>>(s => s.GetAllAsync(branchId));
        var structures = await _factory.RunAsync<IPaySalaryStructureService, List<PayLookupDto>>(s => s.LookupAsync(branchId));
        // Single throws if OPS, OPR or STD is missing or repeated.
        return new Staff(departments.Single(x => x.Code == "OPS").Id, designations.Single(x => x.Code == "OPR").Id,
            ids["BASIC"], ids["HRA"], ids["PF"], structures.Single(x => x.Code == "STD").Id, ids["FOOD"], ids["FOODREC"], ids["LWF"]);
    }
}
