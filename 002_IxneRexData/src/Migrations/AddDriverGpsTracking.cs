/*
 * Adds storage for driver GPS tracking as an Entity Framework Core migration. Up creates a table
 * of location events and a table of tracking sessions, then three indexes over them, and Down
 * drops both tables. The event's SessionId column has the same 64-character limit as the session's
 * Id column. No foreign key links the two tables, so neither table depends on the other when it is
 * created or dropped.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddDriverGpsTracking : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every coordinate and motion column is nullable, so an event row can be stored
            // without a position fix; SessionId, Status, Resource and both timestamps are
            // required.
            migrationBuilder.CreateTable(
                name: "DriverLocationEvents",
                columns: table => new
                {
                    UserId = table.Column<long>(type: "bigint", nullable: false),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EventId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    SessionId = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    Status = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: false),
                    Resource = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    CapturedAt = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    ReceivedAt = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    Latitude = table.Column<double>(type: "float", nullable: true),
                    Longitude = table.Column<double>(type: "float", nullable: true),
                    Accuracy = table.Column<double>(type: "float", nullable: true),
                    Speed = table.Column<double>(type: "float", nullable: true),
                    Heading = table.Column<double>(type: "float", nullable: true),
                    Reference = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    RequestHash = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: true),
                    ResponseJson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ResponseStatus = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key order puts all events for one branch and user next to each other.
                    // EventId only has to be unique within that branch and user, so inserting the
                    // same EventId twice for the same pair fails, while the same EventId under
                    // another user is accepted.
                    table.PrimaryKey("PK_DriverLocationEvents", x => new { x.BranchId, x.UserId, x.EventId });
                });

            // The Id is a caller-supplied string of up to 64 characters, not a generated number.
            migrationBuilder.CreateTable(
                name: "DriverTrackingSessions",
                columns: table => new
                {
                    Id = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    UserId = table.Column<long>(type: "bigint", nullable: false),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    StartedAt = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    ExpiresAt = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DriverTrackingSessions", x => x.Id);
                });

            // Because of the column order, this index serves queries that filter on branch and
            // user and then range over or sort by capture time; a query on CapturedAt alone cannot
            // seek with it.
            migrationBuilder.CreateIndex(
                name: "IX_DriverLocationEvents_BranchId_UserId_CapturedAt",
                table: "DriverLocationEvents",
                columns: new[] { "BranchId", "UserId", "CapturedAt" });

            // This index serves reading one session's events in capture order.
            migrationBuilder.CreateIndex(
                name: "IX_DriverLocationEvents_SessionId_CapturedAt",
                table: "DriverLocationEvents",
                columns: new[] { "SessionId", "CapturedAt" });

            // This index serves looking up a user's sessions within a branch by start time, for
            // example to find the most recent one.
            migrationBuilder.CreateIndex(
                name: "IX_DriverTrackingSessions_BranchId_UserId_StartedAt",
                table: "DriverTrackingSessions",
                columns: new[] { "BranchId", "UserId", "StartedAt" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table also drops its indexes, so Down needs no DropIndex calls.
            migrationBuilder.DropTable(
                name: "DriverLocationEvents");

            migrationBuilder.DropTable(
                name: "DriverTrackingSessions");
        }
    }
}
