using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    public partial class LogisticsModule : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "LogisticsCharges");

            migrationBuilder.DropTable(
                name: "LogisticsConfigurations");

            migrationBuilder.DropTable(
                name: "LogisticsFreightRates");

            migrationBuilder.DropTable(
                name: "LogisticsImportCargoDetails");

            migrationBuilder.DropTable(
                name: "LogisticsInwardCargoDetails");

            migrationBuilder.DropTable(
                name: "LogisticsOutwardCargoDetails");

            migrationBuilder.DropTable(
                name: "LogisticsShipmentCargos");

            migrationBuilder.DropTable(
                name: "LogisticsTrackingEvents");

            migrationBuilder.DropTable(
                name: "LogisticsImportCargos");

            migrationBuilder.DropTable(
                name: "LogisticsInwardCargos");

            migrationBuilder.DropTable(
                name: "LogisticsOutwardCargos");

            migrationBuilder.DropTable(
                name: "LogisticsShipments");

            migrationBuilder.DropTable(
                name: "LogisticsContainers");

            migrationBuilder.DropTable(
                name: "LogisticsDestinations");
        }
    }
}
