/*
 * Adds currency code and symbol columns to the AdmCompanies table when the migration is applied,
 * and drops both again when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using IxneRex.Data.Context;

namespace IxneRex.Data.Migrations;

public partial class AddCompanyCurrency : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Existing rows take the default, so a non-null column can be added to a table that
        // already has data.
        migrationBuilder.AddColumn<string>(
            name: "CurrencyCode",
            table: "AdmCompanies",
            type: "nvarchar(3)",
            maxLength: 3,
            nullable: false,
            defaultValue: "INR");
        migrationBuilder.AddColumn<string>(
            name: "CurrencySymbol",
            table: "AdmCompanies",
            type: "nvarchar(8)",
            maxLength: 8,
            nullable: false,
            defaultValue: "₹");
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the columns discards any stored values.
        migrationBuilder.DropColumn(name: "CurrencyCode", table: "AdmCompanies");
        migrationBuilder.DropColumn(name: "CurrencySymbol", table: "AdmCompanies");
    }
}
