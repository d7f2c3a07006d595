/*
 * Adds the HR master tables (departments, designations, employees) and the payroll tables built on
 * them, and removes them all again on rollback. Up creates thirteen tables, parents before the
 * tables that point at them, then adds one index for each foreign-key column plus one unique index
 * on employee codes. Down drops the same thirteen tables, children first, so no foreign key is
 * ever left pointing at a missing table. Every table has an identity bigint key and the same
 * soft-delete and audit columns, and every decimal column is decimal(18,2). The employee table
 * references AdmUsers, which must already exist when Up runs and which Down leaves in place.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddHRAndPayroll : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Departments and designations come before the employees that reference them, and employees
            // and salary structures before the payroll tables that point at them.
            migrationBuilder.CreateTable(
                name: "HrDepartments",
                columns: table => new
                {
                    HrDepartmentId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    DepartmentCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DepartmentName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ParentDepartmentId = table.Column<long>(type: "bigint", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the only constraint on this table. BranchId and
                    // ParentDepartmentId are plain bigint columns with no foreign key, so the
                    // database accepts any value in them, including a parent id that names no
                    // department or the row's own id. Any rules about the department tree must be
                    // kept by the code that writes these rows. Identity "1, 1" starts keys at 1
                    // and adds 1 for each insert.
                    table.PrimaryKey("PK_HrDepartments", x => x.HrDepartmentId);
                });

            // Designations have the same layout as departments, without the parent link.
            // DisplayOrder is a non-null int with no default, so every insert must supply it.
            // DepartmentCode and DesignationCode are both nvarchar(max), which SQL Server cannot
            // use as an index key, and neither table indexes them. Codes are therefore not kept
            // unique by the database in either table.
            migrationBuilder.CreateTable(
                name: "HrDesignations",
                columns: table => new
                {
                    HrDesignationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    DesignationCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DesignationName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Soft delete is only a flag. Setting IsDeleted keeps the row in place, so
                    // employees that still point at a soft-deleted designation stay valid under
                    // the Restrict key added later on HrEmployees.
                    table.PrimaryKey("PK_HrDesignations", x => x.HrDesignationId);
                });

            // Holds payroll settings keyed by branch. BranchId is not unique, so the database
            // allows more than one config row for the same branch. PayFrequency and RoundingType
            // are plain ints. The five ledger ids are nullable and have no foreign key, so any of
            // them may be left unset, and a filled id is not checked against any ledger table.
            migrationBuilder.CreateTable(
                name: "PayPayrollConfigs",
                columns: table => new
                {
                    PayPayrollConfigId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    PayFrequency = table.Column<int>(type: "int", nullable: false),
                    WorkingDaysPerMonth = table.Column<int>(type: "int", nullable: false),
                    WorkingDaysPerWeek = table.Column<int>(type: "int", nullable: false),
                    OvertimeRateMultiplier = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ConsiderWeeklyOffAsPaid = table.Column<bool>(type: "bit", nullable: false),
                    ConsiderHolidayAsPaid = table.Column<bool>(type: "bit", nullable: false),
                    CalculateLossOfPay = table.Column<bool>(type: "bit", nullable: false),
                    RoundingType = table.Column<int>(type: "int", nullable: false),
                    RoundingDigits = table.Column<int>(type: "int", nullable: false),
                    AutoCalculateStatutory = table.Column<bool>(type: "bit", nullable: false),
                    SalaryExpenseLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    SalaryPayableLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    PFLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    ESILedgerId = table.Column<long>(type: "bigint", nullable: true),
                    TDSPayableLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Only two decimal places are kept in OvertimeRateMultiplier. A rate of 1.5
                    // fits exactly as 1.50, but a value such as 1.333 cannot keep its third digit.
                    // The table has no keys in or out, so rows here never block deletes elsewhere
                    // and are never removed by a cascade.
                    table.PrimaryKey("PK_PayPayrollConfigs", x => x.PayPayrollConfigId);
                });

            // Holds one header row per payroll run, and PayPayrollDetails holds that run's
            // per-employee lines. No unique index covers BranchId, PayrollMonth and PayrollYear,
            // so the schema allows several runs for the same branch and period. Status is a plain
            // int. The Calculated, Finalized and Posted date and user pairs are nullable, so a run
            // can be stored before any of those steps has taken place.
            migrationBuilder.CreateTable(
                name: "PayPayrolls",
                columns: table => new
                {
                    PayPayrollId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    PayrollMonth = table.Column<int>(type: "int", nullable: false),
                    PayrollYear = table.Column<int>(type: "int", nullable: false),
                    RefNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    TotalEmployees = table.Column<int>(type: "int", nullable: false),
                    TotalGrossEarnings = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalDeductions = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalNetPay = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CalculatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CalculatedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FinalizedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FinalizedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PostedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PostedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // TotalEmployees and the three money totals are stored values, and no
                    // constraint ties them to the detail rows. Any code that adds, removes or
                    // recalculates details must rewrite the totals as well. For example, two
                    // details with NetPay 1200.00 and 800.50 should leave TotalEmployees at 2 and
                    // TotalNetPay at 2000.50.
                    table.PrimaryKey("PK_PayPayrolls", x => x.PayPayrollId);
                });

            // The catalogue of salary components for each branch. Structure lines, employee setup
            // lines and the earning and deduction lines of every payroll all reference it.
            // ComponentType, CalculationType and StatutoryType are plain ints. IsStatutory sits
            // beside StatutoryType with no check that the two agree, and LedgerId is nullable and
            // unchecked. DefaultValue and MaxValue have no check constraint either, so the
            // database accepts a default above the maximum.
            migrationBuilder.CreateTable(
                name: "PaySalaryComponents",
                columns: table => new
                {
                    PaySalaryComponentId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ComponentCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ComponentName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ComponentType = table.Column<int>(type: "int", nullable: false),
                    CalculationType = table.Column<int>(type: "int", nullable: false),
                    DefaultValue = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    MaxValue = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    StatutoryType = table.Column<int>(type: "int", nullable: false),
                    IsStatutory = table.Column<bool>(type: "bit", nullable: false),
                    IsTaxable = table.Column<bool>(type: "bit", nullable: false),
                    AffectsNetPay = table.Column<bool>(type: "bit", nullable: false),
                    ShowOnPayslip = table.Column<bool>(type: "bit", nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a component row for real cascades into four tables: structure
                    // lines, employee setup lines, and the earning and deduction lines of every
                    // stored payroll that used it. That changes payroll lines that have already
                    // been computed. Setting IsDeleted instead leaves all of those rows untouched.
                    table.PrimaryKey("PK_PaySalaryComponents", x => x.PaySalaryComponentId);
                });

            // Named component templates with an effective date range. A null EffectiveTo leaves
            // the structure open-ended. The schema does not check that EffectiveTo comes after
            // EffectiveFrom, or that the ranges of structures in one branch do not overlap.
            migrationBuilder.CreateTable(
                name: "PaySalaryStructures",
                columns: table => new
                {
                    PaySalaryStructureId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    StructureCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    StructureName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EffectiveFrom = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EffectiveTo = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Two tables reference this key. Structure lines use it with cascade, and
                    // employee setups use it with no action. A structure still named by any setup
                    // therefore cannot be hard-deleted until that setup is removed or its
                    // SalaryStructureId is changed or cleared.
                    table.PrimaryKey("PK_PaySalaryStructures", x => x.PaySalaryStructureId);
                });

            // Lines of a structure, ordered by LineNo. Nothing makes StructureId plus
            // SalaryComponentId unique, so the same component can appear twice in one structure.
            // PercentageOf keeps two decimals, so 12.5 is stored as 12.50 and 8.333 keeps only
            // 8.33. Formula is free text that the database neither parses nor validates.
            migrationBuilder.CreateTable(
                name: "PaySalaryStructureDetails",
                columns: table => new
                {
                    PaySalaryStructureDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PaySalaryStructureId = table.Column<long>(type: "bigint", nullable: false),
                    SalaryComponentId = table.Column<long>(type: "bigint", nullable: false),
                    CalculationType = table.Column<int>(type: "int", nullable: false),
                    DefaultValue = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    PercentageOf = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Formula = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // A structure line needs both parents. Either parent's deletion removes the
                    // line, and neither delete is blocked by existing lines.
                    table.PrimaryKey("PK_PaySalaryStructureDetails", x => x.PaySalaryStructureDetailId);
                    // Deleting a component removes its line from every structure that lists it.
                    table.ForeignKey(
                        name: "FK_PaySalaryStructureDetails_PaySalaryComponents_SalaryComponentId",
                        column: x => x.SalaryComponentId,
                        principalTable: "PaySalaryComponents",
                        principalColumn: "PaySalaryComponentId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a structure removes all of its lines in the same statement.
                    table.ForeignKey(
                        name: "FK_PaySalaryStructureDetails_PaySalaryStructures_PaySalaryStructureId",
                        column: x => x.PaySalaryStructureId,
                        principalTable: "PaySalaryStructures",
                        principalColumn: "PaySalaryStructureId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike the other tables, the text columns here have explicit lengths. EmployeeCode
            // needs one because it is a key column of the unique index below, and SQL Server
            // cannot index nvarchar(max). IsPayrollActive and IsActive get a database default of
            // true, so an insert that omits them creates an active, payroll-enabled employee. No
            // other flag column in this migration has a default, so those must always be supplied.
            // Gender is a plain int.
            migrationBuilder.CreateTable(
                name: "HrEmployees",
                columns: table => new
                {
                    HrEmployeeId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EmployeeCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    FullName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    FirstName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    LastName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Gender = table.Column<int>(type: "int", nullable: false),
                    DateOfBirth = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DateOfJoining = table.Column<DateTime>(type: "datetime2", nullable: true),
                    FatherName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    MobileNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Email = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    Address = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    City = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    State = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    PanNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    AadharNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    BloodGroup = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    BankAccountNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                    BankName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    IfscCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    DepartmentId = table.Column<long>(type: "bigint", nullable: true),
                    DesignationId = table.Column<long>(type: "bigint", nullable: true),
                    UserId = table.Column<long>(type: "bigint", nullable: true),
                    IsPayrollActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    Remarks = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true)
                },
                constraints: table =>
                {
                    // All three outgoing keys are nullable, so an employee can be saved with no
                    // user, department or designation. A non-null value must match an existing
                    // parent row when the row is written.
                    table.PrimaryKey("PK_HrEmployees", x => x.HrEmployeeId);
                    // AdmUsers must already exist, or creating this key fails. On SQL Server,
                    // Restrict behaves as no action: a user row still linked from an employee
                    // cannot be deleted until that link is cleared.
                    table.ForeignKey(
                        name: "FK_HrEmployees_AdmUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AdmUsers",
                        principalColumn: "UserId",
                        onDelete: ReferentialAction.Restrict);
                    // Restrict, not cascade. Deleting a department that still has employees fails,
                    // so those employees must be moved or have DepartmentId cleared first.
                    table.ForeignKey(
                        name: "FK_HrEmployees_HrDepartments_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "HrDepartments",
                        principalColumn: "HrDepartmentId",
                        onDelete: ReferentialAction.Restrict);
                    // The same rule holds for designations. A designation still named by any
                    // employee row cannot be hard-deleted.
                    table.ForeignKey(
                        name: "FK_HrEmployees_HrDesignations_DesignationId",
                        column: x => x.DesignationId,
                        principalTable: "HrDesignations",
                        principalColumn: "HrDesignationId",
                        onDelete: ReferentialAction.Restrict);
                });

            // Pay terms for an employee over a date range. EmployeeId is required but not unique,
            // so one employee can hold several setups, told apart only by EffectiveFrom and
            // EffectiveTo, and the schema does not stop their ranges overlapping.
            // SalaryStructureId is nullable, so a setup can carry a GrossSalary and its own lines
            // without a structure. PayrollStatus is a plain int.
            migrationBuilder.CreateTable(
                name: "PayEmployeePayrollSetups",
                columns: table => new
                {
                    PayEmployeePayrollSetupId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EmployeeId = table.Column<long>(type: "bigint", nullable: false),
                    SalaryStructureId = table.Column<long>(type: "bigint", nullable: true),
                    GrossSalary = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    EffectiveFrom = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EffectiveTo = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PayrollStatus = table.Column<int>(type: "int", nullable: false),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // GrossSalary is decimal(18,2), so the largest amount it can hold is
                    // 9,999,999,999,999,999.99. Anything larger is rejected on write.
                    table.PrimaryKey("PK_PayEmployeePayrollSetups", x => x.PayEmployeePayrollSetupId);
                    // Hard-deleting an employee removes all of their setups. Through the next
                    // cascade it also removes those setups' component lines.
                    table.ForeignKey(
                        name: "FK_PayEmployeePayrollSetups_HrEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "HrEmployees",
                        principalColumn: "HrEmployeeId",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so EF Core uses NoAction. A structure still referenced
                    // here cannot be deleted, and a setup with a null SalaryStructureId is not
                    // checked at all.
                    table.ForeignKey(
                        name: "FK_PayEmployeePayrollSetups_PaySalaryStructures_SalaryStructureId",
                        column: x => x.SalaryStructureId,
                        principalTable: "PaySalaryStructures",
                        principalColumn: "PaySalaryStructureId");
                });

            // One line per employee within a payroll run. The day counts are ints, except
            // PayableDays, which is decimal(18,2) and so can hold a fraction such as 25.50.
            // EmployeePayrollSetupId is nullable and has no foreign key, so the database does not
            // check it and keeps the value even after that setup row is deleted. Nothing stops the
            // same employee appearing twice in one run.
            migrationBuilder.CreateTable(
                name: "PayPayrollDetails",
                columns: table => new
                {
                    PayPayrollDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PayPayrollId = table.Column<long>(type: "bigint", nullable: false),
                    EmployeeId = table.Column<long>(type: "bigint", nullable: false),
                    EmployeePayrollSetupId = table.Column<long>(type: "bigint", nullable: true),
                    TotalDays = table.Column<int>(type: "int", nullable: false),
                    PresentDays = table.Column<int>(type: "int", nullable: false),
                    PaidLeaveDays = table.Column<int>(type: "int", nullable: false),
                    UnpaidLeaveDays = table.Column<int>(type: "int", nullable: false),
                    HolidayDays = table.Column<int>(type: "int", nullable: false),
                    WeeklyOffDays = table.Column<int>(type: "int", nullable: false),
                    OvertimeHours = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LossOfPayDays = table.Column<int>(type: "int", nullable: false),
                    PayableDays = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GrossEarnings = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalEarnings = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalOvertime = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalDeductions = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalStatutoryDeductions = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalEmployerContributions = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    NetPay = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The money columns are stored results. None is checked against the earning
                    // and deduction lines below, so a recalculation must rewrite this row, its
                    // child lines and the header totals together to keep them consistent.
                    table.PrimaryKey("PK_PayPayrollDetails", x => x.PayPayrollDetailId);
                    // Hard-deleting an employee removes that employee's lines from every past run.
                    // The header totals in PayPayrolls are not updated by the cascade, so they no
                    // longer match their remaining lines.
                    table.ForeignKey(
                        name: "FK_PayPayrollDetails_HrEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "HrEmployees",
                        principalColumn: "HrEmployeeId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a payroll header removes all of its lines, and those deletes
                    // cascade on to the earning and deduction rows. One DELETE on PayPayrolls
                    // therefore clears a whole run.
                    table.ForeignKey(
                        name: "FK_PayPayrollDetails_PayPayrolls_PayPayrollId",
                        column: x => x.PayPayrollId,
                        principalTable: "PayPayrolls",
                        principalColumn: "PayPayrollId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Component lines of one employee setup, ordered by LineNo. Value sits where
            // DefaultValue sits on structure lines, and there is no Formula column. As with
            // structure lines, the same component may appear more than once in a setup.
            migrationBuilder.CreateTable(
                name: "PayEmployeePayrollSetupDetails",
                columns: table => new
                {
                    PayEmployeePayrollSetupDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PayEmployeePayrollSetupId = table.Column<long>(type: "bigint", nullable: false),
                    SalaryComponentId = table.Column<long>(type: "bigint", nullable: false),
                    CalculationType = table.Column<int>(type: "int", nullable: false),
                    Value = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    PercentageOf = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Both parents are required. A line can only be stored for an existing setup
                    // and an existing component.
                    table.PrimaryKey("PK_PayEmployeePayrollSetupDetails", x => x.PayEmployeePayrollSetupDetailId);
                    // A setup's lines are removed with the setup, including when the setup itself
                    // goes because its employee was deleted.
                    table.ForeignKey(
                        name: "FK_PayEmployeePayrollSetupDetails_PayEmployeePayrollSetups_PayEmployeePayrollSetupId",
                        column: x => x.PayEmployeePayrollSetupId,
                        principalTable: "PayEmployeePayrollSetups",
                        principalColumn: "PayEmployeePayrollSetupId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a component removes its line from every employee setup. Setups that
                    // used it keep their GrossSalary unchanged.
                    table.ForeignKey(
                        name: "FK_PayEmployeePayrollSetupDetails_PaySalaryComponents_SalaryComponentId",
                        column: x => x.SalaryComponentId,
                        principalTable: "PaySalaryComponents",
                        principalColumn: "PaySalaryComponentId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Deduction lines for one payroll line, one row per component amount. StatutoryType
            // and IsEmployerContribution are stored on each row and not checked against the
            // component's own fields, so they can disagree. CalculationNote is free text.
            migrationBuilder.CreateTable(
                name: "PayPayrollDetailDeductions",
                columns: table => new
                {
                    PayPayrollDetailDeductionId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PayPayrollDetailId = table.Column<long>(type: "bigint", nullable: false),
                    SalaryComponentId = table.Column<long>(type: "bigint", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    StatutoryType = table.Column<int>(type: "int", nullable: false),
                    IsEmployerContribution = table.Column<bool>(type: "bit", nullable: false),
                    CalculationNote = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // A deduction line needs both an existing payroll line and an existing
                    // component.
                    table.PrimaryKey("PK_PayPayrollDetailDeductions", x => x.PayPayrollDetailDeductionId);
                    // Deleting the payroll line, directly or through its header or employee,
                    // removes its deduction rows.
                    table.ForeignKey(
                        name: "FK_PayPayrollDetailDeductions_PayPayrollDetails_PayPayrollDetailId",
                        column: x => x.PayPayrollDetailId,
                        principalTable: "PayPayrollDetails",
                        principalColumn: "PayPayrollDetailId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a component removes its deduction rows from every stored payroll.
                    table.ForeignKey(
                        name: "FK_PayPayrollDetailDeductions_PaySalaryComponents_SalaryComponentId",
                        column: x => x.SalaryComponentId,
                        principalTable: "PaySalaryComponents",
                        principalColumn: "PaySalaryComponentId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Earning lines for one payroll line. They have the same shape as deduction lines,
            // without the statutory and employer-contribution fields.
            migrationBuilder.CreateTable(
                name: "PayPayrollDetailEarnings",
                columns: table => new
                {
                    PayPayrollDetailEarningId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PayPayrollDetailId = table.Column<long>(type: "bigint", nullable: false),
                    SalaryComponentId = table.Column<long>(type: "bigint", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CalculationNote = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Both keys cascade, as they do on the deduction table.
                    table.PrimaryKey("PK_PayPayrollDetailEarnings", x => x.PayPayrollDetailEarningId);
                    // Earning rows go whenever their payroll line goes, whichever parent delete
                    // started it.
                    table.ForeignKey(
                        name: "FK_PayPayrollDetailEarnings_PayPayrollDetails_PayPayrollDetailId",
                        column: x => x.PayPayrollDetailId,
                        principalTable: "PayPayrollDetails",
                        principalColumn: "PayPayrollDetailId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a component also removes its earning rows from every stored
                    // payroll.
                    table.ForeignKey(
                        name: "FK_PayPayrollDetailEarnings_PaySalaryComponents_SalaryComponentId",
                        column: x => x.SalaryComponentId,
                        principalTable: "PaySalaryComponents",
                        principalColumn: "PaySalaryComponentId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column gets its own non-unique index. Finding a parent's children,
            // and the cascade or no-action checks that run when a parent is deleted, can then seek
            // instead of scanning the child table.
            migrationBuilder.CreateIndex(
                name: "IX_PaySalaryStructureDetails_PaySalaryStructureId",
                table: "PaySalaryStructureDetails",
                column: "PaySalaryStructureId");

            // Used when a component is deleted, to find the structure lines that the cascade must
            // remove.
            migrationBuilder.CreateIndex(
                name: "IX_PaySalaryStructureDetails_SalaryComponentId",
                table: "PaySalaryStructureDetails",
                column: "SalaryComponentId");

            // Employee codes are unique within a branch only. Code E001 can exist once in branch 1
            // and once in branch 2, but a second E001 in branch 1 is rejected. The index has no
            // filter on IsDeleted, so a soft-deleted employee still holds its code.
            migrationBuilder.CreateIndex(
                name: "IX_HrEmployees_BranchId_EmployeeCode",
                table: "HrEmployees",
                columns: new[] { "BranchId", "EmployeeCode" },
                unique: true);

            // The Restrict checks on department and designation deletes look up employees through
            // this index and the next.
            migrationBuilder.CreateIndex(
                name: "IX_HrEmployees_DepartmentId",
                table: "HrEmployees",
                column: "DepartmentId");

            migrationBuilder.CreateIndex(
                name: "IX_HrEmployees_DesignationId",
                table: "HrEmployees",
                column: "DesignationId");

            // Backs the Restrict check when a row in AdmUsers is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_HrEmployees_UserId",
                table: "HrEmployees",
                column: "UserId");

            // Lists an employee's setups and serves the cascade when that employee is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PayEmployeePayrollSetups_EmployeeId",
                table: "PayEmployeePayrollSetups",
                column: "EmployeeId");

            migrationBuilder.CreateIndex(
                name: "IX_PayEmployeePayrollSetups_SalaryStructureId",
                table: "PayEmployeePayrollSetups",
                column: "SalaryStructureId");

            // Serves the employee cascade into payroll lines.
            migrationBuilder.CreateIndex(
                name: "IX_PayPayrollDetails_EmployeeId",
                table: "PayPayrollDetails",
                column: "EmployeeId");

            // Fetches all lines of one run, and serves the cascade when the header is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PayPayrollDetails_PayPayrollId",
                table: "PayPayrollDetails",
                column: "PayPayrollId");

            migrationBuilder.CreateIndex(
                name: "IX_PayEmployeePayrollSetupDetails_PayEmployeePayrollSetupId",
                table: "PayEmployeePayrollSetupDetails",
                column: "PayEmployeePayrollSetupId");

            migrationBuilder.CreateIndex(
                name: "IX_PayEmployeePayrollSetupDetails_SalaryComponentId",
                table: "PayEmployeePayrollSetupDetails",
                column: "SalaryComponentId");

            // The remaining pairs index each line table by its payroll-line parent and by its
            // component, matching the two cascades on each table.
            migrationBuilder.CreateIndex(
                name: "IX_PayPayrollDetailDeductions_PayPayrollDetailId",
                table: "PayPayrollDetailDeductions",
                column: "PayPayrollDetailId");

            migrationBuilder.CreateIndex(
                name: "IX_PayPayrollDetailDeductions_SalaryComponentId",
                table: "PayPayrollDetailDeductions",
                column: "SalaryComponentId");

            migrationBuilder.CreateIndex(
                name: "IX_PayPayrollDetailEarnings_PayPayrollDetailId",
                table: "PayPayrollDetailEarnings",
                column: "PayPayrollDetailId");

            migrationBuilder.CreateIndex(
                name: "IX_PayPayrollDetailEarnings_SalaryComponentId",
                table: "PayPayrollDetailEarnings",
                column: "SalaryComponentId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops run in reverse dependency order. Every table that holds a foreign key is
            // dropped before the table it points at, because SQL Server refuses to drop a table
            // that is still referenced by a foreign key. Dropping a table also drops its indexes
            // and keys, so no DropIndex or DropForeignKey calls are needed. All data in these
            // tables is lost.
            migrationBuilder.DropTable(
                name: "PayEmployeePayrollSetupDetails");

            // PayPayrollConfigs has no keys in or out, so its position in this order does not
            // matter.
            migrationBuilder.DropTable(
                name: "PayPayrollConfigs");

            // Deduction and earning lines go before PayPayrollDetails and PaySalaryComponents,
            // which they both reference.
            migrationBuilder.DropTable(
                name: "PayPayrollDetailDeductions");

            migrationBuilder.DropTable(
                name: "PayPayrollDetailEarnings");

            // Structure lines go before both structures and components.
            migrationBuilder.DropTable(
                name: "PaySalaryStructureDetails");

            // Setups go after their lines and before HrEmployees and PaySalaryStructures, which
            // they reference.
            migrationBuilder.DropTable(
                name: "PayEmployeePayrollSetups");

            migrationBuilder.DropTable(
                name: "PayPayrollDetails");

            // Components can go only once all four line tables that reference them have been
            // dropped.
            migrationBuilder.DropTable(
                name: "PaySalaryComponents");

            migrationBuilder.DropTable(
                name: "PaySalaryStructures");

            // Employees go after their setups and payroll lines. The key to AdmUsers goes with the
            // table, and AdmUsers itself stays.
            migrationBuilder.DropTable(
                name: "HrEmployees");

            // Headers can go once PayPayrollDetails, their only child table, has been dropped.
            migrationBuilder.DropTable(
                name: "PayPayrolls");

            // Departments and designations are dropped last, after the employee rows that
            // referenced them.
            migrationBuilder.DropTable(
                name: "HrDepartments");

            migrationBuilder.DropTable(
                name: "HrDesignations");
        }
    }
}
