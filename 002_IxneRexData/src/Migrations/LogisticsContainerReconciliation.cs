/*
 * An Entity Framework Core migration that adds two standalone tables, shipping lines and vessels,
 * and changes how deleting a logistics container affects the cargo lines that reference it. Up
 * drops the cargo-to-container foreign key, creates both tables, then re-adds the key under the
 * same name with a SetNull delete rule. Down runs the same steps in reverse and restores the key
 * without an explicit delete rule. The key must be dropped before it is re-added in both
 * directions, because the constraint name is reused.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class LogisticsContainerReconciliation : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropped first so it can be re-created below with SetNull, which clears the container on
            // cargo lines when a container is deleted.
            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipmentCargos");

            // The key is generated by SQL Server as an identity starting at 1 and stepping by 1.
            // Rows are soft-deleted through IsDeleted, DeletedOn and DeletedBy, and the user
            // columns record creation and modification. Only ShippingLineName is a required
            // string.
            migrationBuilder.CreateTable(
                name: "LogisticsShippingLines",
                columns: table => new
                {
                    LogisticsShippingLineId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ShippingLineName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ShippingLineCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Phone = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Email = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    // The primary key is the only constraint. BranchId has no foreign key here, so
                    // the table depends on no other table and Down can drop it freely.
                    table.PrimaryKey("PK_LogisticsShippingLines", x => x.LogisticsShippingLineId);
                });

            // ShippingLine is a free-text string column, not a reference to
            // LogisticsShippingLines. The two new tables are therefore unrelated at the database
            // level, and the order in which they are created or dropped does not matter.
            migrationBuilder.CreateTable(
                name: "LogisticsVessels",
                columns: table => new
                {
                    LogisticsVesselId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    VesselName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    VesselCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ImoNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ShippingLine = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_LogisticsVessels", x => x.LogisticsVesselId);
                });

            // With SetNull, deleting a container keeps its cargo lines and clears their
            // LogisticsContainerId, instead of the referencing rows blocking the delete.
            migrationBuilder.AddForeignKey(
                name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipmentCargos",
                column: "LogisticsContainerId",
                principalTable: "LogisticsContainers",
                principalColumn: "LogisticsContainerId",
                onDelete: ReferentialAction.SetNull);
        }

        /// <summary>
        /// Reverses Up step by step, so applying Up and then Down leaves the schema as it was
        /// before.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key has to be removed here so it can be re-added below under the same name with
            // the earlier delete behaviour.
            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipmentCargos");

            // Dropping the table discards any shipping line rows stored since Up ran.
            migrationBuilder.DropTable(
                name: "LogisticsShippingLines");

            // Any vessel rows are lost in the same way.
            migrationBuilder.DropTable(
                name: "LogisticsVessels");

            // No onDelete is given, so EF Core's default of NoAction applies. Deleting a container
            // that cargo lines still reference then fails again rather than clearing the
            // reference.
            migrationBuilder.AddForeignKey(
                name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipmentCargos",
                column: "LogisticsContainerId",
                principalTable: "LogisticsContainers",
                principalColumn: "LogisticsContainerId");
        }
    }
}
