using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace IxneRex.Data.Migrations
{
    public partial class AddGlobalConfigAndTallyIntegrationHistory : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AdmGlobalConfiguration");

            migrationBuilder.DropTable(
                name: "AdmTallyIntegrationHistory");
        }
    }
}
