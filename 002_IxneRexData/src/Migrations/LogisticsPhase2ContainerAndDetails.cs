/*
 * Reshapes the logistics schema. The shipment's single container column becomes a customer ledger
 * reference, and shipments gain five optional place fields of up to 200 characters. Import cargos
 * gain an optional destination reference. A new join table links shipments to containers, with a
 * seal number and audit columns. Up drops the old foreign key before renaming, creates columns and
 * the table before indexing them, and adds the new foreign keys last, once their columns exist.
 * Down undoes these steps, dropping constraints before the table, index and columns they depend
 * on.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class LogisticsPhase2ContainerAndDetails : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The single container reference is dropped here; shipments reach their containers through
            // LogisticsShipmentContainers from now on. Renaming keeps the column values as they are.
            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsShipments_LogisticsContainers_LogisticsContainerId",
                table: "LogisticsShipments");

            // The column keeps its position and data but gets a new meaning; the foreign key added
            // at the end of Up points it at AccLedgers instead of LogisticsContainers.
            migrationBuilder.RenameColumn(
                name: "LogisticsContainerId",
                table: "LogisticsShipments",
                newName: "CustomerLedgerId");

            // Renaming the index with the column keeps the name in step with the convention that
            // the reverse rename in Down expects.
            migrationBuilder.RenameIndex(
                name: "IX_LogisticsShipments_LogisticsContainerId",
                table: "LogisticsShipments",
                newName: "IX_LogisticsShipments_CustomerLedgerId");

            // Each of the five place columns is nullable, so existing shipment rows need no
            // default and simply start empty.
            migrationBuilder.AddColumn<string>(
                name: "Origin",
                table: "LogisticsShipments",
                type: "nvarchar(200)",
                maxLength: 200,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PlaceOfDelivery",
                table: "LogisticsShipments",
                type: "nvarchar(200)",
                maxLength: 200,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PlaceOfReceipt",
                table: "LogisticsShipments",
                type: "nvarchar(200)",
                maxLength: 200,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PortOfDischarge",
                table: "LogisticsShipments",
                type: "nvarchar(200)",
                maxLength: 200,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PortOfLoading",
                table: "LogisticsShipments",
                type: "nvarchar(200)",
                maxLength: 200,
                nullable: true);

            // Nullable so existing cargo rows start without a destination; the index and foreign
            // key for it are added further down, after the table work.
            migrationBuilder.AddColumn<long>(
                name: "LogisticsDestinationId",
                table: "LogisticsImportCargos",
                type: "bigint",
                nullable: true);

            // Each row pairs one shipment with one container, so a shipment can hold several
            // containers and a container can appear on several shipments.
            migrationBuilder.CreateTable(
                name: "LogisticsShipmentContainers",
                columns: table => new
                {
                    LogisticsShipmentContainerId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LogisticsShipmentId = table.Column<long>(type: "bigint", nullable: false),
                    LogisticsContainerId = table.Column<long>(type: "bigint", nullable: false),
                    SealNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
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
                    // The identity key (seed 1, step 1) is generated by SQL Server, so inserts
                    // leave LogisticsShipmentContainerId unset.
                    table.PrimaryKey("PK_LogisticsShipmentContainers", x => x.LogisticsShipmentContainerId);
                    // Deleting a container removes every link row that uses it.
                    table.ForeignKey(
                        name: "FK_LogisticsShipmentContainers_LogisticsContainers_LogisticsContainerId",
                        column: x => x.LogisticsContainerId,
                        principalTable: "LogisticsContainers",
                        principalColumn: "LogisticsContainerId",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a shipment likewise removes its link rows; rows flagged IsDeleted
                    // are ordinary rows to SQL Server and are removed too.
                    table.ForeignKey(
                        name: "FK_LogisticsShipmentContainers_LogisticsShipments_LogisticsShipmentId",
                        column: x => x.LogisticsShipmentId,
                        principalTable: "LogisticsShipments",
                        principalColumn: "LogisticsShipmentId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Created before the foreign key at the end of Up, so the constraint has an index for
            // lookups on the new column.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargos_LogisticsDestinationId",
                table: "LogisticsImportCargos",
                column: "LogisticsDestinationId");

            // The composite unique index below leads with LogisticsShipmentId, so lookups and
            // cascades by container alone need this separate index.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipmentContainers_LogisticsContainerId",
                table: "LogisticsShipmentContainers",
                column: "LogisticsContainerId");

            // One shipment cannot list the same container twice; rows flagged IsDeleted still hold
            // their pair, so the same pair cannot be inserted again while such a row exists.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipmentContainers_LogisticsShipmentId_LogisticsContainerId",
                table: "LogisticsShipmentContainers",
                columns: new[] { "LogisticsShipmentId", "LogisticsContainerId" },
                unique: true);

            // SetNull means deleting a destination clears the reference on its cargo rows instead
            // of deleting them.
            migrationBuilder.AddForeignKey(
                name: "FK_LogisticsImportCargos_LogisticsDestinations_LogisticsDestinationId",
                table: "LogisticsImportCargos",
                column: "LogisticsDestinationId",
                principalTable: "LogisticsDestinations",
                principalColumn: "LogisticsDestinationId",
                onDelete: ReferentialAction.SetNull);

            // Restrict blocks deleting a ledger that shipments still reference. Any non-null value
            // carried over by the rename must match an AccLedgerId, or SQL Server rejects this
            // constraint and the migration stops.
            migrationBuilder.AddForeignKey(
                name: "FK_LogisticsShipments_AccLedgers_CustomerLedgerId",
                table: "LogisticsShipments",
                column: "CustomerLedgerId",
                principalTable: "AccLedgers",
                principalColumn: "AccLedgerId",
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both new foreign keys go first, since the index and column they rely on are dropped
            // below.
            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsImportCargos_LogisticsDestinations_LogisticsDestinationId",
                table: "LogisticsImportCargos");

            migrationBuilder.DropForeignKey(
                name: "FK_LogisticsShipments_AccLedgers_CustomerLedgerId",
                table: "LogisticsShipments");

            // Dropping the table also removes its indexes and foreign keys, and every
            // shipment-to-container link and seal number is lost.
            migrationBuilder.DropTable(
                name: "LogisticsShipmentContainers");

            // SQL Server will not drop a column that an index still covers, so the index goes
            // before LogisticsDestinationId is dropped.
            migrationBuilder.DropIndex(
                name: "IX_LogisticsImportCargos_LogisticsDestinationId",
                table: "LogisticsImportCargos");

            // Values in the dropped place columns are discarded and cannot be restored by Up.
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

            // The ledger ids in this column are kept as they are and become container ids again
            // under the old name.
            migrationBuilder.RenameColumn(
                name: "CustomerLedgerId",
                table: "LogisticsShipments",
                newName: "LogisticsContainerId");

            migrationBuilder.RenameIndex(
                name: "IX_LogisticsShipments_CustomerLedgerId",
                table: "LogisticsShipments",
                newName: "IX_LogisticsShipments_LogisticsContainerId");

            // Restored with SetNull, so deleting a container clears the reference on shipments
            // rather than deleting them. Existing values must match a LogisticsContainerId for
            // this constraint to be added.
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
