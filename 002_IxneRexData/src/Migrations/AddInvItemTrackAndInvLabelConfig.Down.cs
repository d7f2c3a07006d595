/*
 * Reverts the migration by dropping both tables that Up creates; SQL Server's DROP TABLE also
 * removes each table's indexes and foreign keys.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace IxneRex.Data.Migrations;

/// <inheritdoc />
public partial class AddInvItemTrackAndInvLabelConfig : Migration
{
    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            name: "InvItemTracks");

        migrationBuilder.DropTable(
            name: "InvLabelConfigs");
    }
}
