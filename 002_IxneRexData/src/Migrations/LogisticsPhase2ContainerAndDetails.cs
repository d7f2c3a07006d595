using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class LogisticsPhase2ContainerAndDetails : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Foreign keys are dropped first because SQL Server will not drop an index or column
            // that a constraint still references.
            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsImportCargos_LogisticsDestinations_LogisticsDestinationId",
                table: "LogisticsImportCargos");

            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsShipments_AccLedgers_CustomerLedgerId",
                table: "LogisticsShipments");

            // Dropping the join table removes every shipment-to-container link it held; only the
            // single container reference restored below remains.
            migrationBuilder.DropTable(
                name: "LogisticsShipmentContainers");

            // The index must go before its LogisticsDestinationId column is dropped.
            migrationBuilder.DropIndex(
                name: "IX_LogisticsImportCargos_LogisticsDestinationId",
                table: "LogisticsImportCargos");

            migrationBuilder.DropColumn(
                name: "Origin",
                table: "LogisticsShipments");

            migrationBuilder.DropColumn(
                name: "PlaceOfDelivery",
                table: "LogisticsShipments");

            migrationBuilder.DropColumn(
                name: "PlaceOfReceipt",
                table: "LogisticsShipments");

            migrationBuilder.DropColumn(
                name: "PortOfDischarge",
                table: "LogisticsShipments");

            migrationBuilder.DropColumn(
                name: "PortOfLoading",
                table: "LogisticsShipments");

            migrationBuilder.DropColumn(
                name: "LogisticsDestinationId",
                table: "LogisticsImportCargos");

            // Renaming keeps the column's existing values, so each shipment's CustomerLedgerId
            // value becomes its LogisticsContainerId value; no data is converted here.
            migrationBuilder.RenameColumn(
                name: "CustomerLedgerId",
                table: "LogisticsShipments",
                newName: "LogisticsContainerId");

            migrationBuilder.RenameIndex(
                name: "IX_LogisticsShipments_CustomerLedgerId",
                table: "LogisticsShipments",
                newName: "IX_LogisticsShipments_LogisticsContainerId");

            // SetNull means deleting a container clears the reference on its shipments instead of
            // deleting them.
            migrationBuilder.AddForeignKey(
                name: "FK_LogisticsShipments_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipments",
                column: "LogisticsContainerId",
                principalTable: "LogisticsContainers",
                principalColumn: "LogisticsContainerId",
                onDelete: ReferentialAction.SetNull);
        }
    }
}
