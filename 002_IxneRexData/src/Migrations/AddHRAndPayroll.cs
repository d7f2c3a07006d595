using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddHRAndPayroll : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped children first so no drop hits a table still referenced by a
            // foreign key; SQL Server refuses to drop a referenced table. Keep this order when
            // adding tables.
            migrationBuilder.DropTable(
                name: "PayEmployeePayrollSetupDetails");

            migrationBuilder.DropTable(
                name: "PayPayrollConfigs");

            migrationBuilder.DropTable(
                name: "PayPayrollDetailDeductions");

            migrationBuilder.DropTable(
                name: "PayPayrollDetailEarnings");

            migrationBuilder.DropTable(
                name: "PaySalaryStructureDetails");

            // Setups go only after their detail rows, and before the salary structures and
            // employees they point at.
            migrationBuilder.DropTable(
                name: "PayEmployeePayrollSetups");

            migrationBuilder.DropTable(
                name: "PayPayrollDetails");

            migrationBuilder.DropTable(
                name: "PaySalaryComponents");

            migrationBuilder.DropTable(
                name: "PaySalaryStructures");

            // Employees go before departments and designations, which they reference.
            migrationBuilder.DropTable(
                name: "HrEmployees");

            migrationBuilder.DropTable(
                name: "PayPayrolls");

            migrationBuilder.DropTable(
                name: "HrDepartments");

            migrationBuilder.DropTable(
                name: "HrDesignations");
        }
    }
}
