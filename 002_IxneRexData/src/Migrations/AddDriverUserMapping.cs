/*
 * Links vehicles and vehicle loads to users as optional drivers, adds a required system-user flag
 * to users, and undoes both on rollback. Up adds the columns first, then indexes them, then adds
 * foreign keys, and finally flags one existing user through raw SQL. Down removes the foreign keys
 * before the indexes and columns they sit on.
 */
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260825043653_AddDriverUserMapping")]
    public partial class AddDriverUserMapping : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing vehicles and loads stay valid without a driver.
            migrationBuilder.AddColumn<long>(
                name: "DefaultDriverUserId",
                table: "CtmVehicles",
                type: "bigint",
                nullable: true);

            migrationBuilder.AddColumn<long>(
                name: "DriverUserId",
                table: "CtmVehicleLoads",
                type: "bigint",
                nullable: true);

            // A non-null column added to a table that already has rows needs a default, so every
            // existing user starts at false. The raw update at the end of Up then raises the flag
            // to 1 only where the login name matches; if no row matches, nothing changes and no
            // error occurs.
            migrationBuilder.AddColumn<bool>(
                name: "IsSystemUser",
                table: "AdmUsers",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicles_DefaultDriverUserId",
                table: "CtmVehicles",
                column: "DefaultDriverUserId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoads_DriverUserId",
                table: "CtmVehicleLoads",
                column: "DriverUserId");

            // SetNull only works because the column is nullable. Deleting a user clears the driver
            // on that user's loads rather than blocking the delete or removing the loads.
            migrationBuilder.AddForeignKey(
                name: "FK_CtmVehicleLoads_AdmUsers_DriverUserId",
                table: "CtmVehicleLoads",
                column: "DriverUserId",
                principalTable: "AdmUsers",
                principalColumn: "UserId",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_CtmVehicles_AdmUsers_DefaultDriverUserId",
                table: "CtmVehicles",
                column: "DefaultDriverUserId",
                principalTable: "AdmUsers",
                principalColumn: "UserId",
                onDelete: ReferentialAction.SetNull);

            // SuperAdmin flag'ini mevcut sistem kullanıcısına mühürle
            migrationBuilder.Sql(
                "UPDATE AdmUsers SET IsSystemUser = 1 WHERE LoginName = 'systemowner'");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys go first, since a column cannot be dropped while a constraint still
            // uses it.
            migrationBuilder.DropForeignKey(
                name: "FK_CtmVehicleLoads_AdmUsers_DriverUserId",
                table: "CtmVehicleLoads");

            migrationBuilder.DropForeignKey(
                name: "FK_CtmVehicles_AdmUsers_DefaultDriverUserId",
                table: "CtmVehicles");

            // The indexes must also go before their columns.
            migrationBuilder.DropIndex(
                name: "IX_CtmVehicles_DefaultDriverUserId",
                table: "CtmVehicles");

            migrationBuilder.DropIndex(
                name: "IX_CtmVehicleLoads_DriverUserId",
                table: "CtmVehicleLoads");

            migrationBuilder.DropColumn(
                name: "DefaultDriverUserId",
                table: "CtmVehicles");

            migrationBuilder.DropColumn(
                name: "DriverUserId",
                table: "CtmVehicleLoads");

            // The flag values set in Up are lost with this column.
            migrationBuilder.DropColumn(
                name: "IsSystemUser",
                table: "AdmUsers");
        }
    }
}
