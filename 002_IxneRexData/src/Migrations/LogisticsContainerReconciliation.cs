using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class LogisticsContainerReconciliation : Migration
    {
        /// <summary>
        /// Reverts the migration: drops the cargo-to-container key, removes the shipping line and
        /// vessel tables, then re-adds that key without the cascade options.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first so it can be re-created below with no onUpdate or onDelete behaviour.
            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipmentCargos");

            migrationBuilder.DropTable(
                name: "LogisticsShippingLines");

            migrationBuilder.DropTable(
                name: "LogisticsVessels");

            // No referential action is given, so SQL Server applies NO ACTION on update and
            // delete.
            migrationBuilder.AddForeignKey(
                name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipmentCargos",
                column: "LogisticsContainerId",
                principalTable: "LogisticsContainers",
                principalColumn: "LogisticsContainerId");
        }
    }
}
