using Microsoft.EntityFrameworkCore.Migrations;

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddDriverGpsTracking : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these tables deletes every stored GPS event and tracking session; rolling
            // back discards that data permanently.
            migrationBuilder.DropTable(
                name: "DriverLocationEvents");

            migrationBuilder.DropTable(
                name: "DriverTrackingSessions");
        }
    }
}
