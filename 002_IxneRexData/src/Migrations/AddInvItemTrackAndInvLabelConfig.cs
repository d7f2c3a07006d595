/*
 * Adds two inventory tables to the ErpDbContext schema. InvLabelConfigs holds per-branch label
 * layout settings: size, printer, gaps, margins, which fields to print and a symbol type.
 * InvItemTracks holds one row per tracked unit of an inventory item, with its TrackId, optional
 * serial, batch and expiry data, godown, status and an optional purchase link. Both tables carry
 * an IsDeleted flag with deletion and create/modify audit columns. InvItemTracks has foreign keys
 * to InvGodowns, InvItems and accpurchase, so those tables must exist before Up runs.
 */
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260829183000_AddInvItemTrackAndInvLabelConfig")]
    public partial class AddInvItemTrackAndInvLabelConfig : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The millimetre columns are decimal(18,2), so they keep two decimal places: a 50.5 mm
            // width stores exactly. Orientation and SymbolType are plain int columns, so the
            // database does not restrict their values.
            migrationBuilder.CreateTable(
                name: "InvLabelConfigs",
                columns: table => new
                {
                    InvLabelConfigId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LabelWidthMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LabelHeightMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    PrinterName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PrinterType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PaperSize = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Orientation = table.Column<int>(type: "int", nullable: false),
                    LabelsPerRow = table.Column<int>(type: "int", nullable: false),
                    HorizontalGapMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    VerticalGapMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LeftMarginMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    RightMarginMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TopMarginMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BottomMarginMm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ShowProductName = table.Column<bool>(type: "bit", nullable: false),
                    ShowProductCode = table.Column<bool>(type: "bit", nullable: false),
                    ShowPurchaseRef = table.Column<bool>(type: "bit", nullable: false),
                    ShowTrackId = table.Column<bool>(type: "bit", nullable: false),
                    SymbolType = table.Column<int>(type: "int", nullable: false),
                    PayloadIsTrackId = table.Column<bool>(type: "bit", nullable: false),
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
                    // The primary key is the only constraint on this table: BranchId has no
                    // foreign key or unique index, so a branch can have any number of config rows.
                    table.PrimaryKey("PK_InvLabelConfigs", x => x.InvLabelConfigId);
                });

            // Created after InvLabelConfigs but independent of it. TrackId is required and limited
            // to 50 characters, and QrPayload and Remarks to 500. TrackLevel and Status are plain
            // ints with no database check on their values.
            migrationBuilder.CreateTable(
                name: "InvItemTracks",
                columns: table => new
                {
                    InvItemTrackId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    TrackLevel = table.Column<int>(type: "int", nullable: false),
                    TrackId = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    SerialNo = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    BatchNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    ExpiryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    AccPurchaseId = table.Column<long>(type: "bigint", nullable: true),
                    QrPayload = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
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
                    // InvItemTrackId is an identity column that starts at 1 and steps by 1, so
                    // inserts must not supply it.
                    table.PrimaryKey("PK_InvItemTracks", x => x.InvItemTrackId);
                    // Restrict blocks deleting a godown while any track row points at it. A row
                    // with IsDeleted set still counts, because that flag does not remove the row.
                    table.ForeignKey(
                        name: "FK_InvItemTracks_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    // Same Restrict rule for items: an InvItems row can't be deleted while track
                    // rows reference it.
                    table.ForeignKey(
                        name: "FK_InvItemTracks_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    // AccPurchaseId is nullable, so when the referenced accpurchase row is
                    // deleted, the track row stays and its purchase link becomes null.
                    table.ForeignKey(
                        name: "FK_InvItemTracks_accpurchase_AccPurchaseId",
                        column: x => x.AccPurchaseId,
                        principalTable: "accpurchase",
                        principalColumn: "AccPurchaseId",
                        onDelete: ReferentialAction.SetNull);
                });

            // Indexes the purchase foreign key so that finding tracks by purchase, and the SetNull
            // update on purchase delete, don't need a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_InvItemTracks_AccPurchaseId",
                table: "InvItemTracks",
                column: "AccPurchaseId");

            // Supports queries that filter by branch, then item, then status, in that leading
            // order. A filter on InvItemId without BranchId can't seek on it.
            migrationBuilder.CreateIndex(
                name: "IX_InvItemTracks_BranchId_InvItemId_Status",
                table: "InvItemTracks",
                columns: new[] { "BranchId", "InvItemId", "Status" });

            // A TrackId can't repeat within a branch but may repeat across branches. IsDeleted is
            // not part of the key, so a soft-deleted row still reserves its TrackId, and an insert
            // that duplicates one fails.
            migrationBuilder.CreateIndex(
                name: "IX_InvItemTracks_BranchId_TrackId",
                table: "InvItemTracks",
                columns: new[] { "BranchId", "TrackId" },
                unique: true);

            // Indexes the godown foreign key, so the Restrict check when a godown is deleted, and
            // lookups of tracks by godown, can seek.
            migrationBuilder.CreateIndex(
                name: "IX_InvItemTracks_InvGodownId",
                table: "InvItemTracks",
                column: "InvGodownId");

            // Needed apart from the composite index, because that index leads with BranchId and
            // can't serve lookups by item alone, such as the Restrict check on item delete.
            migrationBuilder.CreateIndex(
                name: "IX_InvItemTracks_InvItemId",
                table: "InvItemTracks",
                column: "InvItemId");
        }
    }
}
