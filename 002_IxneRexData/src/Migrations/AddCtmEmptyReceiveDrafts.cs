using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace IxneRex.Data.Migrations
{
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260830143000_AddCtmEmptyReceiveDrafts")]
    public partial class AddCtmEmptyReceiveDrafts : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A draft keeps all its lines as one JSON string in LinesJson; LineCount sits beside
            // it and must be written with it, since there are no detail rows to count.
            migrationBuilder.CreateTable(
                name: "CtmEmptyReceiveDrafts",
                columns: table => new
                {
                    CtmEmptyReceiveDraftId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    DriverUserId = table.Column<long>(type: "bigint", nullable: false),
                    DriverName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DraftDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LinesJson = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LineCount = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    SubmittedRefNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // Only LedgerId gets a foreign key; BranchId and DriverUserId are plain
                    // columns with no reference and no index.
                    table.PrimaryKey("PK_CtmEmptyReceiveDrafts", x => x.CtmEmptyReceiveDraftId);
                    // Cascade: deleting a ledger deletes its drafts, whatever their Status.
                    table.ForeignKey(
                        name: "FK_CtmEmptyReceiveDrafts_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_CtmEmptyReceiveDrafts_LedgerId",
                table: "CtmEmptyReceiveDrafts",
                column: "LedgerId");
        }

        /// <summary>
        /// Dropping the table also drops its index and foreign key, so Down needs nothing else.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "CtmEmptyReceiveDrafts");
        }
    }
}
