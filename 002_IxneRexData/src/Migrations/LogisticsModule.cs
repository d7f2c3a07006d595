using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    [DbContext(typeof(ErpDbContext))]
    [Migration("20260826110000_LogisticsModule")]
    public partial class LogisticsModule : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Shipments start with a single LogisticsContainerId reference; LogisticsPhase2ContainerAndDetails
            // turns it into CustomerLedgerId and moves containers to LogisticsShipmentContainers.
            migrationBuilder.CreateTable(
                name: "LogisticsConfigurations",
                columns: table => new
                {
                    LogisticsConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: true),
                    AutoGenerateNumbers = table.Column<bool>(type: "bit", nullable: false),
                    EnableConsolidation = table.Column<bool>(type: "bit", nullable: false),
                    EnableTracking = table.Column<bool>(type: "bit", nullable: false),
                    RequireContainerForSea = table.Column<bool>(type: "bit", nullable: false),
                    RequireContainerForAir = table.Column<bool>(type: "bit", nullable: false),
                    RequireContainerForRoad = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    // BranchId is nullable here, unlike every other logistics table, and no index
                    // limits a branch to one configuration row, so a lookup has to cope with none
                    // or several.
                    table.PrimaryKey("PK_LogisticsConfigurations", x => x.LogisticsConfigurationId);
                });

            // Tables are created parents first: containers and destinations come before the
            // shipments, allocations and cargos whose foreign keys point at them. Creating a
            // dependant first would fail.
            migrationBuilder.CreateTable(
                name: "LogisticsContainers",
                columns: table => new
                {
                    LogisticsContainerId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ContainerNumber = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    ContainerType = table.Column<int>(type: "int", nullable: false),
                    ShippingLine = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    SealNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    CurrentLocation = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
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
                    // ContainerNumber is capped at 20 characters, and through the unique index
                    // below it may repeat across branches but not within one.
                    table.PrimaryKey("PK_LogisticsContainers", x => x.LogisticsContainerId);
                });

            // DestinationCode and DestinationName are nvarchar(max), which SQL Server cannot use
            // as index key columns, so the schema enforces no uniqueness on them.
            migrationBuilder.CreateTable(
                name: "LogisticsDestinations",
                columns: table => new
                {
                    LogisticsDestinationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    DestinationCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DestinationName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Country = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PortCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AirportCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Destinations must exist before inward cargos, shipments and outward cargos,
                    // which all reference LogisticsDestinationId.
                    table.PrimaryKey("PK_LogisticsDestinations", x => x.LogisticsDestinationId);
                });

            // Freight rates stand alone: Destination is free text with no foreign key to
            // LogisticsDestinations, and nothing in the schema stops two rates from having
            // overlapping effective dates.
            migrationBuilder.CreateTable(
                name: "LogisticsFreightRates",
                columns: table => new
                {
                    LogisticsFreightRateId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Destination = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Direction = table.Column<int>(type: "int", nullable: false),
                    TransportMode = table.Column<int>(type: "int", nullable: false),
                    Basis = table.Column<int>(type: "int", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Currency = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MinimumCharge = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    EffectiveFrom = table.Column<DateOnly>(type: "date", nullable: false),
                    EffectiveTo = table.Column<DateOnly>(type: "date", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false),
                    DeletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeletedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreated = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserCreatedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    UserModified = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserModifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Rate and MinimumCharge are decimal(18,2), so a rate of 12.345 cannot be
                    // stored exactly; EffectiveFrom is required and EffectiveTo is nullable.
                    table.PrimaryKey("PK_LogisticsFreightRates", x => x.LogisticsFreightRateId);
                });

            // Import cargos carry length limits on their text columns, unlike inward and outward
            // cargos. The 30-character ImportCargoNo lets it be a key of the unique index below.
            migrationBuilder.CreateTable(
                name: "LogisticsImportCargos",
                columns: table => new
                {
                    LogisticsImportCargoId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ImportCargoNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    ImportDate = table.Column<DateOnly>(type: "date", nullable: false),
                    TransportMode = table.Column<int>(type: "int", nullable: false),
                    ImporterLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    SupplierLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    ConsigneeLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    CargoDescription = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    Origin = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    Destination = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    PackageType = table.Column<int>(type: "int", nullable: false),
                    NumberOfPackages = table.Column<int>(type: "int", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ActualWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ChargableWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Cbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ContainerNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    ContainerType = table.Column<int>(type: "int", nullable: true),
                    SealNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    ShippingLine = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Vessel = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Voyage = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    FlightNumber = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Airline = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    BillOfLading = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    AirWaybill = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    LrNumber = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Eta = table.Column<DateOnly>(type: "date", nullable: true),
                    ActualArrival = table.Column<DateOnly>(type: "date", nullable: true),
                    ClearanceResponsibility = table.Column<int>(type: "int", nullable: false),
                    ClearanceStatus = table.Column<int>(type: "int", nullable: false),
                    CustomsReference = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ClearanceDate = table.Column<DateOnly>(type: "date", nullable: true),
                    TransporterLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    VehicleNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    ExpectedDeliveryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    ActualDeliveryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    ProofOfDeliveryReceived = table.Column<bool>(type: "bit", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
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
                    // All four ledger keys use Restrict, so a ledger still named as importer,
                    // supplier, consignee or transporter on any import cargo cannot be deleted.
                    table.PrimaryKey("PK_LogisticsImportCargos", x => x.LogisticsImportCargoId);
                    // SQL Server rejects several cascading paths from one table to the same parent
                    // table, so at most one of these ledger keys could cascade.
                    table.ForeignKey(
                        name: "FK_LogisticsImportCargos_AccLedgers_ConsigneeLedgerId",
                        column: x => x.ConsigneeLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LogisticsImportCargos_AccLedgers_ImporterLedgerId",
                        column: x => x.ImporterLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LogisticsImportCargos_AccLedgers_SupplierLedgerId",
                        column: x => x.SupplierLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LogisticsImportCargos_AccLedgers_TransporterLedgerId",
                        column: x => x.TransporterLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                });

            // InwardCargoNo is nvarchar(max), so unlike import cargos and shipments it has no
            // unique index. InvItemId and InvGodownId have no foreign key in this migration.
            migrationBuilder.CreateTable(
                name: "LogisticsInwardCargos",
                columns: table => new
                {
                    LogisticsInwardCargoId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    InwardCargoNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    InwardDate = table.Column<DateOnly>(type: "date", nullable: false),
                    Direction = table.Column<int>(type: "int", nullable: false),
                    TransportMode = table.Column<int>(type: "int", nullable: false),
                    CustomerLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ConsignorLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    ConsigneeLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    CargoDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InvItemId = table.Column<long>(type: "bigint", nullable: true),
                    PackageType = table.Column<int>(type: "int", nullable: false),
                    NumberOfPackages = table.Column<int>(type: "int", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ActualWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ChargableWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Cbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Origin = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Destination = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LogisticsDestinationId = table.Column<long>(type: "bigint", nullable: true),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: true),
                    VehicleNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TransporterName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ShipmentReference = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContainerNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContainerType = table.Column<int>(type: "int", nullable: true),
                    SealNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ShippingLine = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Vessel = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Voyage = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FlightNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Airline = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BillOfLading = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AirWaybill = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LrNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Etd = table.Column<DateOnly>(type: "date", nullable: true),
                    Eta = table.Column<DateOnly>(type: "date", nullable: true),
                    InwardFreightCost = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    InwardFreightBasis = table.Column<int>(type: "int", nullable: false),
                    InwardFreightRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    // Of the three ledger keys only CustomerLedgerId cascades. Consignor and
                    // consignee get SQL Server's default No Action, which also blocks deleting a
                    // ledger still referenced.
                    table.PrimaryKey("PK_LogisticsInwardCargos", x => x.LogisticsInwardCargoId);
                    table.ForeignKey(
                        name: "FK_LogisticsInwardCargos_AccLedgers_ConsigneeLedgerId",
                        column: x => x.ConsigneeLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_LogisticsInwardCargos_AccLedgers_ConsignorLedgerId",
                        column: x => x.ConsignorLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    // Deleting a customer ledger deletes its inward cargos. The whole delete fails
                    // if an allocation, outward line, charge or tracking event still points at one
                    // of them.
                    table.ForeignKey(
                        name: "FK_LogisticsInwardCargos_AccLedgers_CustomerLedgerId",
                        column: x => x.CustomerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    // No delete action, so a destination in use by an inward cargo cannot be
                    // deleted. Shipments below use SetNull instead.
                    table.ForeignKey(
                        name: "FK_LogisticsInwardCargos_LogisticsDestinations_LogisticsDestinationId",
                        column: x => x.LogisticsDestinationId,
                        principalTable: "LogisticsDestinations",
                        principalColumn: "LogisticsDestinationId");
                });

            // Shipments follow containers and destinations and come before outward cargos,
            // allocations, charges and tracking events, which all point at LogisticsShipmentId.
            migrationBuilder.CreateTable(
                name: "LogisticsShipments",
                columns: table => new
                {
                    LogisticsShipmentId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ShipmentNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    ShipmentDate = table.Column<DateOnly>(type: "date", nullable: false),
                    Direction = table.Column<int>(type: "int", nullable: false),
                    TransportMode = table.Column<int>(type: "int", nullable: false),
                    LogisticsDestinationId = table.Column<long>(type: "bigint", nullable: true),
                    Destination = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    LogisticsContainerId = table.Column<long>(type: "bigint", nullable: true),
                    ShippingLine = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Vessel = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    Voyage = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    FlightNumber = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Airline = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    BillOfLading = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    AirWaybill = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BookingReference = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Etd = table.Column<DateOnly>(type: "date", nullable: true),
                    Eta = table.Column<DateOnly>(type: "date", nullable: true),
                    ActualDeparture = table.Column<DateOnly>(type: "date", nullable: true),
                    ActualArrival = table.Column<DateOnly>(type: "date", nullable: true),
                    TotalWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalCbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalPackages = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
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
                    // ShipmentNo is capped at 30 characters and is a key of the branch-scoped
                    // unique index below.
                    table.PrimaryKey("PK_LogisticsShipments", x => x.LogisticsShipmentId);
                    // SetNull: deleting a container clears it on the shipment instead of blocking
                    // the delete or removing the shipment.
                    table.ForeignKey(
                        name: "FK_LogisticsShipments_LogisticsContainers_LogisticsContainerId",
                        column: x => x.LogisticsContainerId,
                        principalTable: "LogisticsContainers",
                        principalColumn: "LogisticsContainerId",
                        onDelete: ReferentialAction.SetNull);
                    // The same SetNull rule applies to destinations; the free-text Destination
                    // column keeps its value when the link is cleared.
                    table.ForeignKey(
                        name: "FK_LogisticsShipments_LogisticsDestinations_LogisticsDestinationId",
                        column: x => x.LogisticsDestinationId,
                        principalTable: "LogisticsDestinations",
                        principalColumn: "LogisticsDestinationId",
                        onDelete: ReferentialAction.SetNull);
                });

            // Detail tables are created only after their header tables exist, since each detail
            // table's foreign key targets its header.
            migrationBuilder.CreateTable(
                name: "LogisticsImportCargoDetails",
                columns: table => new
                {
                    LogisticsImportCargoDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LogisticsImportCargoId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    CargoDescription = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: true),
                    PackageType = table.Column<int>(type: "int", nullable: false),
                    NumberOfPackages = table.Column<int>(type: "int", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ActualWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Cbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    // LineNo is a plain int with no unique index, so two lines of one cargo can
                    // share a number at the database level.
                    table.PrimaryKey("PK_LogisticsImportCargoDetails", x => x.LogisticsImportCargoDetailId);
                    // Cascade removes the lines only when the header row is physically deleted;
                    // setting IsDeleted on the header leaves its lines as they are.
                    table.ForeignKey(
                        name: "FK_LogisticsImportCargoDetails_LogisticsImportCargos_LogisticsImportCargoId",
                        column: x => x.LogisticsImportCargoId,
                        principalTable: "LogisticsImportCargos",
                        principalColumn: "LogisticsImportCargoId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Inward lines add a Marks column that import and outward lines lack, and their
            // descriptions are nvarchar(max) with no length cap.
            migrationBuilder.CreateTable(
                name: "LogisticsInwardCargoDetails",
                columns: table => new
                {
                    LogisticsInwardCargoDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LogisticsInwardCargoId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    CargoDescription = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: true),
                    PackageType = table.Column<int>(type: "int", nullable: false),
                    NumberOfPackages = table.Column<int>(type: "int", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ActualWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Cbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Marks = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    // Weights, quantities and CBM are decimal(18,2) throughout this migration, so
                    // a CBM of 0.125 cannot be stored exactly.
                    table.PrimaryKey("PK_LogisticsInwardCargoDetails", x => x.LogisticsInwardCargoDetailId);
                    // Physically deleting an inward cargo removes these lines too. It does so only
                    // if no allocation, outward line, charge or tracking event still references
                    // that cargo.
                    table.ForeignKey(
                        name: "FK_LogisticsInwardCargoDetails_LogisticsInwardCargos_LogisticsInwardCargoId",
                        column: x => x.LogisticsInwardCargoId,
                        principalTable: "LogisticsInwardCargos",
                        principalColumn: "LogisticsInwardCargoId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Outward cargos come after shipments because LogisticsShipmentId references them.
            // OutwardCargoNo is nvarchar(max) and has no unique index.
            migrationBuilder.CreateTable(
                name: "LogisticsOutwardCargos",
                columns: table => new
                {
                    LogisticsOutwardCargoId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    OutwardCargoNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    OutwardDate = table.Column<DateOnly>(type: "date", nullable: false),
                    Direction = table.Column<int>(type: "int", nullable: false),
                    TransportMode = table.Column<int>(type: "int", nullable: false),
                    LogisticsShipmentId = table.Column<long>(type: "bigint", nullable: true),
                    Destination = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LogisticsDestinationId = table.Column<long>(type: "bigint", nullable: true),
                    CustomerLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    CargoDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PackageType = table.Column<int>(type: "int", nullable: false),
                    NumberOfPackages = table.Column<int>(type: "int", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ActualWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ChargableWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Cbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    VehicleNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TransporterName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OutwardFreightRevenue = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OutwardFreightBasis = table.Column<int>(type: "int", nullable: false),
                    OutwardFreightRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_LogisticsOutwardCargos", x => x.LogisticsOutwardCargoId);
                    // CustomerLedgerId is the only ledger key on outward cargos and it cascades.
                    // Deleting the ledger removes its outward cargos and their lines, unless a
                    // charge or tracking event still points at one.
                    table.ForeignKey(
                        name: "FK_LogisticsOutwardCargos_AccLedgers_CustomerLedgerId",
                        column: x => x.CustomerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    // No delete action, so a destination in use by an outward cargo cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_LogisticsOutwardCargos_LogisticsDestinations_LogisticsDestinationId",
                        column: x => x.LogisticsDestinationId,
                        principalTable: "LogisticsDestinations",
                        principalColumn: "LogisticsDestinationId");
                    // No delete action: a shipment still linked from an outward cargo cannot be
                    // deleted until the link is cleared.
                    table.ForeignKey(
                        name: "FK_LogisticsOutwardCargos_LogisticsShipments_LogisticsShipmentId",
                        column: x => x.LogisticsShipmentId,
                        principalTable: "LogisticsShipments",
                        principalColumn: "LogisticsShipmentId");
                });

            // Link rows between a shipment and an inward cargo, with an optional container. Each
            // row stores its own allocated weight, CBM and packages.
            migrationBuilder.CreateTable(
                name: "LogisticsShipmentCargos",
                columns: table => new
                {
                    LogisticsShipmentCargoId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LogisticsShipmentId = table.Column<long>(type: "bigint", nullable: false),
                    LogisticsInwardCargoId = table.Column<long>(type: "bigint", nullable: false),
                    LogisticsContainerId = table.Column<long>(type: "bigint", nullable: true),
                    AllocatedWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    AllocatedCbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    AllocatedPackages = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_LogisticsShipmentCargos", x => x.LogisticsShipmentCargoId);
                    // Unlike the SetNull on shipments, this key has no delete action, so a
                    // container used in any allocation cannot be deleted.
                    table.ForeignKey(
                        name: "FK_LogisticsShipmentCargos_LogisticsContainers_LogisticsContainerId",
                        column: x => x.LogisticsContainerId,
                        principalTable: "LogisticsContainers",
                        principalColumn: "LogisticsContainerId");
                    // Restrict on the inward side and Cascade on the shipment side: deleting a
                    // shipment drops its allocations, while an inward cargo with allocations
                    // cannot be deleted.
                    table.ForeignKey(
                        name: "FK_LogisticsShipmentCargos_LogisticsInwardCargos_LogisticsInwardCargoId",
                        column: x => x.LogisticsInwardCargoId,
                        principalTable: "LogisticsInwardCargos",
                        principalColumn: "LogisticsInwardCargoId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LogisticsShipmentCargos_LogisticsShipments_LogisticsShipmentId",
                        column: x => x.LogisticsShipmentId,
                        principalTable: "LogisticsShipments",
                        principalColumn: "LogisticsShipmentId",
                        onDelete: ReferentialAction.Cascade);
                });

            // A charge hangs off up to four optional parents, and the schema requires none of them
            // and allows several at once. It likewise allows IsCost and IsRevenue to be both set
            // or both clear.
            migrationBuilder.CreateTable(
                name: "LogisticsCharges",
                columns: table => new
                {
                    LogisticsChargeId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ChargeType = table.Column<int>(type: "int", nullable: false),
                    ChargeName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IsCost = table.Column<bool>(type: "bit", nullable: false),
                    IsRevenue = table.Column<bool>(type: "bit", nullable: false),
                    LogisticsInwardCargoId = table.Column<long>(type: "bigint", nullable: true),
                    LogisticsOutwardCargoId = table.Column<long>(type: "bigint", nullable: true),
                    LogisticsShipmentId = table.Column<long>(type: "bigint", nullable: true),
                    LogisticsImportCargoId = table.Column<long>(type: "bigint", nullable: true),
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
                    // None of the four parent keys has a delete action, so any cargo or shipment
                    // with a charge cannot be deleted while the charge exists.
                    table.PrimaryKey("PK_LogisticsCharges", x => x.LogisticsChargeId);
                    table.ForeignKey(
                        name: "FK_LogisticsCharges_LogisticsImportCargos_LogisticsImportCargoId",
                        column: x => x.LogisticsImportCargoId,
                        principalTable: "LogisticsImportCargos",
                        principalColumn: "LogisticsImportCargoId");
                    table.ForeignKey(
                        name: "FK_LogisticsCharges_LogisticsInwardCargos_LogisticsInwardCargoId",
                        column: x => x.LogisticsInwardCargoId,
                        principalTable: "LogisticsInwardCargos",
                        principalColumn: "LogisticsInwardCargoId");
                    table.ForeignKey(
                        name: "FK_LogisticsCharges_LogisticsOutwardCargos_LogisticsOutwardCargoId",
                        column: x => x.LogisticsOutwardCargoId,
                        principalTable: "LogisticsOutwardCargos",
                        principalColumn: "LogisticsOutwardCargoId");
                    table.ForeignKey(
                        name: "FK_LogisticsCharges_LogisticsShipments_LogisticsShipmentId",
                        column: x => x.LogisticsShipmentId,
                        principalTable: "LogisticsShipments",
                        principalColumn: "LogisticsShipmentId");
                });

            // Outward lines are created after both outward and inward cargos, since a line may
            // point at the inward cargo it ships.
            migrationBuilder.CreateTable(
                name: "LogisticsOutwardCargoDetails",
                columns: table => new
                {
                    LogisticsOutwardCargoDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LogisticsOutwardCargoId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    CargoDescription = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: false),
                    LogisticsInwardCargoId = table.Column<long>(type: "bigint", nullable: true),
                    InvItemId = table.Column<long>(type: "bigint", nullable: true),
                    PackageType = table.Column<int>(type: "int", nullable: false),
                    NumberOfPackages = table.Column<int>(type: "int", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ActualWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Cbm = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_LogisticsOutwardCargoDetails", x => x.LogisticsOutwardCargoDetailId);
                    // Restrict keeps an inward cargo from being deleted while an outward line
                    // ships it; Cascade removes the lines together with their outward cargo.
                    table.ForeignKey(
                        name: "FK_LogisticsOutwardCargoDetails_LogisticsInwardCargos_LogisticsInwardCargoId",
                        column: x => x.LogisticsInwardCargoId,
                        principalTable: "LogisticsInwardCargos",
                        principalColumn: "LogisticsInwardCargoId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LogisticsOutwardCargoDetails_LogisticsOutwardCargos_LogisticsOutwardCargoId",
                        column: x => x.LogisticsOutwardCargoId,
                        principalTable: "LogisticsOutwardCargos",
                        principalColumn: "LogisticsOutwardCargoId",
                        onDelete: ReferentialAction.Cascade);
                });

            // The key is named LogisticsTrackingId, and Status is text here, while every other
            // Status column in this migration is an int. UserId has no foreign key.
            migrationBuilder.CreateTable(
                name: "LogisticsTrackingEvents",
                columns: table => new
                {
                    LogisticsTrackingId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EventDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Status = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Location = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LogisticsInwardCargoId = table.Column<long>(type: "bigint", nullable: true),
                    LogisticsOutwardCargoId = table.Column<long>(type: "bigint", nullable: true),
                    LogisticsShipmentId = table.Column<long>(type: "bigint", nullable: true),
                    LogisticsImportCargoId = table.Column<long>(type: "bigint", nullable: true),
                    UserId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_LogisticsTrackingEvents", x => x.LogisticsTrackingId);
                    // As with charges, an event may name any of the four parents and none of them
                    // cascades, so an event blocks deleting the cargo or shipment it tracks.
                    table.ForeignKey(
                        name: "FK_LogisticsTrackingEvents_LogisticsImportCargos_LogisticsImportCargoId",
                        column: x => x.LogisticsImportCargoId,
                        principalTable: "LogisticsImportCargos",
                        principalColumn: "LogisticsImportCargoId");
                    table.ForeignKey(
                        name: "FK_LogisticsTrackingEvents_LogisticsInwardCargos_LogisticsInwardCargoId",
                        column: x => x.LogisticsInwardCargoId,
                        principalTable: "LogisticsInwardCargos",
                        principalColumn: "LogisticsInwardCargoId");
                    table.ForeignKey(
                        name: "FK_LogisticsTrackingEvents_LogisticsOutwardCargos_LogisticsOutwardCargoId",
                        column: x => x.LogisticsOutwardCargoId,
                        principalTable: "LogisticsOutwardCargos",
                        principalColumn: "LogisticsOutwardCargoId");
                    table.ForeignKey(
                        name: "FK_LogisticsTrackingEvents_LogisticsShipments_LogisticsShipmentId",
                        column: x => x.LogisticsShipmentId,
                        principalTable: "LogisticsShipments",
                        principalColumn: "LogisticsShipmentId");
                });

            // The index has no filter on IsDeleted, so a soft-deleted container still holds its
            // number. Adding the same number again in that branch fails until the row is
            // physically removed.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsContainers_BranchId_ContainerNumber",
                table: "LogisticsContainers",
                columns: new[] { "BranchId", "ContainerNumber" },
                unique: true);

            // Import cargo numbers follow the same rule: unique within a branch, soft-deleted rows
            // included, while two branches may use the same number.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargos_BranchId_ImportCargoNo",
                table: "LogisticsImportCargos",
                columns: new[] { "BranchId", "ImportCargoNo" },
                unique: true);

            // The plain indexes from here on each cover one foreign key column, which lets joins
            // and the referencing-row check on a parent delete seek instead of scan.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargos_ConsigneeLedgerId",
                table: "LogisticsImportCargos",
                column: "ConsigneeLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargos_ImporterLedgerId",
                table: "LogisticsImportCargos",
                column: "ImporterLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargos_SupplierLedgerId",
                table: "LogisticsImportCargos",
                column: "SupplierLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargos_TransporterLedgerId",
                table: "LogisticsImportCargos",
                column: "TransporterLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsInwardCargos_ConsigneeLedgerId",
                table: "LogisticsInwardCargos",
                column: "ConsigneeLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsInwardCargos_ConsignorLedgerId",
                table: "LogisticsInwardCargos",
                column: "ConsignorLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsInwardCargos_CustomerLedgerId",
                table: "LogisticsInwardCargos",
                column: "CustomerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsInwardCargos_LogisticsDestinationId",
                table: "LogisticsInwardCargos",
                column: "LogisticsDestinationId");

            // Shipment numbers follow the same branch-scoped uniqueness, with soft-deleted rows
            // still counting.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipments_BranchId_ShipmentNo",
                table: "LogisticsShipments",
                columns: new[] { "BranchId", "ShipmentNo" },
                unique: true);

            // Index on the single-container column that LogisticsPhase2ContainerAndDetails
            // reworks, per the comment at the top of Up.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipments_LogisticsContainerId",
                table: "LogisticsShipments",
                column: "LogisticsContainerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipments_LogisticsDestinationId",
                table: "LogisticsShipments",
                column: "LogisticsDestinationId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsImportCargoDetails_LogisticsImportCargoId",
                table: "LogisticsImportCargoDetails",
                column: "LogisticsImportCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsInwardCargoDetails_LogisticsInwardCargoId",
                table: "LogisticsInwardCargoDetails",
                column: "LogisticsInwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsOutwardCargos_CustomerLedgerId",
                table: "LogisticsOutwardCargos",
                column: "CustomerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsOutwardCargos_LogisticsDestinationId",
                table: "LogisticsOutwardCargos",
                column: "LogisticsDestinationId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsOutwardCargos_LogisticsShipmentId",
                table: "LogisticsOutwardCargos",
                column: "LogisticsShipmentId");

            // Each of the three allocation keys gets its own non-unique index, so the schema lets
            // one inward cargo be allocated to the same shipment more than once.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipmentCargos_LogisticsContainerId",
                table: "LogisticsShipmentCargos",
                column: "LogisticsContainerId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipmentCargos_LogisticsInwardCargoId",
                table: "LogisticsShipmentCargos",
                column: "LogisticsInwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsShipmentCargos_LogisticsShipmentId",
                table: "LogisticsShipmentCargos",
                column: "LogisticsShipmentId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsCharges_LogisticsImportCargoId",
                table: "LogisticsCharges",
                column: "LogisticsImportCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsCharges_LogisticsInwardCargoId",
                table: "LogisticsCharges",
                column: "LogisticsInwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsCharges_LogisticsOutwardCargoId",
                table: "LogisticsCharges",
                column: "LogisticsOutwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsCharges_LogisticsShipmentId",
                table: "LogisticsCharges",
                column: "LogisticsShipmentId");

            // This index also serves the Restrict check when an inward cargo is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsOutwardCargoDetails_LogisticsInwardCargoId",
                table: "LogisticsOutwardCargoDetails",
                column: "LogisticsInwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsOutwardCargoDetails_LogisticsOutwardCargoId",
                table: "LogisticsOutwardCargoDetails",
                column: "LogisticsOutwardCargoId");

            // Events are indexed by each parent key, so fetching one cargo's or shipment's events
            // can seek; EventDate is not part of any index.
            migrationBuilder.CreateIndex(
                name: "IX_LogisticsTrackingEvents_LogisticsImportCargoId",
                table: "LogisticsTrackingEvents",
                column: "LogisticsImportCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsTrackingEvents_LogisticsInwardCargoId",
                table: "LogisticsTrackingEvents",
                column: "LogisticsInwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsTrackingEvents_LogisticsOutwardCargoId",
                table: "LogisticsTrackingEvents",
                column: "LogisticsOutwardCargoId");

            migrationBuilder.CreateIndex(
                name: "IX_LogisticsTrackingEvents_LogisticsShipmentId",
                table: "LogisticsTrackingEvents",
                column: "LogisticsShipmentId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops dependants before the tables they reference: charges, details,
            // allocations and events first, then the cargo tables, then shipments, and containers
            // and destinations last.
            migrationBuilder.DropTable(
                name: "LogisticsCharges");

            // Configurations and freight rates reference nothing and nothing references them, so
            // their place in this order does not matter.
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

            // Import, inward and outward cargos go only after every table that points at them.
            // Outward cargos must go before shipments because of their LogisticsShipmentId key.
            migrationBuilder.DropTable(
                name: "LogisticsImportCargos");

            migrationBuilder.DropTable(
                name: "LogisticsInwardCargos");

            migrationBuilder.DropTable(
                name: "LogisticsOutwardCargos");

            migrationBuilder.DropTable(
                name: "LogisticsShipments");

            // Containers and destinations come last, since shipments, allocations, inward cargos
            // and outward cargos all referenced them.
            migrationBuilder.DropTable(
                name: "LogisticsContainers");

            migrationBuilder.DropTable(
                name: "LogisticsDestinations");
        }
    }
}
