/*
 * Moves the sales-order schema forward on SQL Server. Up widens InvSalesOrders and
 * InvSalesOrderItems with tax, discount, cancellation and reference columns, links CtmTransactions
 * rows to a sales order and adds two flags to AccSalesConfigurations. It then caps text lengths,
 * raises quantity, rate and tax-rate scale to four places, and builds branch-scoped indexes and
 * foreign keys. Down undoes this in dependency order: keys, then indexes, then columns and types,
 * and finally it restores the old single-column index and keys. Entity Framework Core runs the
 * operations of each method in the order they are written, so that order carries the dependencies.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class SalesOrderModule : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // These keys are re-created at the end with the current delete rules, and the single-column
            // InvSalesOrderId index gives way to the two composite indexes that lead with InvSalesOrderId.
            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrderItems_InvItems_InvItemId",
                table: "InvSalesOrderItems");

            // Dropping a foreign key removes only the constraint. Rows keep their InvUnitId
            // values, and the key added again near the end of Up checks the existing rows afresh
            // when it is created.
            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrderItems_InvUnits_InvUnitId",
                table: "InvSalesOrderItems");

            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrders_AccLedgers_CustomerLedgerId",
                table: "InvSalesOrders");

            // This key is added back at the end without an explicit delete rule, so it takes the
            // NoAction default of AddForeignKey.
            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrders_InvGodowns_InvGodownId",
                table: "InvSalesOrders");

            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId",
                table: "InvSalesOrderItems");

            // Each non-nullable money column carries defaultValue 0m so that SQL Server can add it
            // to a table that already holds orders. Every existing row is filled with 0 instead of
            // the add failing on NOT NULL. decimal(18,2) keeps two places after the point.
            migrationBuilder.AddColumn<decimal>(
                name: "BillDiscountAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // Nullable text and date columns need no default. Orders that already exist read NULL
            // in them until something writes a value.
            migrationBuilder.AddColumn<string>(
                name: "CancellationReason",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "CancelledBy",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            // datetime2 keeps the time of day for the cancellation moment. The DateOnly columns
            // further down map to the SQL date type and hold whole days only.
            migrationBuilder.AddColumn<DateTime>(
                name: "CancelledOn",
                table: "InvSalesOrders",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "CgstAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "CustomerAddress",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            // Being nullable, DueDays stays NULL on existing orders, which is distinct from a
            // stored 0.
            migrationBuilder.AddColumn<int>(
                name: "DueDays",
                table: "InvSalesOrders",
                type: "int",
                nullable: true);

            // These bit flags default to false, so every existing order gets false in
            // EnableBillDiscount, EnableGst, EnableItemDiscount and EnableProductDiscount, and in
            // IsInterState further down.
            migrationBuilder.AddColumn<bool>(
                name: "EnableBillDiscount",
                table: "InvSalesOrders",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableGst",
                table: "InvSalesOrders",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableItemDiscount",
                table: "InvSalesOrders",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "EnableProductDiscount",
                table: "InvSalesOrders",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<DateOnly>(
                name: "ExpectedDeliveryDate",
                table: "InvSalesOrders",
                type: "date",
                nullable: true);

            // CGST, SGST and IGST amounts are three independent non-null columns beside
            // IsInterState. The database adds no check tying which of them may be non-zero to that
            // flag.
            migrationBuilder.AddColumn<decimal>(
                name: "IgstAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<bool>(
                name: "IsInterState",
                table: "InvSalesOrders",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<decimal>(
                name: "ItemDiscountAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "Narration",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "ProductDiscountAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<DateOnly>(
                name: "ReferenceDate",
                table: "InvSalesOrders",
                type: "date",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ReferenceNo",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Representative",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "RoundOffAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "SgstAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<string>(
                name: "ShipToAddress",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true);

            // Stored as a plain int with no constraint. No data is written by this migration, so
            // the column is NULL on every existing row, including orders that are already
            // cancelled.
            migrationBuilder.AddColumn<int>(
                name: "StatusBeforeCancellation",
                table: "InvSalesOrders",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "TaxableAmount",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // The header totals keep two decimal places while line Quantity and DeliveredQuantity
            // move to four below. A sum such as 1.2345 + 2.0001 = 3.2346 is held here as 3.23.
            migrationBuilder.AddColumn<decimal>(
                name: "TotalDeliveredQuantity",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "TotalQuantity",
                table: "InvSalesOrders",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // The line-level tax and discount amounts mirror the header columns. They are non-null
            // with a 0 default, so existing lines start at zero in every one of them.
            migrationBuilder.AddColumn<decimal>(
                name: "CgstAmount",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // A nullable nvarchar(max) column, so existing lines get NULL and the length is not
            // capped.
            migrationBuilder.AddColumn<string>(
                name: "HsnSacCode",
                table: "InvSalesOrderItems",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<decimal>(
                name: "IgstAmount",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "ItemDiscountAmount",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // ItemDiscountPercent keeps two places: 12.5 fits as is, and a percent with more
            // places is reduced to two.
            migrationBuilder.AddColumn<decimal>(
                name: "ItemDiscountPercent",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "LineTotal",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "ProductDiscountAmount",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "ReturnQuantity",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "SgstAmount",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            migrationBuilder.AddColumn<decimal>(
                name: "TaxableAmount",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                defaultValue: 0m);

            // This column is nullable so that existing transactions keep NULL and pass the foreign
            // key added at the end. It is bigint because it must match the type of
            // InvSalesOrders.InvSalesOrderId for that key to be accepted.
            migrationBuilder.AddColumn<long>(
                name: "InvSalesOrderId",
                table: "CtmTransactions",
                type: "bigint",
                nullable: true);

            // Both configuration flags are non-null with a false default, so each existing
            // AccSalesConfigurations row gets false for EnableSalesOrder and SalesOrderRequired.
            migrationBuilder.AddColumn<bool>(
                name: "EnableSalesOrder",
                table: "AccSalesConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "SalesOrderRequired",
                table: "AccSalesConfigurations",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Raising scale from 2 to 4 at precision 18 leaves 14 digits before the point instead
            // of 16, so the largest value falls from 9999999999999999.99 to 99999999999999.9999.
            // The alter fails if an existing value exceeds that range. Values that fit keep their
            // amount, and 5.25 becomes 5.2500.
            migrationBuilder.AlterColumn<decimal>(
                name: "DeliveredQuantity",
                table: "InvSalesOrderItems",
                type: "decimal(18,4)",
                precision: 18,
                scale: 4,
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Shrinking to nvarchar(500) makes the alter fail if any existing description is
            // longer than 500 characters. The column stays NOT NULL as before.
            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "InvSalesOrderItems",
                type: "nvarchar(500)",
                maxLength: 500,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // GstRate gets the same 18,4 change as DeliveredQuantity, so a rate of 2.5 is kept and
            // rates can carry four decimal places.
            migrationBuilder.AlterColumn<decimal>(
                name: "GstRate",
                table: "InvSalesOrderItems",
                type: "decimal(18,4)",
                precision: 18,
                scale: 4,
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // Quantity and Rate follow the same rule, so a line of 0.3333 units at 12.3456 per
            // unit is stored exactly.
            migrationBuilder.AlterColumn<decimal>(
                name: "Quantity",
                table: "InvSalesOrderItems",
                type: "decimal(18,4)",
                precision: 18,
                scale: 4,
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            migrationBuilder.AlterColumn<decimal>(
                name: "Rate",
                table: "InvSalesOrderItems",
                type: "decimal(18,4)",
                precision: 18,
                scale: 4,
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,2)");

            // SQL Server cannot use an nvarchar(max) column as an index key, so OrderNo must be
            // narrowed here, before the unique BranchId/OrderNo index below is created. Any
            // existing order number longer than 50 characters makes this step fail.
            migrationBuilder.AlterColumn<string>(
                name: "OrderNo",
                table: "InvSalesOrders",
                type: "nvarchar(50)",
                maxLength: 50,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)");

            // Only the length changes and NULLs stay allowed. Existing payment terms over 100
            // characters stop the alter.
            migrationBuilder.AlterColumn<string>(
                name: "PaymentTerms",
                table: "InvSalesOrders",
                type: "nvarchar(100)",
                maxLength: 100,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // Remarks follows the same pattern as PaymentTerms, capped at 1000 characters.
            migrationBuilder.AlterColumn<string>(
                name: "Remarks",
                table: "InvSalesOrders",
                type: "nvarchar(1000)",
                maxLength: 1000,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(max)",
                oldNullable: true);

            // This index is created before its foreign key below, since SQL Server does not index
            // a foreign key column on its own. Looking up the transactions of one order can then
            // use it.
            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_InvSalesOrderId",
                table: "CtmTransactions",
                column: "InvSalesOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId_InvItemId",
                table: "InvSalesOrderItems",
                columns: new[] { "InvSalesOrderId", "InvItemId" });

            // The index is unique per order, so two lines of one order cannot share a LineNo.
            // Creating it fails if existing data already holds such a pair, for example order 7
            // with two lines numbered 1.
            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId_LineNo",
                table: "InvSalesOrderItems",
                columns: new[] { "InvSalesOrderId", "LineNo" },
                unique: true);

            // Every InvSalesOrders index leads with BranchId. Each one serves queries filtered by
            // branch and then by customer, date, order number or status, and any of them can serve
            // a filter on BranchId alone.
            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrders_BranchId_CustomerLedgerId",
                table: "InvSalesOrders",
                columns: new[] { "BranchId", "CustomerLedgerId" });

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrders_BranchId_OrderDate",
                table: "InvSalesOrders",
                columns: new[] { "BranchId", "OrderDate" });

            // Order numbers must be unique only within a branch, so the same OrderNo may appear in
            // two branches. Creating the index fails if one branch already has duplicates.
            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrders_BranchId_OrderNo",
                table: "InvSalesOrders",
                columns: new[] { "BranchId", "OrderNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrders_BranchId_Status",
                table: "InvSalesOrders",
                columns: new[] { "BranchId", "Status" });

            // With no onDelete argument this key uses NoAction. The database rejects deleting a
            // sales order that any transaction still references, and rows with a NULL
            // InvSalesOrderId are not checked.
            migrationBuilder.AddForeignKey(
                name: "FK_CtmTransactions_InvSalesOrders_InvSalesOrderId",
                table: "CtmTransactions",
                column: "InvSalesOrderId",
                principalTable: "InvSalesOrders",
                principalColumn: "InvSalesOrderId");

            // Because of Cascade, deleting an InvItems row deletes every order line that
            // references it. The InvUnits key below does the same for units.
            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrderItems_InvItems_InvItemId",
                table: "InvSalesOrderItems",
                column: "InvItemId",
                principalTable: "InvItems",
                principalColumn: "InvItemId",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrderItems_InvUnits_InvUnitId",
                table: "InvSalesOrderItems",
                column: "InvUnitId",
                principalTable: "InvUnits",
                principalColumn: "InvUnitId",
                onDelete: ReferentialAction.Cascade);

            // Because of Cascade, deleting an AccLedgers row deletes every sales order whose
            // CustomerLedgerId points to it.
            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrders_AccLedgers_CustomerLedgerId",
                table: "InvSalesOrders",
                column: "CustomerLedgerId",
                principalTable: "AccLedgers",
                principalColumn: "AccLedgerId",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrders_InvGodowns_InvGodownId",
                table: "InvSalesOrders",
                column: "InvGodownId",
                principalTable: "InvGodowns",
                principalColumn: "InvGodownId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // All foreign keys go first, including the new CtmTransactions key. SQL Server will
            // not drop the CtmTransactions.InvSalesOrderId column further down while a constraint
            // still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_CtmTransactions_InvSalesOrders_InvSalesOrderId",
                table: "CtmTransactions");

            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrderItems_InvItems_InvItemId",
                table: "InvSalesOrderItems");

            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrderItems_InvUnits_InvUnitId",
                table: "InvSalesOrderItems");

            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrders_AccLedgers_CustomerLedgerId",
                table: "InvSalesOrders");

            migrationBuilder.DropForeignKey(
                name: "FK_InvSalesOrders_InvGodowns_InvGodownId",
                table: "InvSalesOrders");

            // Indexes are dropped before their columns and before OrderNo widens back to
            // nvarchar(max). SQL Server refuses both while an index still covers the column.
            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrders_BranchId_CustomerLedgerId",
                table: "InvSalesOrders");

            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrders_BranchId_OrderDate",
                table: "InvSalesOrders");

            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrders_BranchId_OrderNo",
                table: "InvSalesOrders");

            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrders_BranchId_Status",
                table: "InvSalesOrders");

            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId_InvItemId",
                table: "InvSalesOrderItems");

            migrationBuilder.DropIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId_LineNo",
                table: "InvSalesOrderItems");

            migrationBuilder.DropIndex(
                name: "IX_CtmTransactions_InvSalesOrderId",
                table: "CtmTransactions");

            // Dropping these columns discards the totals, tax amounts, cancellation details and
            // references stored in them. Running Up again brings the columns back only as zeros
            // and NULLs.
            migrationBuilder.DropColumn(
                name: "BillDiscountAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "CancellationReason",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "CancelledBy",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "CancelledOn",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "CgstAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "CustomerAddress",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "DueDays",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "EnableBillDiscount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "EnableGst",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "EnableItemDiscount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "EnableProductDiscount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "ExpectedDeliveryDate",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "IgstAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "IsInterState",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "ItemDiscountAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "Narration",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "ProductDiscountAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "ReferenceDate",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "ReferenceNo",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "Representative",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "RoundOffAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "SgstAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "ShipToAddress",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "StatusBeforeCancellation",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "TaxableAmount",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "TotalDeliveredQuantity",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "TotalQuantity",
                table: "InvSalesOrders");

            migrationBuilder.DropColumn(
                name: "CgstAmount",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "HsnSacCode",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "IgstAmount",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "ItemDiscountAmount",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "ItemDiscountPercent",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "LineTotal",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "ProductDiscountAmount",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "ReturnQuantity",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "SgstAmount",
                table: "InvSalesOrderItems");

            migrationBuilder.DropColumn(
                name: "TaxableAmount",
                table: "InvSalesOrderItems");

            // Dropping this column removes every link from a transaction to its sales order. A
            // later Up restores the column as NULL on all rows.
            migrationBuilder.DropColumn(
                name: "InvSalesOrderId",
                table: "CtmTransactions");

            // The two configuration flags are removed along with any values set in them.
            migrationBuilder.DropColumn(
                name: "EnableSalesOrder",
                table: "AccSalesConfigurations");

            migrationBuilder.DropColumn(
                name: "SalesOrderRequired",
                table: "AccSalesConfigurations");

            // Widening back to nvarchar(max) accepts every value the shorter column held, so these
            // text reversals do not fail on existing data.
            migrationBuilder.AlterColumn<string>(
                name: "Remarks",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(1000)",
                oldMaxLength: 1000,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "PaymentTerms",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(100)",
                oldMaxLength: 100,
                oldNullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "OrderNo",
                table: "InvSalesOrders",
                type: "nvarchar(max)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(50)",
                oldMaxLength: 50);

            // Narrowing scale from 4 to 2 reduces stored values to two places, so a Rate of 1.2345
            // becomes 1.23. No value overflows, because 18,2 allows more digits before the point
            // than 18,4.
            migrationBuilder.AlterColumn<decimal>(
                name: "Rate",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,4)",
                oldPrecision: 18,
                oldScale: 4);

            migrationBuilder.AlterColumn<decimal>(
                name: "Quantity",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,4)",
                oldPrecision: 18,
                oldScale: 4);

            migrationBuilder.AlterColumn<decimal>(
                name: "GstRate",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,4)",
                oldPrecision: 18,
                oldScale: 4);

            migrationBuilder.AlterColumn<string>(
                name: "Description",
                table: "InvSalesOrderItems",
                type: "nvarchar(max)",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "nvarchar(500)",
                oldMaxLength: 500);

            migrationBuilder.AlterColumn<decimal>(
                name: "DeliveredQuantity",
                table: "InvSalesOrderItems",
                type: "decimal(18,2)",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "decimal(18,4)",
                oldPrecision: 18,
                oldScale: 4);

            // This restores the single-column index that Up removed, once the composite indexes
            // leading with InvSalesOrderId are gone.
            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId",
                table: "InvSalesOrderItems",
                column: "InvSalesOrderId");

            // The four keys come back with the same delete rules Up gave them, so rows must again
            // satisfy each constraint when it is added.
            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrderItems_InvItems_InvItemId",
                table: "InvSalesOrderItems",
                column: "InvItemId",
                principalTable: "InvItems",
                principalColumn: "InvItemId",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrderItems_InvUnits_InvUnitId",
                table: "InvSalesOrderItems",
                column: "InvUnitId",
                principalTable: "InvUnits",
                principalColumn: "InvUnitId",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrders_AccLedgers_CustomerLedgerId",
                table: "InvSalesOrders",
                column: "CustomerLedgerId",
                principalTable: "AccLedgers",
                principalColumn: "AccLedgerId",
                onDelete: ReferentialAction.Cascade);

            // Spelling out NoAction here gives the same rule that Up obtained by leaving onDelete
            // out.
            migrationBuilder.AddForeignKey(
                name: "FK_InvSalesOrders_InvGodowns_InvGodownId",
                table: "InvSalesOrders",
                column: "InvGodownId",
                principalTable: "InvGodowns",
                principalColumn: "InvGodownId",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
