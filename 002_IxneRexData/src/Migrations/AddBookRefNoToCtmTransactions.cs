using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddBookRefNoToCtmTransactions : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the base tables as they stood before the later migrations: the columns, keys and
            // indexes that those migrations add are left to them. Tables are created before the tables
            // that refer to them, the reverse of the drop order in Down.
            migrationBuilder.CreateTable(
                name: "AccAccountingConfigurations",
                columns: table => new
                {
                    AccAccountingConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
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
                    table.PrimaryKey("PK_AccAccountingConfigurations", x => x.AccAccountingConfigurationId);
                });

            migrationBuilder.CreateTable(
                name: "AccBudgets",
                columns: table => new
                {
                    AccBudgetId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    BudgetCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BudgetName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FinancialYearId = table.Column<long>(type: "bigint", nullable: false),
                    AccCostCentreId = table.Column<long>(type: "bigint", nullable: false),
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    BudgetAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_AccBudgets", x => x.AccBudgetId);
                });

            migrationBuilder.CreateTable(
                name: "AccBusinessTypeConfigurations",
                columns: table => new
                {
                    AccBusinessTypeConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    BusinessType = table.Column<int>(type: "int", nullable: false),
                    ModuleCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AccBusinessTypeConfigurations", x => x.AccBusinessTypeConfigurationId);
                });

            migrationBuilder.CreateTable(
                name: "AccCostCentres",
                columns: table => new
                {
                    AccCostCentreId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CostCentreCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    CostCentreName = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    ParentCostCentreId = table.Column<long>(type: "bigint", nullable: true),
                    AllowPosting = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AccCostCentres", x => x.AccCostCentreId);
                    table.ForeignKey(
                        name: "FK_AccCostCentres_AccCostCentres_ParentCostCentreId",
                        column: x => x.ParentCostCentreId,
                        principalTable: "AccCostCentres",
                        principalColumn: "AccCostCentreId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "AccFinancialYears",
                columns: table => new
                {
                    AccFinancialYearId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    Name = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    FromDate = table.Column<DateOnly>(type: "date", nullable: false),
                    ToDate = table.Column<DateOnly>(type: "date", nullable: false),
                    IsCurrent = table.Column<bool>(type: "bit", nullable: false),
                    IsClosed = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AccFinancialYears", x => x.AccFinancialYearId);
                });

            migrationBuilder.CreateTable(
                name: "AccGroups",
                columns: table => new
                {
                    AccGroupId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    GroupCode = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    GroupName = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    ParentGroupId = table.Column<long>(type: "bigint", nullable: true),
                    FullPath = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    IsSystem = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    AllowEdit = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    AllowDelete = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    AllowChildGroup = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    AllowLedger = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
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
                    table.PrimaryKey("PK_AccGroups", x => x.AccGroupId);
                    table.ForeignKey(
                        name: "FK_AccGroups_AccGroups_ParentGroupId",
                        column: x => x.ParentGroupId,
                        principalTable: "AccGroups",
                        principalColumn: "AccGroupId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "AccPurchaseGridColumns",
                columns: table => new
                {
                    AccPurchaseGridColumnId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ColumnKey = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_AccPurchaseGridColumns", x => x.AccPurchaseGridColumnId);
                });

            migrationBuilder.CreateTable(
                name: "AccSalesGridColumns",
                columns: table => new
                {
                    AccSalesGridColumnId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ColumnKey = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_AccSalesGridColumns", x => x.AccSalesGridColumnId);
                });

            migrationBuilder.CreateTable(
                name: "AccSalesHeaderFields",
                columns: table => new
                {
                    AccSalesHeaderFieldId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    FieldKey = table.Column<string>(type: "nvarchar(40)", maxLength: 40, nullable: false),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_AccSalesHeaderFields", x => x.AccSalesHeaderFieldId);
                });

            migrationBuilder.CreateTable(
                name: "AccSalesPrintConfigurations",
                columns: table => new
                {
                    AccSalesPrintConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CreditTitle = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    CashTitle = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    SalesPrefix = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                    Suffix = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                    BillFooter = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    PrintingOutputModel = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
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
                    table.PrimaryKey("PK_AccSalesPrintConfigurations", x => x.AccSalesPrintConfigurationId);
                });

            migrationBuilder.CreateTable(
                name: "AccVoucherTypes",
                columns: table => new
                {
                    AccVoucherTypeId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    VoucherType = table.Column<int>(type: "int", nullable: false),
                    VoucherTypeCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    VoucherTypeName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    Prefix = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    NextNumber = table.Column<int>(type: "int", nullable: false),
                    AllowManualNumber = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    IsSystem = table.Column<bool>(type: "bit", nullable: false),
                    AllowEdit = table.Column<bool>(type: "bit", nullable: false),
                    AllowDelete = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AccVoucherTypes", x => x.AccVoucherTypeId);
                });

            migrationBuilder.CreateTable(
                name: "AdmBusinessModules",
                columns: table => new
                {
                    BusinessModuleId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ModuleCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ModuleName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    ModuleStatus = table.Column<int>(type: "int", nullable: false),
                    IsLicensed = table.Column<bool>(type: "bit", nullable: false),
                    LicenseExpiryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AdmBusinessModules", x => x.BusinessModuleId);
                });

            migrationBuilder.CreateTable(
                name: "AdmCompanies",
                columns: table => new
                {
                    CompanyId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CompanyCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CompanyName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    State = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BusinessType = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_AdmCompanies", x => x.CompanyId);
                });

            migrationBuilder.CreateTable(
                name: "AdmFinancialYears",
                columns: table => new
                {
                    FinancialYearId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CompanyId = table.Column<long>(type: "bigint", nullable: false),
                    FinancialYearCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FinancialYearName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FromDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ToDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsCurrent = table.Column<bool>(type: "bit", nullable: false),
                    IsClosed = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AdmFinancialYears", x => x.FinancialYearId);
                });

            migrationBuilder.CreateTable(
                name: "AdmGstIntegrationSettings",
                columns: table => new
                {
                    GstIntegrationSettingsId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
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
                    table.PrimaryKey("PK_AdmGstIntegrationSettings", x => x.GstIntegrationSettingsId);
                });

            migrationBuilder.CreateTable(
                name: "AdmLoginOtps",
                columns: table => new
                {
                    LoginOtpId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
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
                    table.PrimaryKey("PK_AdmLoginOtps", x => x.LoginOtpId);
                });

            migrationBuilder.CreateTable(
                name: "AdmNumberSeries",
                columns: table => new
                {
                    NumberSeriesId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ModuleCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TransactionCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TransactionName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Prefix = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Suffix = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    StartingNo = table.Column<int>(type: "int", nullable: false),
                    CurrentNo = table.Column<int>(type: "int", nullable: false),
                    NoOfDigits = table.Column<int>(type: "int", nullable: false),
                    ResetType = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsManual = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AdmNumberSeries", x => x.NumberSeriesId);
                });

            migrationBuilder.CreateTable(
                name: "AdmRoleBranchAccess",
                columns: table => new
                {
                    RoleBranchAccessId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RoleId = table.Column<long>(type: "bigint", nullable: false),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CanSwitchBranch = table.Column<bool>(type: "bit", nullable: false),
                    CanViewConsolidated = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AdmRoleBranchAccess", x => x.RoleBranchAccessId);
                });

            migrationBuilder.CreateTable(
                name: "AdmRoles",
                columns: table => new
                {
                    RoleId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RoleCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RoleName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsSystemRole = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AdmRoles", x => x.RoleId);
                });

            migrationBuilder.CreateTable(
                name: "AdmTallyIntegrationSettings",
                columns: table => new
                {
                    TallyIntegrationSettingsId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Host = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Port = table.Column<int>(type: "int", nullable: false),
                    TallyCompanyName = table.Column<string>(type: "nvarchar(max)", nullable: false),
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
                    table.PrimaryKey("PK_AdmTallyIntegrationSettings", x => x.TallyIntegrationSettingsId);
                });

            migrationBuilder.CreateTable(
                name: "CtmConfigurations",
                columns: table => new
                {
                    CtmConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: true),
                    TrackingMethod = table.Column<int>(type: "int", nullable: false),
                    CylinderTrackingLevel = table.Column<int>(type: "int", nullable: true),
                    RentalEnabled = table.Column<bool>(type: "bit", nullable: false),
                    SalesOutwardMultipleBranches = table.Column<bool>(type: "bit", nullable: false),
                    OrderReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    StockInBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    SalesBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    EmptyReceiptBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    EmptyOutwardBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    SalesReturnBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    EmptyOutwardReturnBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    DamageReturnBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    ScrapBookReferenceRequired = table.Column<bool>(type: "bit", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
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
                    table.PrimaryKey("PK_CtmConfigurations", x => x.CtmConfigurationId);
                });

            migrationBuilder.CreateTable(
                name: "CtmPartyItemRates",
                columns: table => new
                {
                    CtmPartyItemRateId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    EffectiveDate = table.Column<DateTime>(type: "datetime2", nullable: false),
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
                    table.PrimaryKey("PK_CtmPartyItemRates", x => x.CtmPartyItemRateId);
                });

            migrationBuilder.CreateTable(
                name: "CtmPartyItemRentals",
                columns: table => new
                {
                    CtmPartyItemRentalId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    DailyRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    EffectiveDate = table.Column<DateTime>(type: "datetime2", nullable: false),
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
                    table.PrimaryKey("PK_CtmPartyItemRentals", x => x.CtmPartyItemRentalId);
                });

            migrationBuilder.CreateTable(
                name: "CtmProductionBatches",
                columns: table => new
                {
                    CtmProductionBatchId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    RefNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BatchDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    StartedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ClosedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ClosedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    OperatorUserId = table.Column<long>(type: "bigint", nullable: false),
                    OperatorName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TargetQty = table.Column<int>(type: "int", nullable: false),
                    CompletedQty = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    CtmTransactionId = table.Column<long>(type: "bigint", nullable: true),
                    StockInRefNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_CtmProductionBatches", x => x.CtmProductionBatchId);
                });

            migrationBuilder.CreateTable(
                name: "CtmQuantityOpenings",
                columns: table => new
                {
                    CtmQuantityOpeningId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    OpeningQty = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_CtmQuantityOpenings", x => x.CtmQuantityOpeningId);
                });

            migrationBuilder.CreateTable(
                name: "ImportLogs",
                columns: table => new
                {
                    ImportLogId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    TableKey = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    TableName = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    FileName = table.Column<string>(type: "nvarchar(300)", maxLength: 300, nullable: false),
                    TotalRecords = table.Column<int>(type: "int", nullable: false),
                    ImportedRecords = table.Column<int>(type: "int", nullable: false),
                    SkippedRecords = table.Column<int>(type: "int", nullable: false),
                    ErrorRecords = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    ErrorMessage = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    StartedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    CompletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_ImportLogs", x => x.ImportLogId);
                });

            migrationBuilder.CreateTable(
                name: "InvBrands",
                columns: table => new
                {
                    InvBrandId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    BrandCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BrandName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ManufacturerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CountryOfOrigin = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Website = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_InvBrands", x => x.InvBrandId);
                });

            migrationBuilder.CreateTable(
                name: "InvDocuments",
                columns: table => new
                {
                    InvDocumentId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    DocumentType = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DocumentNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DocumentDate = table.Column<DateOnly>(type: "date", nullable: false),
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
                    table.PrimaryKey("PK_InvDocuments", x => x.InvDocumentId);
                });

            migrationBuilder.CreateTable(
                name: "InvFeatureSettings",
                columns: table => new
                {
                    InvFeatureSettingsId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EnablePartNumbers = table.Column<bool>(type: "bit", nullable: false),
                    EnableMultipleUnits = table.Column<bool>(type: "bit", nullable: false),
                    EnableBarcodes = table.Column<bool>(type: "bit", nullable: false),
                    EnableBarcodePrinting = table.Column<bool>(type: "bit", nullable: false),
                    EnableLocations = table.Column<bool>(type: "bit", nullable: false),
                    EnableRacks = table.Column<bool>(type: "bit", nullable: false),
                    EnableBatchTracking = table.Column<bool>(type: "bit", nullable: false),
                    EnableExpiryTracking = table.Column<bool>(type: "bit", nullable: false),
                    EnableSerialNumberTracking = table.Column<bool>(type: "bit", nullable: false),
                    EnableNegativeStock = table.Column<bool>(type: "bit", nullable: false),
                    EnableMultiplePriceLevels = table.Column<bool>(type: "bit", nullable: false),
                    EnablePriceHistory = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemDiscount = table.Column<bool>(type: "bit", nullable: false),
                    EnableMinimumStock = table.Column<bool>(type: "bit", nullable: false),
                    EnableMaximumStock = table.Column<bool>(type: "bit", nullable: false),
                    EnableReorderLevel = table.Column<bool>(type: "bit", nullable: false),
                    EnableManufacturingDate = table.Column<bool>(type: "bit", nullable: false),
                    EnableWarrantyTracking = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemDimensions = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemWeight = table.Column<bool>(type: "bit", nullable: false),
                    EnableFreeQuantity = table.Column<bool>(type: "bit", nullable: false),
                    EnableStockReservation = table.Column<bool>(type: "bit", nullable: false),
                    EnableStockApproval = table.Column<bool>(type: "bit", nullable: false),
                    EnableSerialScanInPurchase = table.Column<bool>(type: "bit", nullable: false),
                    EnableSerialScanInSales = table.Column<bool>(type: "bit", nullable: false),
                    EnableSerialScanInReturns = table.Column<bool>(type: "bit", nullable: false),
                    EnableSerialScanInStockTransfer = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemGroups = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemCategories = table.Column<bool>(type: "bit", nullable: false),
                    EnableBrands = table.Column<bool>(type: "bit", nullable: false),
                    EnableGodowns = table.Column<bool>(type: "bit", nullable: false),
                    EnableOpeningStock = table.Column<bool>(type: "bit", nullable: false),
                    EnableMrp = table.Column<bool>(type: "bit", nullable: false),
                    EnableHsnSac = table.Column<bool>(type: "bit", nullable: false),
                    EnableGst = table.Column<bool>(type: "bit", nullable: false),
                    EnableUom = table.Column<bool>(type: "bit", nullable: false),
                    AutoAddItemOnSerialScan = table.Column<bool>(type: "bit", nullable: false),
                    AutoIncreaseQuantityOnSerialScan = table.Column<bool>(type: "bit", nullable: false),
                    AllowManualSerialEntry = table.Column<bool>(type: "bit", nullable: false),
                    EnableInterBranchStockCheck = table.Column<bool>(type: "bit", nullable: false),
                    EnableTransferIndent = table.Column<bool>(type: "bit", nullable: false),
                    EnableIndentApproval = table.Column<bool>(type: "bit", nullable: false),
                    EnableSerialReservation = table.Column<bool>(type: "bit", nullable: false),
                    ShowOtherBranchQuantity = table.Column<bool>(type: "bit", nullable: false),
                    ShowOtherBranchGodown = table.Column<bool>(type: "bit", nullable: false),
                    AllowIndentFromSalesEntry = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvFeatureSettings", x => x.InvFeatureSettingsId);
                });

            migrationBuilder.CreateTable(
                name: "InvGodowns",
                columns: table => new
                {
                    InvGodownId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    GodownCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    GodownName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Address1 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Address2 = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    City = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    District = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    State = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Country = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MobileNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvGodowns", x => x.InvGodownId);
                });

            migrationBuilder.CreateTable(
                name: "InvItemCategories",
                columns: table => new
                {
                    InvItemCategoryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CategoryCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    CategoryName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_InvItemCategories", x => x.InvItemCategoryId);
                });

            migrationBuilder.CreateTable(
                name: "InvStockTransferIndents",
                columns: table => new
                {
                    InvStockTransferIndentId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    IndentNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    IndentDate = table.Column<DateOnly>(type: "date", nullable: false),
                    RequestingBranchId = table.Column<long>(type: "bigint", nullable: false),
                    SupplyingBranchId = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    RejectionReason = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    CustomerReference = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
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
                    table.PrimaryKey("PK_InvStockTransferIndents", x => x.InvStockTransferIndentId);
                });

            migrationBuilder.CreateTable(
                name: "InvUnits",
                columns: table => new
                {
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    UnitCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    UnitName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Symbol = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DecimalPlaces = table.Column<int>(type: "int", nullable: false),
                    AllowFraction = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvUnits", x => x.InvUnitId);
                });

            migrationBuilder.CreateTable(
                name: "SrvAccessories",
                columns: table => new
                {
                    SrvAccessoryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AccessoryCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AccessoryName = table.Column<string>(type: "nvarchar(max)", nullable: false),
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
                    table.PrimaryKey("PK_SrvAccessories", x => x.SrvAccessoryId);
                });

            migrationBuilder.CreateTable(
                name: "SrvComplaints",
                columns: table => new
                {
                    SrvComplaintId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ComplaintCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ComplaintName = table.Column<string>(type: "nvarchar(max)", nullable: false),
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
                    table.PrimaryKey("PK_SrvComplaints", x => x.SrvComplaintId);
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceCustomers",
                columns: table => new
                {
                    SrvServiceCustomerId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CustomerName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EmailId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    City = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SrvServiceCustomers", x => x.SrvServiceCustomerId);
                });

            migrationBuilder.CreateTable(
                name: "SrvTechnicians",
                columns: table => new
                {
                    SrvTechnicianId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    TechnicianCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TechnicianName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MobileNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Specialization = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SrvTechnicians", x => x.SrvTechnicianId);
                });

            migrationBuilder.CreateTable(
                name: "WhStorageTypes",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsTemperatureControlled = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhStorageTypes", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "WhWarehouses",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Address = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MobileNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ControlType = table.Column<int>(type: "int", nullable: false),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    CustomsWarehouseCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomsLicenceNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomsLicenceDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CustomsLicenceExpiry = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CustomsPortCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomsOffice = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BondOfficer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IcegateRegistrationNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_WhWarehouses", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "AccLedgers",
                columns: table => new
                {
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    LedgerName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    OwnerShortName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    AliasName = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    AccGroupId = table.Column<long>(type: "bigint", nullable: false),
                    SystemLedgerType = table.Column<int>(type: "int", nullable: false),
                    OpeningBalance = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    OpeningBalanceType = table.Column<int>(type: "int", nullable: false),
                    ContactPerson = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    MobileNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    EmailId = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    GstType = table.Column<int>(type: "int", nullable: false),
                    GstNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    PanNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    Address1 = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    Address2 = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    City = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    District = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    State = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Country = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    PinCode = table.Column<string>(type: "nvarchar(15)", maxLength: 15, nullable: true),
                    CreditLimit = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    CreditDays = table.Column<int>(type: "int", nullable: false),
                    EnableBillWiseSettlement = table.Column<bool>(type: "bit", nullable: false),
                    EnableCostCentre = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TallyLastExportedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_AccLedgers", x => x.AccLedgerId);
                    table.ForeignKey(
                        name: "FK_AccLedgers_AccGroups_AccGroupId",
                        column: x => x.AccGroupId,
                        principalTable: "AccGroups",
                        principalColumn: "AccGroupId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "AccVouchers",
                columns: table => new
                {
                    AccVoucherId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    AccFinancialYearId = table.Column<long>(type: "bigint", nullable: false),
                    AccVoucherTypeId = table.Column<long>(type: "bigint", nullable: false),
                    VoucherNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    VoucherDate = table.Column<DateOnly>(type: "date", nullable: false),
                    EntryMode = table.Column<int>(type: "int", nullable: false),
                    ReferenceNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Narration = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    TotalDebit = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    TotalCredit = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    CancelReason = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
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
                    table.PrimaryKey("PK_AccVouchers", x => x.AccVoucherId);
                    table.ForeignKey(
                        name: "FK_AccVouchers_AccFinancialYears_AccFinancialYearId",
                        column: x => x.AccFinancialYearId,
                        principalTable: "AccFinancialYears",
                        principalColumn: "AccFinancialYearId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_AccVouchers_AccVoucherTypes_AccVoucherTypeId",
                        column: x => x.AccVoucherTypeId,
                        principalTable: "AccVoucherTypes",
                        principalColumn: "AccVoucherTypeId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "AdmMenus",
                columns: table => new
                {
                    MenuId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MenuCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MenuName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ParentMenuId = table.Column<long>(type: "bigint", nullable: true),
                    Url = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Icon = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DisplayOrder = table.Column<int>(type: "int", nullable: false),
                    IsVisible = table.Column<bool>(type: "bit", nullable: false),
                    IsSystem = table.Column<bool>(type: "bit", nullable: false),
                    BusinessModuleId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_AdmMenus", x => x.MenuId);
                    table.ForeignKey(
                        name: "FK_AdmMenus_AdmBusinessModules_BusinessModuleId",
                        column: x => x.BusinessModuleId,
                        principalTable: "AdmBusinessModules",
                        principalColumn: "BusinessModuleId");
                });

            migrationBuilder.CreateTable(
                name: "AdmBranches",
                columns: table => new
                {
                    BranchId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CompanyId = table.Column<long>(type: "bigint", nullable: false),
                    BranchCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BranchName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Address1 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Address2 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    City = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    State = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Country = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PinCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PhoneNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MobileNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    EmailId = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    GSTIN = table.Column<string>(type: "nvarchar(max)", nullable: false),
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
                    table.PrimaryKey("PK_AdmBranches", x => x.BranchId);
                    table.ForeignKey(
                        name: "FK_AdmBranches_AdmCompanies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "AdmCompanies",
                        principalColumn: "CompanyId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvLocations",
                columns: table => new
                {
                    InvLocationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: false),
                    LocationCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LocationName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_InvLocations", x => x.InvLocationId);
                    table.ForeignKey(
                        name: "FK_InvLocations_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MfgConfigurations",
                columns: table => new
                {
                    MfgConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EnableScrapEntry = table.Column<bool>(type: "bit", nullable: false),
                    EnableMultiLevelBom = table.Column<bool>(type: "bit", nullable: false),
                    DefaultSourceGodownId = table.Column<long>(type: "bigint", nullable: true),
                    DefaultDestinationGodownId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_MfgConfigurations", x => x.MfgConfigurationId);
                    table.ForeignKey(
                        name: "FK_MfgConfigurations_InvGodowns_DefaultDestinationGodownId",
                        column: x => x.DefaultDestinationGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgConfigurations_InvGodowns_DefaultSourceGodownId",
                        column: x => x.DefaultSourceGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "WhLocations",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    WarehouseId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhLocations", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhLocations_WhWarehouses_WarehouseId",
                        column: x => x.WarehouseId,
                        principalTable: "WhWarehouses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AccLedgerAddl",
                columns: table => new
                {
                    AccLedgerAddlId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ShortName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    LicenseNo1 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    LicenseExpiryDate1 = table.Column<DateOnly>(type: "date", nullable: true),
                    LicenseNo2 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    LicenseExpiryDate2 = table.Column<DateOnly>(type: "date", nullable: true),
                    LicenseNo3 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    LicenseExpiryDate3 = table.Column<DateOnly>(type: "date", nullable: true),
                    FssaiNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    FssaiExpiryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    MsmeNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    UdyamNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    IeCode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BusinessType = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Territory = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AccLedgerAddl", x => x.AccLedgerAddlId);
                    table.ForeignKey(
                        name: "FK_AccLedgerAddl_AccLedgers_AccLedgerId",
                        column: x => x.AccLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AccLedgerBank",
                columns: table => new
                {
                    AccLedgerBankId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    BankName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    BranchName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
                    AccountHolderName = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    AccountNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    IfscCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    MicrCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    SwiftCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    UpiId = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    AccountType = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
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
                    table.PrimaryKey("PK_AccLedgerBank", x => x.AccLedgerBankId);
                    table.ForeignKey(
                        name: "FK_AccLedgerBank_AccLedgers_AccLedgerId",
                        column: x => x.AccLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AccPurchaseConfigurations",
                columns: table => new
                {
                    AccPurchaseConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    EnableCostCentre = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableBudget = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableReferenceNo = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableSerialNo = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableAlternateQuantity = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableBatch = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableExpiry = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableSellingRate = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableMrp = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    EnableDealerPrice = table.Column<bool>(type: "bit", nullable: false, defaultValue: false),
                    ServiceExpenseLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    EnableItemDiscount = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableProductDiscount = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableBillDiscount = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableGst = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableDCNo = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableDCDate = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableBeNo = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableBeDate = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableBlNo = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableBlDate = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableTransporterName = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableVehicleNo = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnablePaymentTerms = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableDueDays = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    EnableNarration = table.Column<bool>(type: "bit", nullable: false, defaultValue: true),
                    DueDaysDefault = table.Column<int>(type: "int", nullable: false, defaultValue: 30),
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
                    table.PrimaryKey("PK_AccPurchaseConfigurations", x => x.AccPurchaseConfigurationId);
                    table.ForeignKey(
                        name: "FK_AccPurchaseConfigurations_AccLedgers_ServiceExpenseLedgerId",
                        column: x => x.ServiceExpenseLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "AccSalesConfigurations",
                columns: table => new
                {
                    AccSalesConfigurationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    AllowSystemDateOnly = table.Column<bool>(type: "bit", nullable: false),
                    AdditionalSalesDetails = table.Column<bool>(type: "bit", nullable: false),
                    SalesRemarks = table.Column<bool>(type: "bit", nullable: false),
                    ShowVehicleNo = table.Column<bool>(type: "bit", nullable: false),
                    ShowRepresentative = table.Column<bool>(type: "bit", nullable: false),
                    ShowDoctorName = table.Column<bool>(type: "bit", nullable: false),
                    ItemDescription = table.Column<bool>(type: "bit", nullable: false),
                    AlternateQuantity = table.Column<bool>(type: "bit", nullable: false),
                    SaleClaim = table.Column<bool>(type: "bit", nullable: false),
                    ShowMaximumRetailPrice = table.Column<bool>(type: "bit", nullable: false),
                    ShowPackInformation = table.Column<bool>(type: "bit", nullable: false),
                    UseNettRate = table.Column<bool>(type: "bit", nullable: false),
                    RateInclusive = table.Column<bool>(type: "bit", nullable: false),
                    AllowSalesWithoutStock = table.Column<bool>(type: "bit", nullable: false),
                    EnableLocation = table.Column<bool>(type: "bit", nullable: false),
                    ItemBatch = table.Column<bool>(type: "bit", nullable: false),
                    FreeQuantity = table.Column<bool>(type: "bit", nullable: false),
                    Expiry = table.Column<bool>(type: "bit", nullable: false),
                    BillToBillTransferToAccount = table.Column<bool>(type: "bit", nullable: false),
                    ShowCashReceiptWindow = table.Column<bool>(type: "bit", nullable: false),
                    DisableRoundedOff = table.Column<bool>(type: "bit", nullable: false),
                    PrintImmediate = table.Column<bool>(type: "bit", nullable: false),
                    EnablePrePrint = table.Column<bool>(type: "bit", nullable: false),
                    EnableCostCentre = table.Column<bool>(type: "bit", nullable: false),
                    EnableBudget = table.Column<bool>(type: "bit", nullable: false),
                    DefaultSalesLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    EnableGst = table.Column<bool>(type: "bit", nullable: false),
                    ProductDiscount = table.Column<bool>(type: "bit", nullable: false),
                    BillDiscount = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemDiscount = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AccSalesConfigurations", x => x.AccSalesConfigurationId);
                    table.ForeignKey(
                        name: "FK_AccSalesConfigurations_AccLedgers_DefaultSalesLedgerId",
                        column: x => x.DefaultSalesLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "CtmEmptyReceiveExceptions",
                columns: table => new
                {
                    CtmEmptyReceiveExceptionId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MatchedCylinderId = table.Column<long>(type: "bigint", nullable: true),
                    DriverUserId = table.Column<long>(type: "bigint", nullable: false),
                    DriverName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VehicleId = table.Column<long>(type: "bigint", nullable: true),
                    LoadRefNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CollectedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EcrinRefNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
                    VerifiedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VerifiedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    VerificationRemarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_CtmEmptyReceiveExceptions", x => x.CtmEmptyReceiveExceptionId);
                    table.ForeignKey(
                        name: "FK_CtmEmptyReceiveExceptions_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvItemGroups",
                columns: table => new
                {
                    InvItemGroupId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    GroupCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    GroupName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ParentGroupId = table.Column<long>(type: "bigint", nullable: true),
                    FullPath = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AllowChildGroup = table.Column<bool>(type: "bit", nullable: false),
                    AllowItem = table.Column<bool>(type: "bit", nullable: false),
                    AllowEdit = table.Column<bool>(type: "bit", nullable: false),
                    AllowDelete = table.Column<bool>(type: "bit", nullable: false),
                    IsSystem = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PurchaseLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    SalesLedgerId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_InvItemGroups", x => x.InvItemGroupId);
                    table.ForeignKey(
                        name: "FK_InvItemGroups_AccLedgers_PurchaseLedgerId",
                        column: x => x.PurchaseLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_InvItemGroups_AccLedgers_SalesLedgerId",
                        column: x => x.SalesLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_InvItemGroups_InvItemGroups_ParentGroupId",
                        column: x => x.ParentGroupId,
                        principalTable: "InvItemGroups",
                        principalColumn: "InvItemGroupId");
                });

            migrationBuilder.CreateTable(
                name: "InvSalesOrders",
                columns: table => new
                {
                    InvSalesOrderId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    OrderNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    OrderDate = table.Column<DateOnly>(type: "date", nullable: false),
                    CustomerLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: true),
                    PaymentTerms = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GrossAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    NetAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_InvSalesOrders", x => x.InvSalesOrderId);
                    table.ForeignKey(
                        name: "FK_InvSalesOrders_AccLedgers_CustomerLedgerId",
                        column: x => x.CustomerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvSalesOrders_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId");
                });

            migrationBuilder.CreateTable(
                name: "WhImporterProfiles",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    BranchCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Iec = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Gstin = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomsPortCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AdCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhImporterProfiles", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhImporterProfiles_AccLedgers_AccLedgerId",
                        column: x => x.AccLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "accpurchase",
                columns: table => new
                {
                    AccPurchaseId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    AccFinancialYearId = table.Column<long>(type: "bigint", nullable: false),
                    PurchaseNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    PurchaseDate = table.Column<DateOnly>(type: "date", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    SupplierLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    SupplierInvoiceNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    SupplierInvoiceDate = table.Column<DateOnly>(type: "date", nullable: false),
                    SupplierDcNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BeNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BlNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    TransporterName = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    VehicleNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                    PaymentTerms = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    ReferenceNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    Narration = table.Column<string>(type: "nvarchar(1000)", maxLength: 1000, nullable: true),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: true),
                    AccVoucherId = table.Column<long>(type: "bigint", nullable: true),
                    GrossAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    ItemDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    ProductDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    BillDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    TaxableAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    CgstAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    SgstAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    IgstAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    RoundOffAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    NetAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    CancelledBy = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    RestoredBy = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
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
                    table.PrimaryKey("PK_accpurchase", x => x.AccPurchaseId);
                    table.ForeignKey(
                        name: "FK_accpurchase_AccFinancialYears_AccFinancialYearId",
                        column: x => x.AccFinancialYearId,
                        principalTable: "AccFinancialYears",
                        principalColumn: "AccFinancialYearId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_accpurchase_AccLedgers_SupplierLedgerId",
                        column: x => x.SupplierLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchase_AccVouchers_AccVoucherId",
                        column: x => x.AccVoucherId,
                        principalTable: "AccVouchers",
                        principalColumn: "AccVoucherId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchase_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "AccVoucherDetails",
                columns: table => new
                {
                    AccVoucherDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccVoucherId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    DebitAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    CreditAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    CostCenterId = table.Column<long>(type: "bigint", nullable: true),
                    ReferenceNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Narration = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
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
                    table.PrimaryKey("PK_AccVoucherDetails", x => x.AccVoucherDetailId);
                    table.ForeignKey(
                        name: "FK_AccVoucherDetails_AccCostCentres_CostCenterId",
                        column: x => x.CostCenterId,
                        principalTable: "AccCostCentres",
                        principalColumn: "AccCostCentreId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_AccVoucherDetails_AccLedgers_AccLedgerId",
                        column: x => x.AccLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_AccVoucherDetails_AccVouchers_AccVoucherId",
                        column: x => x.AccVoucherId,
                        principalTable: "AccVouchers",
                        principalColumn: "AccVoucherId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AdmRoleMenuPermissions",
                columns: table => new
                {
                    RoleMenuPermissionId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RoleId = table.Column<long>(type: "bigint", nullable: false),
                    MenuId = table.Column<long>(type: "bigint", nullable: false),
                    CanView = table.Column<bool>(type: "bit", nullable: false),
                    CanAdd = table.Column<bool>(type: "bit", nullable: false),
                    CanEdit = table.Column<bool>(type: "bit", nullable: false),
                    CanDelete = table.Column<bool>(type: "bit", nullable: false),
                    CanPrint = table.Column<bool>(type: "bit", nullable: false),
                    CanExport = table.Column<bool>(type: "bit", nullable: false),
                    CanApprove = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_AdmRoleMenuPermissions", x => x.RoleMenuPermissionId);
                    table.ForeignKey(
                        name: "FK_AdmRoleMenuPermissions_AdmMenus_MenuId",
                        column: x => x.MenuId,
                        principalTable: "AdmMenus",
                        principalColumn: "MenuId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AdmUsers",
                columns: table => new
                {
                    UserId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    RoleId = table.Column<long>(type: "bigint", nullable: false),
                    UserCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LoginName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FullName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Email = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MobileNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PasswordHash = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LastLoginOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_AdmUsers", x => x.UserId);
                    table.ForeignKey(
                        name: "FK_AdmUsers_AdmBranches_BranchId",
                        column: x => x.BranchId,
                        principalTable: "AdmBranches",
                        principalColumn: "BranchId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AdmUsers_AdmRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AdmRoles",
                        principalColumn: "RoleId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvRacks",
                columns: table => new
                {
                    InvRackId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvLocationId = table.Column<long>(type: "bigint", nullable: false),
                    RackCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    RackName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_InvRacks", x => x.InvRackId);
                    table.ForeignKey(
                        name: "FK_InvRacks_InvLocations_InvLocationId",
                        column: x => x.InvLocationId,
                        principalTable: "InvLocations",
                        principalColumn: "InvLocationId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "WhZones",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LocationId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhZones", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhZones_WhLocations_LocationId",
                        column: x => x.LocationId,
                        principalTable: "WhLocations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvItems",
                columns: table => new
                {
                    InvItemId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ItemCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ItemName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    AliasName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PrintName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ItemType = table.Column<int>(type: "int", nullable: false),
                    InvItemGroupId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemCategoryId = table.Column<long>(type: "bigint", nullable: true),
                    InvBrandId = table.Column<long>(type: "bigint", nullable: true),
                    BaseUnitId = table.Column<long>(type: "bigint", nullable: false),
                    PurchaseLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    SalesLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    HsnSacCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GstRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TaxCalculationType = table.Column<int>(type: "int", nullable: false),
                    MaintainStock = table.Column<bool>(type: "bit", nullable: false),
                    AllowNegativeStock = table.Column<bool>(type: "bit", nullable: false),
                    BatchTrackingMode = table.Column<int>(type: "int", nullable: false),
                    ExpiryTrackingMode = table.Column<int>(type: "int", nullable: false),
                    SerialNumberTrackingMode = table.Column<int>(type: "int", nullable: false),
                    AutoGenerateSerialNumber = table.Column<bool>(type: "bit", nullable: false),
                    TrackWarrantyBySerial = table.Column<bool>(type: "bit", nullable: false),
                    EnableMultipleUnits = table.Column<bool>(type: "bit", nullable: false),
                    EnableBarcodes = table.Column<bool>(type: "bit", nullable: false),
                    EnableMultiplePrices = table.Column<bool>(type: "bit", nullable: false),
                    EnableReorderControl = table.Column<bool>(type: "bit", nullable: false),
                    MinimumStock = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    MaximumStock = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ReorderLevel = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ReorderQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TallyLastExportedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_InvItems", x => x.InvItemId);
                    table.ForeignKey(
                        name: "FK_InvItems_AccLedgers_PurchaseLedgerId",
                        column: x => x.PurchaseLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_InvItems_AccLedgers_SalesLedgerId",
                        column: x => x.SalesLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_InvItems_InvBrands_InvBrandId",
                        column: x => x.InvBrandId,
                        principalTable: "InvBrands",
                        principalColumn: "InvBrandId");
                    table.ForeignKey(
                        name: "FK_InvItems_InvItemCategories_InvItemCategoryId",
                        column: x => x.InvItemCategoryId,
                        principalTable: "InvItemCategories",
                        principalColumn: "InvItemCategoryId");
                    table.ForeignKey(
                        name: "FK_InvItems_InvItemGroups_InvItemGroupId",
                        column: x => x.InvItemGroupId,
                        principalTable: "InvItemGroups",
                        principalColumn: "InvItemGroupId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvItems_InvUnits_BaseUnitId",
                        column: x => x.BaseUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CtmTransactions",
                columns: table => new
                {
                    CtmTransactionId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    RefNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    RefDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    RefYear = table.Column<int>(type: "int", nullable: false),
                    FYear = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    BookRefNo = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    MoveType = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    DeliveryCompanyId = table.Column<long>(type: "bigint", nullable: true),
                    ToBranchId = table.Column<long>(type: "bigint", nullable: true),
                    TruckNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                    OrderNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    EmptyTotal = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: true),
                    GrandTotal = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: true),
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
                    table.PrimaryKey("PK_CtmTransactions", x => x.CtmTransactionId);
                    table.ForeignKey(
                        name: "FK_CtmTransactions_AccLedgers_DeliveryCompanyId",
                        column: x => x.DeliveryCompanyId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmTransactions_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmTransactions_AdmBranches_ToBranchId",
                        column: x => x.ToBranchId,
                        principalTable: "AdmBranches",
                        principalColumn: "BranchId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "SalesTransactions",
                columns: table => new
                {
                    SalesTransactionId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    AccFinancialYearId = table.Column<long>(type: "bigint", nullable: false),
                    SalesNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SalesDate = table.Column<DateOnly>(type: "date", nullable: false),
                    CustomerLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ShipToLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    InvSalesOrderId = table.Column<long>(type: "bigint", nullable: true),
                    OrderNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeliveryChallanNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeliveryChallanDate = table.Column<DateOnly>(type: "date", nullable: true),
                    DeliveryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    PaymentTerms = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DueDays = table.Column<int>(type: "int", nullable: true),
                    VehicleNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Representative = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DoctorName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AdditionalSalesDetails = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SalesRemarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: true),
                    InvLocationId = table.Column<long>(type: "bigint", nullable: true),
                    GrossAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ItemDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ProductDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BillDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TaxableAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CgstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SgstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IgstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    RoundOffAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    NetAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BalanceAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IsInterState = table.Column<bool>(type: "bit", nullable: false),
                    EnableItemDiscount = table.Column<bool>(type: "bit", nullable: false),
                    EnableProductDiscount = table.Column<bool>(type: "bit", nullable: false),
                    EnableBillDiscount = table.Column<bool>(type: "bit", nullable: false),
                    EnableGst = table.Column<bool>(type: "bit", nullable: false),
                    EnableCostCentre = table.Column<bool>(type: "bit", nullable: false),
                    EnableBudget = table.Column<bool>(type: "bit", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    StatusBeforeCancellation = table.Column<int>(type: "int", nullable: true),
                    CancelledBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CancelledOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RestoredBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    RestoredOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AccVoucherId = table.Column<long>(type: "bigint", nullable: true),
                    Narration = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TallyExportStatus = table.Column<int>(type: "int", nullable: false),
                    TallyVoucherGuid = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TallyLastExportedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TallyLastExportError = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SalesTransactions", x => x.SalesTransactionId);
                    table.ForeignKey(
                        name: "FK_SalesTransactions_AccFinancialYears_AccFinancialYearId",
                        column: x => x.AccFinancialYearId,
                        principalTable: "AccFinancialYears",
                        principalColumn: "AccFinancialYearId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SalesTransactions_AccLedgers_CustomerLedgerId",
                        column: x => x.CustomerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SalesTransactions_AccLedgers_ShipToLedgerId",
                        column: x => x.ShipToLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_SalesTransactions_AccVouchers_AccVoucherId",
                        column: x => x.AccVoucherId,
                        principalTable: "AccVouchers",
                        principalColumn: "AccVoucherId");
                    table.ForeignKey(
                        name: "FK_SalesTransactions_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId");
                    table.ForeignKey(
                        name: "FK_SalesTransactions_InvLocations_InvLocationId",
                        column: x => x.InvLocationId,
                        principalTable: "InvLocations",
                        principalColumn: "InvLocationId");
                    table.ForeignKey(
                        name: "FK_SalesTransactions_InvSalesOrders_InvSalesOrderId",
                        column: x => x.InvSalesOrderId,
                        principalTable: "InvSalesOrders",
                        principalColumn: "InvSalesOrderId");
                });

            migrationBuilder.CreateTable(
                name: "WhCargoInwards",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    InwardNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    InwardDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    InwardType = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    WarehouseId = table.Column<long>(type: "bigint", nullable: false),
                    ReceivingLocationId = table.Column<long>(type: "bigint", nullable: true),
                    ImporterLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ImporterProfileId = table.Column<long>(type: "bigint", nullable: true),
                    SupplierInvoiceNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SupplierInvoiceDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TransporterName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    VehicleNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContainerNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SealNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DeliveryChallanNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EWayBillNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_WhCargoInwards", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhCargoInwards_AccLedgers_ImporterLedgerId",
                        column: x => x.ImporterLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_WhCargoInwards_WhImporterProfiles_ImporterProfileId",
                        column: x => x.ImporterProfileId,
                        principalTable: "WhImporterProfiles",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_WhCargoInwards_WhLocations_ReceivingLocationId",
                        column: x => x.ReceivingLocationId,
                        principalTable: "WhLocations",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_WhCargoInwards_WhWarehouses_WarehouseId",
                        column: x => x.WarehouseId,
                        principalTable: "WhWarehouses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AccVoucherBillAllocations",
                columns: table => new
                {
                    AccVoucherBillAllocationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccVoucherDetailId = table.Column<long>(type: "bigint", nullable: false),
                    ReferenceType = table.Column<int>(type: "int", nullable: false),
                    ReferenceNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    DueDate = table.Column<DateOnly>(type: "date", nullable: true),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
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
                    table.PrimaryKey("PK_AccVoucherBillAllocations", x => x.AccVoucherBillAllocationId);
                    table.ForeignKey(
                        name: "FK_AccVoucherBillAllocations_AccVoucherDetails_AccVoucherDetailId",
                        column: x => x.AccVoucherDetailId,
                        principalTable: "AccVoucherDetails",
                        principalColumn: "AccVoucherDetailId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AccVoucherCostAllocations",
                columns: table => new
                {
                    AccVoucherCostAllocationId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccVoucherDetailId = table.Column<long>(type: "bigint", nullable: false),
                    AccCostCentreId = table.Column<long>(type: "bigint", nullable: false),
                    AccBudgetId = table.Column<long>(type: "bigint", nullable: true),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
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
                    table.PrimaryKey("PK_AccVoucherCostAllocations", x => x.AccVoucherCostAllocationId);
                    table.ForeignKey(
                        name: "FK_AccVoucherCostAllocations_AccBudgets_AccBudgetId",
                        column: x => x.AccBudgetId,
                        principalTable: "AccBudgets",
                        principalColumn: "AccBudgetId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_AccVoucherCostAllocations_AccCostCentres_AccCostCentreId",
                        column: x => x.AccCostCentreId,
                        principalTable: "AccCostCentres",
                        principalColumn: "AccCostCentreId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_AccVoucherCostAllocations_AccVoucherDetails_AccVoucherDetailId",
                        column: x => x.AccVoucherDetailId,
                        principalTable: "AccVoucherDetails",
                        principalColumn: "AccVoucherDetailId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CtmVehicles",
                columns: table => new
                {
                    CtmVehicleId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    VehicleNumber = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    VehicleType = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DriverName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DriverMobileNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    HelperName = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_CtmVehicles", x => x.CtmVehicleId);
                });

            migrationBuilder.CreateTable(
                name: "WhAisles",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ZoneId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhAisles", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhAisles_WhZones_ZoneId",
                        column: x => x.ZoneId,
                        principalTable: "WhZones",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "accpurchaseit",
                columns: table => new
                {
                    AccPurchaseItemId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AccPurchaseId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    LineType = table.Column<int>(type: "int", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: true),
                    HsnSacCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: true),
                    Quantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    BatchNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    ExpiryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    AlternateQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    SellingRate = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    Mrp = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    DealerPrice = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    GrossAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    ItemDiscountPercent = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    ItemDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    ProductDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    TaxableAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    GstRate = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    CgstAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    SgstAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    IgstAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    LineTotal = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    SerialNumbers = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: false),
                    PurchaseLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    AccCostCentreId = table.Column<long>(type: "bigint", nullable: true),
                    AccBudgetId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_accpurchaseit", x => x.AccPurchaseItemId);
                    table.ForeignKey(
                        name: "FK_accpurchaseit_AccBudgets_AccBudgetId",
                        column: x => x.AccBudgetId,
                        principalTable: "AccBudgets",
                        principalColumn: "AccBudgetId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchaseit_AccCostCentres_AccCostCentreId",
                        column: x => x.AccCostCentreId,
                        principalTable: "AccCostCentres",
                        principalColumn: "AccCostCentreId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchaseit_AccLedgers_PurchaseLedgerId",
                        column: x => x.PurchaseLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchaseit_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchaseit_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_accpurchaseit_accpurchase_AccPurchaseId",
                        column: x => x.AccPurchaseId,
                        principalTable: "accpurchase",
                        principalColumn: "AccPurchaseId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CtmCylinders",
                columns: table => new
                {
                    CtmCylinderId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    OriginalNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QrCode = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    QrImage = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    TrackId = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Capacity = table.Column<decimal>(type: "decimal(18,3)", precision: 18, scale: 3, nullable: false),
                    UnitId = table.Column<long>(type: "bigint", nullable: false),
                    CurrentItemId = table.Column<long>(type: "bigint", nullable: false),
                    OwnerLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    CurrentLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    PurchaseOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    TestOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    NextTestDurationDays = table.Column<int>(type: "int", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    MovementStatus = table.Column<int>(type: "int", nullable: false),
                    StatusRef = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    StatusOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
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
                    table.PrimaryKey("PK_CtmCylinders", x => x.CtmCylinderId);
                    table.ForeignKey(
                        name: "FK_CtmCylinders_AccLedgers_CurrentLedgerId",
                        column: x => x.CurrentLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinders_AccLedgers_OwnerLedgerId",
                        column: x => x.OwnerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinders_InvItems_CurrentItemId",
                        column: x => x.CurrentItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinders_InvUnits_UnitId",
                        column: x => x.UnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "InvItemAlternativeUnits",
                columns: table => new
                {
                    InvItemAlternativeUnitId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    AlternativeUnitId = table.Column<long>(type: "bigint", nullable: false),
                    ConversionFactor = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IsDefaultPurchaseUnit = table.Column<bool>(type: "bit", nullable: false),
                    IsDefaultSalesUnit = table.Column<bool>(type: "bit", nullable: false),
                    DecimalPlaces = table.Column<int>(type: "int", nullable: false),
                    AllowPurchase = table.Column<bool>(type: "bit", nullable: false),
                    AllowSales = table.Column<bool>(type: "bit", nullable: false),
                    AllowStockTransfer = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvItemAlternativeUnits", x => x.InvItemAlternativeUnitId);
                    table.ForeignKey(
                        name: "FK_InvItemAlternativeUnits_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvItemAlternativeUnits_InvUnits_AlternativeUnitId",
                        column: x => x.AlternativeUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvItemBarcodes",
                columns: table => new
                {
                    InvItemBarcodeId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: true),
                    Barcode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BarcodeType = table.Column<int>(type: "int", nullable: false),
                    PackingQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvItemBarcodes", x => x.InvItemBarcodeId);
                    table.ForeignKey(
                        name: "FK_InvItemBarcodes_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvItemBarcodes_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId");
                });

            migrationBuilder.CreateTable(
                name: "InvItemOpeningStocks",
                columns: table => new
                {
                    InvItemOpeningStockId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    AccFinancialYearId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: false),
                    InvLocationId = table.Column<long>(type: "bigint", nullable: true),
                    InvRackId = table.Column<long>(type: "bigint", nullable: true),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    ConversionFactor = table.Column<decimal>(type: "decimal(18,6)", precision: 18, scale: 6, nullable: false),
                    BaseQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    StockValue = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    BatchNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    ManufacturingDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ExpiryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SerialNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    ReferenceNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    OpeningDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    IsPosted = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvItemOpeningStocks", x => x.InvItemOpeningStockId);
                    table.ForeignKey(
                        name: "FK_InvItemOpeningStocks_AccFinancialYears_AccFinancialYearId",
                        column: x => x.AccFinancialYearId,
                        principalTable: "AccFinancialYears",
                        principalColumn: "AccFinancialYearId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemOpeningStocks_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemOpeningStocks_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemOpeningStocks_InvLocations_InvLocationId",
                        column: x => x.InvLocationId,
                        principalTable: "InvLocations",
                        principalColumn: "InvLocationId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemOpeningStocks_InvRacks_InvRackId",
                        column: x => x.InvRackId,
                        principalTable: "InvRacks",
                        principalColumn: "InvRackId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemOpeningStocks_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "InvItemPrices",
                columns: table => new
                {
                    InvItemPriceId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    PriceType = table.Column<int>(type: "int", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    MinimumRate = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    MaximumRate = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DiscountPercentage = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    EffectiveFrom = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EffectiveTo = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsTaxInclusive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvItemPrices", x => x.InvItemPriceId);
                    table.ForeignKey(
                        name: "FK_InvItemPrices_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvItemPrices_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvItemSerials",
                columns: table => new
                {
                    InvItemSerialId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    SerialNo = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: false),
                    ManufacturerSerialNo = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    InternalSerialNo = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    SerialBarcode = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: true),
                    InvLocationId = table.Column<long>(type: "bigint", nullable: true),
                    InvRackId = table.Column<long>(type: "bigint", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
                    WarrantyStartDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    WarrantyExpiryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    WarrantyPeriodMonths = table.Column<int>(type: "int", nullable: true),
                    ReservedForBranchId = table.Column<long>(type: "bigint", nullable: true),
                    ReservedForLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    ReservedForVoucherId = table.Column<long>(type: "bigint", nullable: true),
                    ReservationExpiry = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvItemSerials", x => x.InvItemSerialId);
                    table.ForeignKey(
                        name: "FK_InvItemSerials_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemSerials_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemSerials_InvLocations_InvLocationId",
                        column: x => x.InvLocationId,
                        principalTable: "InvLocations",
                        principalColumn: "InvLocationId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemSerials_InvRacks_InvRackId",
                        column: x => x.InvRackId,
                        principalTable: "InvRacks",
                        principalColumn: "InvRackId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "InvPartNumbers",
                columns: table => new
                {
                    InvPartNoId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    AccLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    PartNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PartDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PartyType = table.Column<int>(type: "int", nullable: false),
                    IsDefault = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_InvPartNumbers", x => x.InvPartNoId);
                    table.ForeignKey(
                        name: "FK_InvPartNumbers_AccLedgers_AccLedgerId",
                        column: x => x.AccLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_InvPartNumbers_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvSalesOrderItems",
                columns: table => new
                {
                    InvSalesOrderItemId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvSalesOrderId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    DeliveredQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GstRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_InvSalesOrderItems", x => x.InvSalesOrderItemId);
                    table.ForeignKey(
                        name: "FK_InvSalesOrderItems_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvSalesOrderItems_InvSalesOrders_InvSalesOrderId",
                        column: x => x.InvSalesOrderId,
                        principalTable: "InvSalesOrders",
                        principalColumn: "InvSalesOrderId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvSalesOrderItems_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvStockMovements",
                columns: table => new
                {
                    InvStockMovementId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    TransactionDate = table.Column<DateOnly>(type: "date", nullable: false),
                    TransactionType = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TransactionNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DocumentId = table.Column<long>(type: "bigint", nullable: false),
                    SourceDocumentLineId = table.Column<long>(type: "bigint", nullable: true),
                    OriginalMovementId = table.Column<long>(type: "bigint", nullable: true),
                    IsReversal = table.Column<bool>(type: "bit", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    InvGodownId = table.Column<long>(type: "bigint", nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    InwardQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OutwardQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    StockValue = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_InvStockMovements", x => x.InvStockMovementId);
                    table.ForeignKey(
                        name: "FK_InvStockMovements_InvDocuments_DocumentId",
                        column: x => x.DocumentId,
                        principalTable: "InvDocuments",
                        principalColumn: "InvDocumentId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvStockMovements_InvGodowns_InvGodownId",
                        column: x => x.InvGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvStockMovements_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvStockMovements_InvStockMovements_OriginalMovementId",
                        column: x => x.OriginalMovementId,
                        principalTable: "InvStockMovements",
                        principalColumn: "InvStockMovementId");
                    table.ForeignKey(
                        name: "FK_InvStockMovements_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MfgBoms",
                columns: table => new
                {
                    MfgBomId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    BomCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    FinishedItemId = table.Column<long>(type: "bigint", nullable: false),
                    FinishedItemUnitId = table.Column<long>(type: "bigint", nullable: false),
                    Version = table.Column<int>(type: "int", nullable: false),
                    EffectiveFrom = table.Column<DateOnly>(type: "date", nullable: false),
                    EffectiveTo = table.Column<DateOnly>(type: "date", nullable: true),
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
                    table.PrimaryKey("PK_MfgBoms", x => x.MfgBomId);
                    table.ForeignKey(
                        name: "FK_MfgBoms_InvItems_FinishedItemId",
                        column: x => x.FinishedItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_MfgBoms_InvUnits_FinishedItemUnitId",
                        column: x => x.FinishedItemUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SrvCustomerAssets",
                columns: table => new
                {
                    SrvCustomerAssetId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: true),
                    CategoryId = table.Column<long>(type: "bigint", nullable: true),
                    BrandId = table.Column<long>(type: "bigint", nullable: true),
                    Model = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SerialNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AssetNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PurchaseDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PurchaseInvoiceNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WarrantyFrom = table.Column<DateTime>(type: "datetime2", nullable: true),
                    WarrantyTo = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AMCFrom = table.Column<DateTime>(type: "datetime2", nullable: true),
                    AMCTo = table.Column<DateTime>(type: "datetime2", nullable: true),
                    InstallationDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Location = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AssetStatus = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_SrvCustomerAssets", x => x.SrvCustomerAssetId);
                    table.ForeignKey(
                        name: "FK_SrvCustomerAssets_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvCustomerAssets_InvBrands_BrandId",
                        column: x => x.BrandId,
                        principalTable: "InvBrands",
                        principalColumn: "InvBrandId");
                    table.ForeignKey(
                        name: "FK_SrvCustomerAssets_InvItemCategories_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "InvItemCategories",
                        principalColumn: "InvItemCategoryId");
                    table.ForeignKey(
                        name: "FK_SrvCustomerAssets_InvItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId");
                });

            migrationBuilder.CreateTable(
                name: "CtmInvoiceDcLinks",
                columns: table => new
                {
                    CtmInvoiceDcLinkId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CtmTransactionId = table.Column<long>(type: "bigint", nullable: false),
                    InvoiceNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    InvoiceDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    IsVoid = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_CtmInvoiceDcLinks", x => x.CtmInvoiceDcLinkId);
                    table.ForeignKey(
                        name: "FK_CtmInvoiceDcLinks_CtmTransactions_CtmTransactionId",
                        column: x => x.CtmTransactionId,
                        principalTable: "CtmTransactions",
                        principalColumn: "CtmTransactionId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SalesPayments",
                columns: table => new
                {
                    SalesPaymentId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SalesTransactionId = table.Column<long>(type: "bigint", nullable: false),
                    PaymentNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PaymentDate = table.Column<DateOnly>(type: "date", nullable: false),
                    PaymentMode = table.Column<int>(type: "int", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: true),
                    ReferenceNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Narration = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SalesPayments", x => x.SalesPaymentId);
                    table.ForeignKey(
                        name: "FK_SalesPayments_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId");
                    table.ForeignKey(
                        name: "FK_SalesPayments_SalesTransactions_SalesTransactionId",
                        column: x => x.SalesTransactionId,
                        principalTable: "SalesTransactions",
                        principalColumn: "SalesTransactionId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SalesTransactionItems",
                columns: table => new
                {
                    SalesTransactionItemId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SalesTransactionId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    LineType = table.Column<int>(type: "int", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    HsnSacCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: true),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    FreeQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    AlternateQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    NettRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Mrp = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    PackInformation = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    GrossAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ItemDiscountPercent = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ItemDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ProductDiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TaxableAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GstRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    CgstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SgstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    IgstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    LineTotal = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    SaleClaim = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    BatchNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ExpiryDate = table.Column<DateOnly>(type: "date", nullable: true),
                    InvLocationId = table.Column<long>(type: "bigint", nullable: true),
                    SerialNumbers = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SalesLedgerId = table.Column<long>(type: "bigint", nullable: false),
                    AccCostCentreId = table.Column<long>(type: "bigint", nullable: true),
                    AccBudgetId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_SalesTransactionItems", x => x.SalesTransactionItemId);
                    table.ForeignKey(
                        name: "FK_SalesTransactionItems_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId");
                    table.ForeignKey(
                        name: "FK_SalesTransactionItems_InvLocations_InvLocationId",
                        column: x => x.InvLocationId,
                        principalTable: "InvLocations",
                        principalColumn: "InvLocationId");
                    table.ForeignKey(
                        name: "FK_SalesTransactionItems_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId");
                    table.ForeignKey(
                        name: "FK_SalesTransactionItems_SalesTransactions_SalesTransactionId",
                        column: x => x.SalesTransactionId,
                        principalTable: "SalesTransactions",
                        principalColumn: "SalesTransactionId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "WhCargoInwardBonds",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CargoInwardId = table.Column<long>(type: "bigint", nullable: false),
                    IntoBondBillOfEntryNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IntoBondBillOfEntryDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    BillOfEntryPortCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BondCode = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BondNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BondDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BondValue = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    AssessableValue = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DutyAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    IgmNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IgmDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IcegateReference = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WarehousingExpiryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CustomsStatus = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_WhCargoInwardBonds", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhCargoInwardBonds_WhCargoInwards_CargoInwardId",
                        column: x => x.CargoInwardId,
                        principalTable: "WhCargoInwards",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CtmVehicleLoads",
                columns: table => new
                {
                    CtmVehicleLoadId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    RefNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false),
                    LoadDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FYear = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                    VehicleId = table.Column<long>(type: "bigint", nullable: false),
                    DriverName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    DriverMobileNo = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    HelperName = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    TruckNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    LedgerId = table.Column<long>(type: "bigint", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_CtmVehicleLoads", x => x.CtmVehicleLoadId);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoads_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoads_CtmVehicles_VehicleId",
                        column: x => x.VehicleId,
                        principalTable: "CtmVehicles",
                        principalColumn: "CtmVehicleId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "WhRacks",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AisleId = table.Column<long>(type: "bigint", nullable: false),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MaximumWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhRacks", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhRacks_WhAisles_AisleId",
                        column: x => x.AisleId,
                        principalTable: "WhAisles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CtmBarcodePrintLogs",
                columns: table => new
                {
                    CtmBarcodePrintLogId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CylinderId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QrCode = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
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
                    table.PrimaryKey("PK_CtmBarcodePrintLogs", x => x.CtmBarcodePrintLogId);
                    table.ForeignKey(
                        name: "FK_CtmBarcodePrintLogs_CtmCylinders_CylinderId",
                        column: x => x.CylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "CtmCylinderItemHistories",
                columns: table => new
                {
                    CtmCylinderItemHistoryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CtmCylinderId = table.Column<long>(type: "bigint", nullable: false),
                    OldItemId = table.Column<long>(type: "bigint", nullable: false),
                    NewItemId = table.Column<long>(type: "bigint", nullable: false),
                    ChangedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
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
                    table.PrimaryKey("PK_CtmCylinderItemHistories", x => x.CtmCylinderItemHistoryId);
                    table.ForeignKey(
                        name: "FK_CtmCylinderItemHistories_CtmCylinders_CtmCylinderId",
                        column: x => x.CtmCylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CtmCylinderItemHistories_InvItems_NewItemId",
                        column: x => x.NewItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinderItemHistories_InvItems_OldItemId",
                        column: x => x.OldItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "CtmCylinderOpenings",
                columns: table => new
                {
                    CtmCylinderOpeningId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderId = table.Column<long>(type: "bigint", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    OwnerLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    OpeningQty = table.Column<decimal>(type: "decimal(18,3)", precision: 18, scale: 3, nullable: false),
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
                    table.PrimaryKey("PK_CtmCylinderOpenings", x => x.CtmCylinderOpeningId);
                    table.ForeignKey(
                        name: "FK_CtmCylinderOpenings_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinderOpenings_AccLedgers_OwnerLedgerId",
                        column: x => x.OwnerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinderOpenings_CtmCylinders_CylinderId",
                        column: x => x.CylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmCylinderOpenings_InvItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "CtmProductionBatchItems",
                columns: table => new
                {
                    CtmProductionBatchItemId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CtmProductionBatchId = table.Column<long>(type: "bigint", nullable: false),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    CylinderId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    UnitId = table.Column<long>(type: "bigint", nullable: false),
                    Capacity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    AddedOn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    AddedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Removed = table.Column<bool>(type: "bit", nullable: false),
                    RemovedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RemovedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CtmTransactionDetailId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_CtmProductionBatchItems", x => x.CtmProductionBatchItemId);
                    table.ForeignKey(
                        name: "FK_CtmProductionBatchItems_CtmCylinders_CylinderId",
                        column: x => x.CylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CtmProductionBatchItems_CtmProductionBatches_CtmProductionBatchId",
                        column: x => x.CtmProductionBatchId,
                        principalTable: "CtmProductionBatches",
                        principalColumn: "CtmProductionBatchId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "CtmTransactionDetails",
                columns: table => new
                {
                    CtmTransactionDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CtmTransactionId = table.Column<long>(type: "bigint", nullable: true),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    FYear = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderId = table.Column<long>(type: "bigint", nullable: true),
                    CylinderName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    TrackId = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    RefTrackId = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    BatchNo = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    CylinderRemarks = table.Column<string>(type: "nvarchar(300)", maxLength: 300, nullable: true),
                    OwnerLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    CylinderQty = table.Column<decimal>(type: "decimal(18,3)", precision: 18, scale: 3, nullable: false),
                    BillingQty = table.Column<decimal>(type: "decimal(18,3)", precision: 18, scale: 3, nullable: false),
                    Capacity = table.Column<decimal>(type: "decimal(18,3)", precision: 18, scale: 3, nullable: true),
                    UnitId = table.Column<long>(type: "bigint", nullable: true),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: true),
                    RentAmount = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: true),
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
                    table.PrimaryKey("PK_CtmTransactionDetails", x => x.CtmTransactionDetailId);
                    table.ForeignKey(
                        name: "FK_CtmTransactionDetails_AccLedgers_OwnerLedgerId",
                        column: x => x.OwnerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmTransactionDetails_CtmCylinders_CylinderId",
                        column: x => x.CylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmTransactionDetails_CtmTransactions_CtmTransactionId",
                        column: x => x.CtmTransactionId,
                        principalTable: "CtmTransactions",
                        principalColumn: "CtmTransactionId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CtmTransactionDetails_InvItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmTransactionDetails_InvUnits_UnitId",
                        column: x => x.UnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "InvItemSerialTransactions",
                columns: table => new
                {
                    InvItemSerialTransactionId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemSerialId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    TransactionType = table.Column<int>(type: "int", nullable: false),
                    VoucherId = table.Column<long>(type: "bigint", nullable: true),
                    VoucherDetailId = table.Column<long>(type: "bigint", nullable: true),
                    TransactionDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FromGodownId = table.Column<long>(type: "bigint", nullable: true),
                    ToGodownId = table.Column<long>(type: "bigint", nullable: true),
                    PartyLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    ReferenceNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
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
                    table.PrimaryKey("PK_InvItemSerialTransactions", x => x.InvItemSerialTransactionId);
                    table.ForeignKey(
                        name: "FK_InvItemSerialTransactions_InvItemSerials_InvItemSerialId",
                        column: x => x.InvItemSerialId,
                        principalTable: "InvItemSerials",
                        principalColumn: "InvItemSerialId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvItemSerialTransactions_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "InvStockTransferIndentDetails",
                columns: table => new
                {
                    InvStockTransferIndentDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvStockTransferIndentId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    InvItemSerialId = table.Column<long>(type: "bigint", nullable: true),
                    RequestedSerialNo = table.Column<string>(type: "nvarchar(150)", maxLength: 150, nullable: true),
                    RequestedQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    ApprovedQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    TransferredQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    ReceivedQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    CancelledQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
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
                    table.PrimaryKey("PK_InvStockTransferIndentDetails", x => x.InvStockTransferIndentDetailId);
                    table.ForeignKey(
                        name: "FK_InvStockTransferIndentDetails_InvItemSerials_InvItemSerialId",
                        column: x => x.InvItemSerialId,
                        principalTable: "InvItemSerials",
                        principalColumn: "InvItemSerialId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvStockTransferIndentDetails_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_InvStockTransferIndentDetails_InvStockTransferIndents_InvStockTransferIndentId",
                        column: x => x.InvStockTransferIndentId,
                        principalTable: "InvStockTransferIndents",
                        principalColumn: "InvStockTransferIndentId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_InvStockTransferIndentDetails_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "MfgBomDetails",
                columns: table => new
                {
                    MfgBomDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MfgBomId = table.Column<long>(type: "bigint", nullable: false),
                    ComponentItemId = table.Column<long>(type: "bigint", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    ScrapPercent = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    Sequence = table.Column<int>(type: "int", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(300)", maxLength: 300, nullable: true),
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
                    table.PrimaryKey("PK_MfgBomDetails", x => x.MfgBomDetailId);
                    table.ForeignKey(
                        name: "FK_MfgBomDetails_InvItems_ComponentItemId",
                        column: x => x.ComponentItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgBomDetails_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgBomDetails_MfgBoms_MfgBomId",
                        column: x => x.MfgBomId,
                        principalTable: "MfgBoms",
                        principalColumn: "MfgBomId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MfgProductionPlans",
                columns: table => new
                {
                    MfgProductionPlanId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    PlanNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    PlanDate = table.Column<DateOnly>(type: "date", nullable: false),
                    FinishedItemId = table.Column<long>(type: "bigint", nullable: false),
                    MfgBomId = table.Column<long>(type: "bigint", nullable: false),
                    PlanQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    RequiredDate = table.Column<DateOnly>(type: "date", nullable: false),
                    SourceGodownId = table.Column<long>(type: "bigint", nullable: false),
                    DestinationGodownId = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_MfgProductionPlans", x => x.MfgProductionPlanId);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlans_InvGodowns_DestinationGodownId",
                        column: x => x.DestinationGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlans_InvGodowns_SourceGodownId",
                        column: x => x.SourceGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlans_InvItems_FinishedItemId",
                        column: x => x.FinishedItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlans_MfgBoms_MfgBomId",
                        column: x => x.MfgBomId,
                        principalTable: "MfgBoms",
                        principalColumn: "MfgBomId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "SrvAMCContracts",
                columns: table => new
                {
                    SrvAMCContractId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    SrvServiceCustomerId = table.Column<long>(type: "bigint", nullable: true),
                    CustomerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EmailId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    City = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AssetId = table.Column<long>(type: "bigint", nullable: true),
                    AMCNumber = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Plan = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StartDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    EndDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Coverage = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Visits = table.Column<int>(type: "int", nullable: true),
                    Charges = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_SrvAMCContracts", x => x.SrvAMCContractId);
                    table.ForeignKey(
                        name: "FK_SrvAMCContracts_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvAMCContracts_SrvCustomerAssets_AssetId",
                        column: x => x.AssetId,
                        principalTable: "SrvCustomerAssets",
                        principalColumn: "SrvCustomerAssetId");
                    table.ForeignKey(
                        name: "FK_SrvAMCContracts_SrvServiceCustomers_SrvServiceCustomerId",
                        column: x => x.SrvServiceCustomerId,
                        principalTable: "SrvServiceCustomers",
                        principalColumn: "SrvServiceCustomerId");
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceInwards",
                columns: table => new
                {
                    SrvServiceInwardId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ServiceNumber = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ServiceDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LedgerId = table.Column<long>(type: "bigint", nullable: false),
                    SrvServiceCustomerId = table.Column<long>(type: "bigint", nullable: true),
                    CustomerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    MobileNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerEmail = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerCity = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerPinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AssetId = table.Column<long>(type: "bigint", nullable: true),
                    IsNewAsset = table.Column<bool>(type: "bit", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: true),
                    CategoryId = table.Column<long>(type: "bigint", nullable: true),
                    BrandId = table.Column<long>(type: "bigint", nullable: true),
                    Model = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    SerialNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AssetNumber = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CoverageType = table.Column<int>(type: "int", nullable: false),
                    ActivityType = table.Column<int>(type: "int", nullable: false),
                    ExpectedDeliveryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Priority = table.Column<int>(type: "int", nullable: false),
                    ComplaintId = table.Column<long>(type: "bigint", nullable: true),
                    ComplaintDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerRemarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PhysicalCondition = table.Column<int>(type: "int", nullable: false),
                    DamageDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ReceivedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsWarrantyValid = table.Column<bool>(type: "bit", nullable: true),
                    IsAMCActive = table.Column<bool>(type: "bit", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_SrvServiceInwards", x => x.SrvServiceInwardId);
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_AccLedgers_LedgerId",
                        column: x => x.LedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_InvBrands_BrandId",
                        column: x => x.BrandId,
                        principalTable: "InvBrands",
                        principalColumn: "InvBrandId");
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_InvItemCategories_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "InvItemCategories",
                        principalColumn: "InvItemCategoryId");
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_InvItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId");
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_SrvComplaints_ComplaintId",
                        column: x => x.ComplaintId,
                        principalTable: "SrvComplaints",
                        principalColumn: "SrvComplaintId");
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_SrvCustomerAssets_AssetId",
                        column: x => x.AssetId,
                        principalTable: "SrvCustomerAssets",
                        principalColumn: "SrvCustomerAssetId");
                    table.ForeignKey(
                        name: "FK_SrvServiceInwards_SrvServiceCustomers_SrvServiceCustomerId",
                        column: x => x.SrvServiceCustomerId,
                        principalTable: "SrvServiceCustomers",
                        principalColumn: "SrvServiceCustomerId");
                });

            migrationBuilder.CreateTable(
                name: "CtmDeliveryAlerts",
                columns: table => new
                {
                    CtmDeliveryAlertId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CtmVehicleLoadId = table.Column<long>(type: "bigint", nullable: false),
                    CylinderId = table.Column<long>(type: "bigint", nullable: true),
                    CylinderName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    Message = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    ResolvedBy = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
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
                    table.PrimaryKey("PK_CtmDeliveryAlerts", x => x.CtmDeliveryAlertId);
                    table.ForeignKey(
                        name: "FK_CtmDeliveryAlerts_CtmCylinders_CylinderId",
                        column: x => x.CylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmDeliveryAlerts_CtmVehicleLoads_CtmVehicleLoadId",
                        column: x => x.CtmVehicleLoadId,
                        principalTable: "CtmVehicleLoads",
                        principalColumn: "CtmVehicleLoadId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "CtmVehicleLoadDetails",
                columns: table => new
                {
                    CtmVehicleLoadDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CtmVehicleLoadId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    CylinderId = table.Column<long>(type: "bigint", nullable: true),
                    CylinderName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    QrCode = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    UnitId = table.Column<long>(type: "bigint", nullable: true),
                    Capacity = table.Column<decimal>(type: "decimal(18,3)", precision: 18, scale: 3, nullable: false),
                    OwnerLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
                    DeliveredToLedgerId = table.Column<long>(type: "bigint", nullable: true),
                    DeliveredBy = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    PostedToCtmTransactionId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_CtmVehicleLoadDetails", x => x.CtmVehicleLoadDetailId);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoadDetails_AccLedgers_DeliveredToLedgerId",
                        column: x => x.DeliveredToLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoadDetails_AccLedgers_OwnerLedgerId",
                        column: x => x.OwnerLedgerId,
                        principalTable: "AccLedgers",
                        principalColumn: "AccLedgerId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoadDetails_CtmCylinders_CylinderId",
                        column: x => x.CylinderId,
                        principalTable: "CtmCylinders",
                        principalColumn: "CtmCylinderId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoadDetails_CtmVehicleLoads_CtmVehicleLoadId",
                        column: x => x.CtmVehicleLoadId,
                        principalTable: "CtmVehicleLoads",
                        principalColumn: "CtmVehicleLoadId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoadDetails_InvItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_CtmVehicleLoadDetails_InvUnits_UnitId",
                        column: x => x.UnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "WhBins",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    RackId = table.Column<long>(type: "bigint", nullable: false),
                    StorageTypeId = table.Column<long>(type: "bigint", nullable: true),
                    Code = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    MaximumQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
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
                    table.PrimaryKey("PK_WhBins", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhBins_WhRacks_RackId",
                        column: x => x.RackId,
                        principalTable: "WhRacks",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_WhBins_WhStorageTypes_StorageTypeId",
                        column: x => x.StorageTypeId,
                        principalTable: "WhStorageTypes",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "MfgProductionEntries",
                columns: table => new
                {
                    MfgProductionEntryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    ProductionNo = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    ProductionDate = table.Column<DateOnly>(type: "date", nullable: false),
                    MfgProductionPlanId = table.Column<long>(type: "bigint", nullable: true),
                    FinishedItemId = table.Column<long>(type: "bigint", nullable: false),
                    MfgBomId = table.Column<long>(type: "bigint", nullable: false),
                    ProductionQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    FinishedItemUnitId = table.Column<long>(type: "bigint", nullable: false),
                    SourceGodownId = table.Column<long>(type: "bigint", nullable: false),
                    DestinationGodownId = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    MaterialCost = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    LabourCost = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    OverheadCost = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    TotalCost = table.Column<decimal>(type: "decimal(18,2)", precision: 18, scale: 2, nullable: false),
                    FinishedGoodsBatchNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    FinishedGoodsSerialNumbers = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    CancelledBy = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    CancelledOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_MfgProductionEntries", x => x.MfgProductionEntryId);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntries_InvGodowns_DestinationGodownId",
                        column: x => x.DestinationGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntries_InvGodowns_SourceGodownId",
                        column: x => x.SourceGodownId,
                        principalTable: "InvGodowns",
                        principalColumn: "InvGodownId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntries_InvItems_FinishedItemId",
                        column: x => x.FinishedItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntries_InvUnits_FinishedItemUnitId",
                        column: x => x.FinishedItemUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntries_MfgBoms_MfgBomId",
                        column: x => x.MfgBomId,
                        principalTable: "MfgBoms",
                        principalColumn: "MfgBomId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntries_MfgProductionPlans_MfgProductionPlanId",
                        column: x => x.MfgProductionPlanId,
                        principalTable: "MfgProductionPlans",
                        principalColumn: "MfgProductionPlanId",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "MfgProductionPlanDetails",
                columns: table => new
                {
                    MfgProductionPlanDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MfgProductionPlanId = table.Column<long>(type: "bigint", nullable: false),
                    ComponentItemId = table.Column<long>(type: "bigint", nullable: false),
                    RequiredQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    AvailableQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    OpenPurchaseQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    ShortageQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    Sequence = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_MfgProductionPlanDetails", x => x.MfgProductionPlanDetailId);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlanDetails_InvItems_ComponentItemId",
                        column: x => x.ComponentItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlanDetails_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionPlanDetails_MfgProductionPlans_MfgProductionPlanId",
                        column: x => x.MfgProductionPlanId,
                        principalTable: "MfgProductionPlans",
                        principalColumn: "MfgProductionPlanId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceInwardAccessories",
                columns: table => new
                {
                    SrvServiceInwardAccessoryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceInwardId = table.Column<long>(type: "bigint", nullable: false),
                    AccessoryId = table.Column<long>(type: "bigint", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Condition = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SrvServiceInwardAccessories", x => x.SrvServiceInwardAccessoryId);
                    table.ForeignKey(
                        name: "FK_SrvServiceInwardAccessories_SrvAccessories_AccessoryId",
                        column: x => x.AccessoryId,
                        principalTable: "SrvAccessories",
                        principalColumn: "SrvAccessoryId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceInwardAccessories_SrvServiceInwards_SrvServiceInwardId",
                        column: x => x.SrvServiceInwardId,
                        principalTable: "SrvServiceInwards",
                        principalColumn: "SrvServiceInwardId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceJobs",
                columns: table => new
                {
                    SrvServiceJobId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceInwardId = table.Column<long>(type: "bigint", nullable: false),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    JobCardNumber = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    TechnicianId = table.Column<long>(type: "bigint", nullable: true),
                    SrvServiceCustomerId = table.Column<long>(type: "bigint", nullable: true),
                    CustomerName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EmailId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    City = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Diagnosis = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    FaultFound = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WorkRequired = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WorkPerformed = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TechnicianRemarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TestingResult = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AssignedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CompletedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_SrvServiceJobs", x => x.SrvServiceJobId);
                    table.ForeignKey(
                        name: "FK_SrvServiceJobs_SrvServiceCustomers_SrvServiceCustomerId",
                        column: x => x.SrvServiceCustomerId,
                        principalTable: "SrvServiceCustomers",
                        principalColumn: "SrvServiceCustomerId");
                    table.ForeignKey(
                        name: "FK_SrvServiceJobs_SrvServiceInwards_SrvServiceInwardId",
                        column: x => x.SrvServiceInwardId,
                        principalTable: "SrvServiceInwards",
                        principalColumn: "SrvServiceInwardId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceJobs_SrvTechnicians_TechnicianId",
                        column: x => x.TechnicianId,
                        principalTable: "SrvTechnicians",
                        principalColumn: "SrvTechnicianId");
                });

            migrationBuilder.CreateTable(
                name: "WhCargoInwardDetails",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CargoInwardId = table.Column<long>(type: "bigint", nullable: false),
                    LineNo = table.Column<int>(type: "int", nullable: false),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    UnitId = table.Column<long>(type: "bigint", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GrossWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    NetWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    PackageCount = table.Column<int>(type: "int", nullable: true),
                    PackageType = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    BatchNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ExpiryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    CargoCondition = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BinId = table.Column<long>(type: "bigint", nullable: true),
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
                    table.PrimaryKey("PK_WhCargoInwardDetails", x => x.Id);
                    table.ForeignKey(
                        name: "FK_WhCargoInwardDetails_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_WhCargoInwardDetails_InvUnits_UnitId",
                        column: x => x.UnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_WhCargoInwardDetails_WhBins_BinId",
                        column: x => x.BinId,
                        principalTable: "WhBins",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_WhCargoInwardDetails_WhCargoInwards_CargoInwardId",
                        column: x => x.CargoInwardId,
                        principalTable: "WhCargoInwards",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "MfgProductionEntryDetails",
                columns: table => new
                {
                    MfgProductionEntryDetailId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MfgProductionEntryId = table.Column<long>(type: "bigint", nullable: false),
                    ComponentItemId = table.Column<long>(type: "bigint", nullable: false),
                    RequiredQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    ConsumedQuantity = table.Column<decimal>(type: "decimal(18,4)", precision: 18, scale: 4, nullable: false),
                    InvUnitId = table.Column<long>(type: "bigint", nullable: false),
                    BatchNo = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    SerialNumbers = table.Column<string>(type: "nvarchar(2000)", maxLength: 2000, nullable: true),
                    Sequence = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_MfgProductionEntryDetails", x => x.MfgProductionEntryDetailId);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntryDetails_InvItems_ComponentItemId",
                        column: x => x.ComponentItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntryDetails_InvUnits_InvUnitId",
                        column: x => x.InvUnitId,
                        principalTable: "InvUnits",
                        principalColumn: "InvUnitId",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_MfgProductionEntryDetails_MfgProductionEntries_MfgProductionEntryId",
                        column: x => x.MfgProductionEntryId,
                        principalTable: "MfgProductionEntries",
                        principalColumn: "MfgProductionEntryId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceApprovals",
                columns: table => new
                {
                    SrvServiceApprovalId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceJobId = table.Column<long>(type: "bigint", nullable: false),
                    EstimatedLabour = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    EstimatedParts = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OtherCharges = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalEstimate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ApprovalStatus = table.Column<int>(type: "int", nullable: false),
                    ApprovalDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ApprovedBy = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SrvServiceApprovals", x => x.SrvServiceApprovalId);
                    table.ForeignKey(
                        name: "FK_SrvServiceApprovals_SrvServiceJobs_SrvServiceJobId",
                        column: x => x.SrvServiceJobId,
                        principalTable: "SrvServiceJobs",
                        principalColumn: "SrvServiceJobId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceBillings",
                columns: table => new
                {
                    SrvServiceBillingId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    SrvServiceInwardId = table.Column<long>(type: "bigint", nullable: false),
                    SrvServiceJobId = table.Column<long>(type: "bigint", nullable: true),
                    SrvServiceCustomerId = table.Column<long>(type: "bigint", nullable: true),
                    CustomerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactPerson = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ContactNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    EmailId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    City = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    PinCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    AccVoucherId = table.Column<long>(type: "bigint", nullable: true),
                    BillingNo = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    BillingDate = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LabourAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    PartsAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    OtherCharges = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TaxableAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GstAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    TotalAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_SrvServiceBillings", x => x.SrvServiceBillingId);
                    table.ForeignKey(
                        name: "FK_SrvServiceBillings_AccVouchers_AccVoucherId",
                        column: x => x.AccVoucherId,
                        principalTable: "AccVouchers",
                        principalColumn: "AccVoucherId");
                    table.ForeignKey(
                        name: "FK_SrvServiceBillings_SrvServiceCustomers_SrvServiceCustomerId",
                        column: x => x.SrvServiceCustomerId,
                        principalTable: "SrvServiceCustomers",
                        principalColumn: "SrvServiceCustomerId");
                    table.ForeignKey(
                        name: "FK_SrvServiceBillings_SrvServiceInwards_SrvServiceInwardId",
                        column: x => x.SrvServiceInwardId,
                        principalTable: "SrvServiceInwards",
                        principalColumn: "SrvServiceInwardId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceBillings_SrvServiceJobs_SrvServiceJobId",
                        column: x => x.SrvServiceJobId,
                        principalTable: "SrvServiceJobs",
                        principalColumn: "SrvServiceJobId");
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceDeliveries",
                columns: table => new
                {
                    SrvServiceDeliveryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceInwardId = table.Column<long>(type: "bigint", nullable: false),
                    SrvServiceJobId = table.Column<long>(type: "bigint", nullable: true),
                    BranchId = table.Column<long>(type: "bigint", nullable: false),
                    DeliveryDate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DeliveredTo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerRepresentative = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Status = table.Column<int>(type: "int", nullable: false),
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
                    table.PrimaryKey("PK_SrvServiceDeliveries", x => x.SrvServiceDeliveryId);
                    table.ForeignKey(
                        name: "FK_SrvServiceDeliveries_SrvServiceInwards_SrvServiceInwardId",
                        column: x => x.SrvServiceInwardId,
                        principalTable: "SrvServiceInwards",
                        principalColumn: "SrvServiceInwardId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceDeliveries_SrvServiceJobs_SrvServiceJobId",
                        column: x => x.SrvServiceJobId,
                        principalTable: "SrvServiceJobs",
                        principalColumn: "SrvServiceJobId");
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceJobLabours",
                columns: table => new
                {
                    SrvServiceJobLabourId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceJobId = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TechnicianId = table.Column<long>(type: "bigint", nullable: true),
                    Hours = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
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
                    table.PrimaryKey("PK_SrvServiceJobLabours", x => x.SrvServiceJobLabourId);
                    table.ForeignKey(
                        name: "FK_SrvServiceJobLabours_SrvServiceJobs_SrvServiceJobId",
                        column: x => x.SrvServiceJobId,
                        principalTable: "SrvServiceJobs",
                        principalColumn: "SrvServiceJobId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceJobLabours_SrvTechnicians_TechnicianId",
                        column: x => x.TechnicianId,
                        principalTable: "SrvTechnicians",
                        principalColumn: "SrvTechnicianId");
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceJobParts",
                columns: table => new
                {
                    SrvServiceJobPartId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceJobId = table.Column<long>(type: "bigint", nullable: false),
                    ItemId = table.Column<long>(type: "bigint", nullable: false),
                    Quantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Rate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    DiscountAmount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    GstRate = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Amount = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Remarks = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsStockIssued = table.Column<bool>(type: "bit", nullable: false),
                    IssuedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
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
                    table.PrimaryKey("PK_SrvServiceJobParts", x => x.SrvServiceJobPartId);
                    table.ForeignKey(
                        name: "FK_SrvServiceJobParts_InvItems_ItemId",
                        column: x => x.ItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceJobParts_SrvServiceJobs_SrvServiceJobId",
                        column: x => x.SrvServiceJobId,
                        principalTable: "SrvServiceJobs",
                        principalColumn: "SrvServiceJobId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "SrvServiceDeliveryAccessories",
                columns: table => new
                {
                    SrvServiceDeliveryAccessoryId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SrvServiceDeliveryId = table.Column<long>(type: "bigint", nullable: false),
                    AccessoryId = table.Column<long>(type: "bigint", nullable: false),
                    ReceivedQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    ReturnedQuantity = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    Condition = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_SrvServiceDeliveryAccessories", x => x.SrvServiceDeliveryAccessoryId);
                    table.ForeignKey(
                        name: "FK_SrvServiceDeliveryAccessories_SrvAccessories_AccessoryId",
                        column: x => x.AccessoryId,
                        principalTable: "SrvAccessories",
                        principalColumn: "SrvAccessoryId",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_SrvServiceDeliveryAccessories_SrvServiceDeliveries_SrvServiceDeliveryId",
                        column: x => x.SrvServiceDeliveryId,
                        principalTable: "SrvServiceDeliveries",
                        principalColumn: "SrvServiceDeliveryId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "InvItemAddl",
                columns: table => new
                {
                    InvItemAddlId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    InvItemId = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    TechnicalDescription = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Specification = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ManufacturerName = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ManufacturerPartNo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    CountryOfOrigin = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    NetWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    GrossWeight = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    Length = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    Width = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    Height = table.Column<decimal>(type: "decimal(18,2)", nullable: true),
                    DimensionUnit = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ShelfLifeDays = table.Column<int>(type: "int", nullable: true),
                    ExpiryAlertDays = table.Column<int>(type: "int", nullable: true),
                    StorageCondition = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    HandlingInstructions = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    WarrantyDetails = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ImagePath = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DocumentPath = table.Column<string>(type: "nvarchar(max)", nullable: true),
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
                    table.PrimaryKey("PK_InvItemAddl", x => x.InvItemAddlId);
                    table.ForeignKey(
                        name: "FK_InvItemAddl_InvItems_InvItemId",
                        column: x => x.InvItemId,
                        principalTable: "InvItems",
                        principalColumn: "InvItemId",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "IX_AccCostCentres_BranchId_CostCentreCode",
                table: "AccCostCentres",
                columns: new[] { "BranchId", "CostCentreCode" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccCostCentres_BranchId_CostCentreName",
                table: "AccCostCentres",
                columns: new[] { "BranchId", "CostCentreName" });

            migrationBuilder.CreateIndex(
                name: "IX_AccCostCentres_ParentCostCentreId",
                table: "AccCostCentres",
                column: "ParentCostCentreId");

            migrationBuilder.CreateIndex(
                name: "IX_AccFinancialYears_BranchId_Code",
                table: "AccFinancialYears",
                columns: new[] { "BranchId", "Code" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccGroups_BranchId_GroupCode",
                table: "AccGroups",
                columns: new[] { "BranchId", "GroupCode" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccGroups_BranchId_GroupName",
                table: "AccGroups",
                columns: new[] { "BranchId", "GroupName" });

            migrationBuilder.CreateIndex(
                name: "IX_AccGroups_ParentGroupId",
                table: "AccGroups",
                column: "ParentGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_AccPurchaseGridColumns_BranchId_ColumnKey",
                table: "AccPurchaseGridColumns",
                columns: new[] { "BranchId", "ColumnKey" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccPurchaseGridColumns_BranchId_DisplayOrder",
                table: "AccPurchaseGridColumns",
                columns: new[] { "BranchId", "DisplayOrder" });

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesGridColumns_BranchId_ColumnKey",
                table: "AccSalesGridColumns",
                columns: new[] { "BranchId", "ColumnKey" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesGridColumns_BranchId_DisplayOrder",
                table: "AccSalesGridColumns",
                columns: new[] { "BranchId", "DisplayOrder" });

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesHeaderFields_BranchId_DisplayOrder",
                table: "AccSalesHeaderFields",
                columns: new[] { "BranchId", "DisplayOrder" });

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesHeaderFields_BranchId_FieldKey",
                table: "AccSalesHeaderFields",
                columns: new[] { "BranchId", "FieldKey" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesPrintConfigurations_BranchId",
                table: "AccSalesPrintConfigurations",
                column: "BranchId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherTypes_BranchId_VoucherTypeCode",
                table: "AccVoucherTypes",
                columns: new[] { "BranchId", "VoucherTypeCode" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_CtmConfigurations_BranchId",
                table: "CtmConfigurations",
                column: "BranchId");

            migrationBuilder.CreateIndex(
                name: "IX_ImportLogs_BranchId_StartedOn",
                table: "ImportLogs",
                columns: new[] { "BranchId", "StartedOn" });

            migrationBuilder.CreateIndex(
                name: "IX_InvStockTransferIndents_RequestingBranchId_IndentNo",
                table: "InvStockTransferIndents",
                columns: new[] { "RequestingBranchId", "IndentNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_InvStockTransferIndents_SupplyingBranchId_Status_IndentDate",
                table: "InvStockTransferIndents",
                columns: new[] { "SupplyingBranchId", "Status", "IndentDate" });

            migrationBuilder.CreateIndex(
                name: "IX_AccLedgers_AccGroupId",
                table: "AccLedgers",
                column: "AccGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVouchers_AccFinancialYearId",
                table: "AccVouchers",
                column: "AccFinancialYearId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVouchers_AccVoucherTypeId",
                table: "AccVouchers",
                column: "AccVoucherTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVouchers_BranchId_VoucherDate",
                table: "AccVouchers",
                columns: new[] { "BranchId", "VoucherDate" });

            migrationBuilder.CreateIndex(
                name: "IX_AccVouchers_BranchId_VoucherNo",
                table: "AccVouchers",
                columns: new[] { "BranchId", "VoucherNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AdmMenus_BusinessModuleId",
                table: "AdmMenus",
                column: "BusinessModuleId");

            migrationBuilder.CreateIndex(
                name: "IX_AdmBranches_CompanyId",
                table: "AdmBranches",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_InvLocations_InvGodownId",
                table: "InvLocations",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgConfigurations_BranchId",
                table: "MfgConfigurations",
                column: "BranchId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MfgConfigurations_DefaultDestinationGodownId",
                table: "MfgConfigurations",
                column: "DefaultDestinationGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgConfigurations_DefaultSourceGodownId",
                table: "MfgConfigurations",
                column: "DefaultSourceGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_WhLocations_WarehouseId",
                table: "WhLocations",
                column: "WarehouseId");

            migrationBuilder.CreateIndex(
                name: "IX_AccLedgerAddl_AccLedgerId",
                table: "AccLedgerAddl",
                column: "AccLedgerId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccLedgerBank_AccLedgerId",
                table: "AccLedgerBank",
                column: "AccLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_AccLedgerBank_AccLedgerId_AccountNo",
                table: "AccLedgerBank",
                columns: new[] { "AccLedgerId", "AccountNo" });

            migrationBuilder.CreateIndex(
                name: "IX_AccPurchaseConfigurations_BranchId",
                table: "AccPurchaseConfigurations",
                column: "BranchId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccPurchaseConfigurations_ServiceExpenseLedgerId",
                table: "AccPurchaseConfigurations",
                column: "ServiceExpenseLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesConfigurations_BranchId",
                table: "AccSalesConfigurations",
                column: "BranchId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_AccSalesConfigurations_DefaultSalesLedgerId",
                table: "AccSalesConfigurations",
                column: "DefaultSalesLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmEmptyReceiveExceptions_LedgerId",
                table: "CtmEmptyReceiveExceptions",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemGroups_ParentGroupId",
                table: "InvItemGroups",
                column: "ParentGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemGroups_PurchaseLedgerId",
                table: "InvItemGroups",
                column: "PurchaseLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemGroups_SalesLedgerId",
                table: "InvItemGroups",
                column: "SalesLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrders_CustomerLedgerId",
                table: "InvSalesOrders",
                column: "CustomerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrders_InvGodownId",
                table: "InvSalesOrders",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_WhImporterProfiles_AccLedgerId",
                table: "WhImporterProfiles",
                column: "AccLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchase_AccFinancialYearId",
                table: "accpurchase",
                column: "AccFinancialYearId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchase_AccVoucherId",
                table: "accpurchase",
                column: "AccVoucherId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchase_BranchId_PurchaseNo",
                table: "accpurchase",
                columns: new[] { "BranchId", "PurchaseNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_accpurchase_BranchId_SupplierLedgerId_SupplierInvoiceNo",
                table: "accpurchase",
                columns: new[] { "BranchId", "SupplierLedgerId", "SupplierInvoiceNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_accpurchase_InvGodownId",
                table: "accpurchase",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchase_SupplierLedgerId",
                table: "accpurchase",
                column: "SupplierLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherDetails_AccLedgerId",
                table: "AccVoucherDetails",
                column: "AccLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherDetails_AccVoucherId",
                table: "AccVoucherDetails",
                column: "AccVoucherId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherDetails_CostCenterId",
                table: "AccVoucherDetails",
                column: "CostCenterId");

            migrationBuilder.CreateIndex(
                name: "IX_AdmRoleMenuPermissions_MenuId",
                table: "AdmRoleMenuPermissions",
                column: "MenuId");

            migrationBuilder.CreateIndex(
                name: "IX_AdmUsers_BranchId",
                table: "AdmUsers",
                column: "BranchId");

            migrationBuilder.CreateIndex(
                name: "IX_AdmUsers_RoleId",
                table: "AdmUsers",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_InvRacks_InvLocationId",
                table: "InvRacks",
                column: "InvLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_WhZones_LocationId",
                table: "WhZones",
                column: "LocationId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItems_BaseUnitId",
                table: "InvItems",
                column: "BaseUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItems_InvBrandId",
                table: "InvItems",
                column: "InvBrandId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItems_InvItemCategoryId",
                table: "InvItems",
                column: "InvItemCategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItems_InvItemGroupId",
                table: "InvItems",
                column: "InvItemGroupId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItems_PurchaseLedgerId",
                table: "InvItems",
                column: "PurchaseLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItems_SalesLedgerId",
                table: "InvItems",
                column: "SalesLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_BranchId_FYear",
                table: "CtmTransactions",
                columns: new[] { "BranchId", "FYear" });

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_BranchId_MoveType_BookRefNo",
                table: "CtmTransactions",
                columns: new[] { "BranchId", "MoveType", "BookRefNo" },
                unique: true,
                filter: "[IsDeleted] = 0 AND [BookRefNo] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_BranchId_MoveType_Status",
                table: "CtmTransactions",
                columns: new[] { "BranchId", "MoveType", "Status" });

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_BranchId_RefDate",
                table: "CtmTransactions",
                columns: new[] { "BranchId", "RefDate" });

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_BranchId_RefNo",
                table: "CtmTransactions",
                columns: new[] { "BranchId", "RefNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_DeliveryCompanyId",
                table: "CtmTransactions",
                column: "DeliveryCompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_LedgerId",
                table: "CtmTransactions",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactions_ToBranchId",
                table: "CtmTransactions",
                column: "ToBranchId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_AccFinancialYearId",
                table: "SalesTransactions",
                column: "AccFinancialYearId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_AccVoucherId",
                table: "SalesTransactions",
                column: "AccVoucherId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_CustomerLedgerId",
                table: "SalesTransactions",
                column: "CustomerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_InvGodownId",
                table: "SalesTransactions",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_InvLocationId",
                table: "SalesTransactions",
                column: "InvLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_InvSalesOrderId",
                table: "SalesTransactions",
                column: "InvSalesOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactions_ShipToLedgerId",
                table: "SalesTransactions",
                column: "ShipToLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwards_ImporterLedgerId",
                table: "WhCargoInwards",
                column: "ImporterLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwards_ImporterProfileId",
                table: "WhCargoInwards",
                column: "ImporterProfileId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwards_ReceivingLocationId",
                table: "WhCargoInwards",
                column: "ReceivingLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwards_WarehouseId",
                table: "WhCargoInwards",
                column: "WarehouseId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherBillAllocations_AccVoucherDetailId_ReferenceNo",
                table: "AccVoucherBillAllocations",
                columns: new[] { "AccVoucherDetailId", "ReferenceNo" });

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherCostAllocations_AccBudgetId",
                table: "AccVoucherCostAllocations",
                column: "AccBudgetId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherCostAllocations_AccCostCentreId",
                table: "AccVoucherCostAllocations",
                column: "AccCostCentreId");

            migrationBuilder.CreateIndex(
                name: "IX_AccVoucherCostAllocations_AccVoucherDetailId",
                table: "AccVoucherCostAllocations",
                column: "AccVoucherDetailId");

            migrationBuilder.CreateIndex(
                name: "IX_WhAisles_ZoneId",
                table: "WhAisles",
                column: "ZoneId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchaseit_AccBudgetId",
                table: "accpurchaseit",
                column: "AccBudgetId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchaseit_AccCostCentreId",
                table: "accpurchaseit",
                column: "AccCostCentreId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchaseit_AccPurchaseId",
                table: "accpurchaseit",
                column: "AccPurchaseId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchaseit_InvItemId",
                table: "accpurchaseit",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchaseit_InvUnitId",
                table: "accpurchaseit",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_accpurchaseit_PurchaseLedgerId",
                table: "accpurchaseit",
                column: "PurchaseLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_BranchId_CylinderName",
                table: "CtmCylinders",
                columns: new[] { "BranchId", "CylinderName" },
                unique: true,
                filter: "[IsDeleted] = CAST(0 AS bit)");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_BranchId_TrackId",
                table: "CtmCylinders",
                columns: new[] { "BranchId", "TrackId" },
                unique: true,
                filter: "[TrackId] IS NOT NULL AND [TrackId] <> '0' AND [TrackId] <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_CurrentItemId",
                table: "CtmCylinders",
                column: "CurrentItemId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_CurrentLedgerId",
                table: "CtmCylinders",
                column: "CurrentLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_OwnerLedgerId",
                table: "CtmCylinders",
                column: "OwnerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_QrCode",
                table: "CtmCylinders",
                column: "QrCode");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinders_UnitId",
                table: "CtmCylinders",
                column: "UnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemAlternativeUnits_AlternativeUnitId",
                table: "InvItemAlternativeUnits",
                column: "AlternativeUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemAlternativeUnits_InvItemId",
                table: "InvItemAlternativeUnits",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemBarcodes_InvItemId",
                table: "InvItemBarcodes",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemBarcodes_InvUnitId",
                table: "InvItemBarcodes",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_AccFinancialYearId",
                table: "InvItemOpeningStocks",
                column: "AccFinancialYearId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_BranchId_AccFinancialYearId_InvItemId_InvGodownId_InvLocationId_InvRackId_BatchNo",
                table: "InvItemOpeningStocks",
                columns: new[] { "BranchId", "AccFinancialYearId", "InvItemId", "InvGodownId", "InvLocationId", "InvRackId", "BatchNo" });

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_InvGodownId",
                table: "InvItemOpeningStocks",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_InvItemId",
                table: "InvItemOpeningStocks",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_InvLocationId",
                table: "InvItemOpeningStocks",
                column: "InvLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_InvRackId",
                table: "InvItemOpeningStocks",
                column: "InvRackId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemOpeningStocks_InvUnitId",
                table: "InvItemOpeningStocks",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemPrices_InvItemId",
                table: "InvItemPrices",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemPrices_InvUnitId",
                table: "InvItemPrices",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_BranchId_InternalSerialNo",
                table: "InvItemSerials",
                columns: new[] { "BranchId", "InternalSerialNo" },
                unique: true,
                filter: "[InternalSerialNo] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_BranchId_InvItemId_Status",
                table: "InvItemSerials",
                columns: new[] { "BranchId", "InvItemId", "Status" });

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_BranchId_ManufacturerSerialNo",
                table: "InvItemSerials",
                columns: new[] { "BranchId", "ManufacturerSerialNo" },
                unique: true,
                filter: "[ManufacturerSerialNo] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_BranchId_SerialBarcode",
                table: "InvItemSerials",
                columns: new[] { "BranchId", "SerialBarcode" },
                unique: true,
                filter: "[SerialBarcode] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_BranchId_SerialNo",
                table: "InvItemSerials",
                columns: new[] { "BranchId", "SerialNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_InvGodownId",
                table: "InvItemSerials",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_InvItemId",
                table: "InvItemSerials",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_InvLocationId",
                table: "InvItemSerials",
                column: "InvLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerials_InvRackId",
                table: "InvItemSerials",
                column: "InvRackId");

            migrationBuilder.CreateIndex(
                name: "IX_InvPartNumbers_AccLedgerId",
                table: "InvPartNumbers",
                column: "AccLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_InvPartNumbers_InvItemId",
                table: "InvPartNumbers",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrderItems_InvItemId",
                table: "InvSalesOrderItems",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrderItems_InvSalesOrderId",
                table: "InvSalesOrderItems",
                column: "InvSalesOrderId");

            migrationBuilder.CreateIndex(
                name: "IX_InvSalesOrderItems_InvUnitId",
                table: "InvSalesOrderItems",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockMovements_DocumentId",
                table: "InvStockMovements",
                column: "DocumentId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockMovements_InvGodownId",
                table: "InvStockMovements",
                column: "InvGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockMovements_InvItemId",
                table: "InvStockMovements",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockMovements_InvUnitId",
                table: "InvStockMovements",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockMovements_OriginalMovementId",
                table: "InvStockMovements",
                column: "OriginalMovementId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgBoms_FinishedItemId",
                table: "MfgBoms",
                column: "FinishedItemId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgBoms_FinishedItemUnitId",
                table: "MfgBoms",
                column: "FinishedItemUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvCustomerAssets_BrandId",
                table: "SrvCustomerAssets",
                column: "BrandId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvCustomerAssets_CategoryId",
                table: "SrvCustomerAssets",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvCustomerAssets_ItemId",
                table: "SrvCustomerAssets",
                column: "ItemId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvCustomerAssets_LedgerId",
                table: "SrvCustomerAssets",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmInvoiceDcLinks_CtmTransactionId",
                table: "CtmInvoiceDcLinks",
                column: "CtmTransactionId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesPayments_LedgerId",
                table: "SalesPayments",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesPayments_SalesTransactionId",
                table: "SalesPayments",
                column: "SalesTransactionId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactionItems_InvItemId",
                table: "SalesTransactionItems",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactionItems_InvLocationId",
                table: "SalesTransactionItems",
                column: "InvLocationId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactionItems_InvUnitId",
                table: "SalesTransactionItems",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_SalesTransactionItems_SalesTransactionId",
                table: "SalesTransactionItems",
                column: "SalesTransactionId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwardBonds_CargoInwardId",
                table: "WhCargoInwardBonds",
                column: "CargoInwardId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoads_BranchId_RefNo",
                table: "CtmVehicleLoads",
                columns: new[] { "BranchId", "RefNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoads_LedgerId",
                table: "CtmVehicleLoads",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoads_VehicleId",
                table: "CtmVehicleLoads",
                column: "VehicleId");

            migrationBuilder.CreateIndex(
                name: "IX_WhRacks_AisleId",
                table: "WhRacks",
                column: "AisleId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmBarcodePrintLogs_CylinderId",
                table: "CtmBarcodePrintLogs",
                column: "CylinderId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderItemHistories_CtmCylinderId_ChangedOn",
                table: "CtmCylinderItemHistories",
                columns: new[] { "CtmCylinderId", "ChangedOn" });

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderItemHistories_NewItemId",
                table: "CtmCylinderItemHistories",
                column: "NewItemId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderItemHistories_OldItemId",
                table: "CtmCylinderItemHistories",
                column: "OldItemId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderOpenings_BranchId_CylinderId",
                table: "CtmCylinderOpenings",
                columns: new[] { "BranchId", "CylinderId" });

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderOpenings_BranchId_LedgerId",
                table: "CtmCylinderOpenings",
                columns: new[] { "BranchId", "LedgerId" });

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderOpenings_CylinderId",
                table: "CtmCylinderOpenings",
                column: "CylinderId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderOpenings_ItemId",
                table: "CtmCylinderOpenings",
                column: "ItemId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderOpenings_LedgerId",
                table: "CtmCylinderOpenings",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmCylinderOpenings_OwnerLedgerId",
                table: "CtmCylinderOpenings",
                column: "OwnerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmProductionBatchItems_CtmProductionBatchId",
                table: "CtmProductionBatchItems",
                column: "CtmProductionBatchId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmProductionBatchItems_CylinderId",
                table: "CtmProductionBatchItems",
                column: "CylinderId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactionDetails_CtmTransactionId_LineNo",
                table: "CtmTransactionDetails",
                columns: new[] { "CtmTransactionId", "LineNo" },
                unique: true,
                filter: "[CtmTransactionId] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactionDetails_CylinderId",
                table: "CtmTransactionDetails",
                column: "CylinderId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactionDetails_ItemId",
                table: "CtmTransactionDetails",
                column: "ItemId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactionDetails_OwnerLedgerId",
                table: "CtmTransactionDetails",
                column: "OwnerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmTransactionDetails_UnitId",
                table: "CtmTransactionDetails",
                column: "UnitId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerialTransactions_InvItemId",
                table: "InvItemSerialTransactions",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerialTransactions_InvItemSerialId_TransactionDate",
                table: "InvItemSerialTransactions",
                columns: new[] { "InvItemSerialId", "TransactionDate" });

            migrationBuilder.CreateIndex(
                name: "IX_InvItemSerialTransactions_VoucherId_VoucherDetailId",
                table: "InvItemSerialTransactions",
                columns: new[] { "VoucherId", "VoucherDetailId" });

            migrationBuilder.CreateIndex(
                name: "IX_InvStockTransferIndentDetails_InvItemId",
                table: "InvStockTransferIndentDetails",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockTransferIndentDetails_InvItemSerialId",
                table: "InvStockTransferIndentDetails",
                column: "InvItemSerialId");

            migrationBuilder.CreateIndex(
                name: "IX_InvStockTransferIndentDetails_InvStockTransferIndentId_InvItemId",
                table: "InvStockTransferIndentDetails",
                columns: new[] { "InvStockTransferIndentId", "InvItemId" });

            migrationBuilder.CreateIndex(
                name: "IX_InvStockTransferIndentDetails_InvUnitId",
                table: "InvStockTransferIndentDetails",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgBomDetails_ComponentItemId",
                table: "MfgBomDetails",
                column: "ComponentItemId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgBomDetails_InvUnitId",
                table: "MfgBomDetails",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgBomDetails_MfgBomId_ComponentItemId",
                table: "MfgBomDetails",
                columns: new[] { "MfgBomId", "ComponentItemId" });

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlans_BranchId_PlanNo",
                table: "MfgProductionPlans",
                columns: new[] { "BranchId", "PlanNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlans_BranchId_Status",
                table: "MfgProductionPlans",
                columns: new[] { "BranchId", "Status" });

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlans_DestinationGodownId",
                table: "MfgProductionPlans",
                column: "DestinationGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlans_FinishedItemId",
                table: "MfgProductionPlans",
                column: "FinishedItemId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlans_MfgBomId",
                table: "MfgProductionPlans",
                column: "MfgBomId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlans_SourceGodownId",
                table: "MfgProductionPlans",
                column: "SourceGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvAMCContracts_AssetId",
                table: "SrvAMCContracts",
                column: "AssetId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvAMCContracts_LedgerId",
                table: "SrvAMCContracts",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvAMCContracts_SrvServiceCustomerId",
                table: "SrvAMCContracts",
                column: "SrvServiceCustomerId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_AssetId",
                table: "SrvServiceInwards",
                column: "AssetId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_BrandId",
                table: "SrvServiceInwards",
                column: "BrandId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_CategoryId",
                table: "SrvServiceInwards",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_ComplaintId",
                table: "SrvServiceInwards",
                column: "ComplaintId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_ItemId",
                table: "SrvServiceInwards",
                column: "ItemId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_LedgerId",
                table: "SrvServiceInwards",
                column: "LedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwards_SrvServiceCustomerId",
                table: "SrvServiceInwards",
                column: "SrvServiceCustomerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmDeliveryAlerts_CtmVehicleLoadId",
                table: "CtmDeliveryAlerts",
                column: "CtmVehicleLoadId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmDeliveryAlerts_CylinderId",
                table: "CtmDeliveryAlerts",
                column: "CylinderId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoadDetails_CtmVehicleLoadId_LineNo",
                table: "CtmVehicleLoadDetails",
                columns: new[] { "CtmVehicleLoadId", "LineNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoadDetails_CylinderId",
                table: "CtmVehicleLoadDetails",
                column: "CylinderId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoadDetails_DeliveredToLedgerId",
                table: "CtmVehicleLoadDetails",
                column: "DeliveredToLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoadDetails_ItemId",
                table: "CtmVehicleLoadDetails",
                column: "ItemId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoadDetails_OwnerLedgerId",
                table: "CtmVehicleLoadDetails",
                column: "OwnerLedgerId");

            migrationBuilder.CreateIndex(
                name: "IX_CtmVehicleLoadDetails_UnitId",
                table: "CtmVehicleLoadDetails",
                column: "UnitId");

            migrationBuilder.CreateIndex(
                name: "IX_WhBins_RackId",
                table: "WhBins",
                column: "RackId");

            migrationBuilder.CreateIndex(
                name: "IX_WhBins_StorageTypeId",
                table: "WhBins",
                column: "StorageTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_BranchId_ProductionNo",
                table: "MfgProductionEntries",
                columns: new[] { "BranchId", "ProductionNo" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_BranchId_Status",
                table: "MfgProductionEntries",
                columns: new[] { "BranchId", "Status" });

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_DestinationGodownId",
                table: "MfgProductionEntries",
                column: "DestinationGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_FinishedItemId",
                table: "MfgProductionEntries",
                column: "FinishedItemId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_FinishedItemUnitId",
                table: "MfgProductionEntries",
                column: "FinishedItemUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_MfgBomId",
                table: "MfgProductionEntries",
                column: "MfgBomId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_MfgProductionPlanId",
                table: "MfgProductionEntries",
                column: "MfgProductionPlanId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntries_SourceGodownId",
                table: "MfgProductionEntries",
                column: "SourceGodownId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlanDetails_ComponentItemId",
                table: "MfgProductionPlanDetails",
                column: "ComponentItemId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlanDetails_InvUnitId",
                table: "MfgProductionPlanDetails",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionPlanDetails_MfgProductionPlanId",
                table: "MfgProductionPlanDetails",
                column: "MfgProductionPlanId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwardAccessories_AccessoryId",
                table: "SrvServiceInwardAccessories",
                column: "AccessoryId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceInwardAccessories_SrvServiceInwardId",
                table: "SrvServiceInwardAccessories",
                column: "SrvServiceInwardId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobs_SrvServiceCustomerId",
                table: "SrvServiceJobs",
                column: "SrvServiceCustomerId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobs_SrvServiceInwardId",
                table: "SrvServiceJobs",
                column: "SrvServiceInwardId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobs_TechnicianId",
                table: "SrvServiceJobs",
                column: "TechnicianId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwardDetails_BinId",
                table: "WhCargoInwardDetails",
                column: "BinId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwardDetails_CargoInwardId",
                table: "WhCargoInwardDetails",
                column: "CargoInwardId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwardDetails_InvItemId",
                table: "WhCargoInwardDetails",
                column: "InvItemId");

            migrationBuilder.CreateIndex(
                name: "IX_WhCargoInwardDetails_UnitId",
                table: "WhCargoInwardDetails",
                column: "UnitId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntryDetails_ComponentItemId",
                table: "MfgProductionEntryDetails",
                column: "ComponentItemId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntryDetails_InvUnitId",
                table: "MfgProductionEntryDetails",
                column: "InvUnitId");

            migrationBuilder.CreateIndex(
                name: "IX_MfgProductionEntryDetails_MfgProductionEntryId",
                table: "MfgProductionEntryDetails",
                column: "MfgProductionEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceApprovals_SrvServiceJobId",
                table: "SrvServiceApprovals",
                column: "SrvServiceJobId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceBillings_AccVoucherId",
                table: "SrvServiceBillings",
                column: "AccVoucherId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceBillings_SrvServiceCustomerId",
                table: "SrvServiceBillings",
                column: "SrvServiceCustomerId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceBillings_SrvServiceInwardId",
                table: "SrvServiceBillings",
                column: "SrvServiceInwardId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceBillings_SrvServiceJobId",
                table: "SrvServiceBillings",
                column: "SrvServiceJobId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceDeliveries_SrvServiceInwardId",
                table: "SrvServiceDeliveries",
                column: "SrvServiceInwardId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceDeliveries_SrvServiceJobId",
                table: "SrvServiceDeliveries",
                column: "SrvServiceJobId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobLabours_SrvServiceJobId",
                table: "SrvServiceJobLabours",
                column: "SrvServiceJobId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobLabours_TechnicianId",
                table: "SrvServiceJobLabours",
                column: "TechnicianId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobParts_ItemId",
                table: "SrvServiceJobParts",
                column: "ItemId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceJobParts_SrvServiceJobId",
                table: "SrvServiceJobParts",
                column: "SrvServiceJobId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceDeliveryAccessories_AccessoryId",
                table: "SrvServiceDeliveryAccessories",
                column: "AccessoryId");

            migrationBuilder.CreateIndex(
                name: "IX_SrvServiceDeliveryAccessories_SrvServiceDeliveryId",
                table: "SrvServiceDeliveryAccessories",
                column: "SrvServiceDeliveryId");

            migrationBuilder.CreateIndex(
                name: "IX_InvItemAddl_InvItemId",
                table: "InvItemAddl",
                column: "InvItemId",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops run in dependency order: tables holding foreign keys go first and the tables
            // they point at go later, because SQL Server refuses to drop a table still referenced
            // by a foreign key constraint. Moving a referenced table above any of its dependents
            // makes the rollback fail at that statement.
            migrationBuilder.DropTable(
                name: "AccAccountingConfigurations");

            migrationBuilder.DropTable(
                name: "AccBusinessTypeConfigurations");

            migrationBuilder.DropTable(
                name: "AccLedgerAddl");

            migrationBuilder.DropTable(
                name: "AccLedgerBank");

            migrationBuilder.DropTable(
                name: "AccPurchaseConfigurations");

            migrationBuilder.DropTable(
                name: "AccPurchaseGridColumns");

            migrationBuilder.DropTable(
                name: "accpurchaseit");

            migrationBuilder.DropTable(
                name: "AccSalesConfigurations");

            migrationBuilder.DropTable(
                name: "AccSalesGridColumns");

            migrationBuilder.DropTable(
                name: "AccSalesHeaderFields");

            migrationBuilder.DropTable(
                name: "AccSalesPrintConfigurations");

            migrationBuilder.DropTable(
                name: "AccVoucherBillAllocations");

            migrationBuilder.DropTable(
                name: "AccVoucherCostAllocations");

            migrationBuilder.DropTable(
                name: "AdmGstIntegrationSettings");

            migrationBuilder.DropTable(
                name: "AdmLoginOtps");

            migrationBuilder.DropTable(
                name: "AdmNumberSeries");

            migrationBuilder.DropTable(
                name: "AdmRoleBranchAccess");

            migrationBuilder.DropTable(
                name: "AdmRoleMenuPermissions");

            migrationBuilder.DropTable(
                name: "AdmTallyIntegrationSettings");

            migrationBuilder.DropTable(
                name: "CtmBarcodePrintLogs");

            migrationBuilder.DropTable(
                name: "CtmConfigurations");

            migrationBuilder.DropTable(
                name: "CtmCylinderItemHistories");

            migrationBuilder.DropTable(
                name: "CtmCylinderOpenings");

            migrationBuilder.DropTable(
                name: "CtmDeliveryAlerts");

            migrationBuilder.DropTable(
                name: "CtmEmptyReceiveExceptions");

            migrationBuilder.DropTable(
                name: "CtmInvoiceDcLinks");

            migrationBuilder.DropTable(
                name: "CtmPartyItemRates");

            migrationBuilder.DropTable(
                name: "CtmPartyItemRentals");

            migrationBuilder.DropTable(
                name: "CtmProductionBatchItems");

            migrationBuilder.DropTable(
                name: "CtmQuantityOpenings");

            migrationBuilder.DropTable(
                name: "CtmTransactionDetails");

            migrationBuilder.DropTable(
                name: "CtmVehicleLoadDetails");

            migrationBuilder.DropTable(
                name: "ImportLogs");

            migrationBuilder.DropTable(
                name: "InvFeatureSettings");

            migrationBuilder.DropTable(
                name: "InvItemAddl");

            migrationBuilder.DropTable(
                name: "InvItemAlternativeUnits");

            migrationBuilder.DropTable(
                name: "InvItemBarcodes");

            migrationBuilder.DropTable(
                name: "InvItemOpeningStocks");

            migrationBuilder.DropTable(
                name: "InvItemPrices");

            migrationBuilder.DropTable(
                name: "InvItemSerialTransactions");

            migrationBuilder.DropTable(
                name: "InvPartNumbers");

            migrationBuilder.DropTable(
                name: "InvSalesOrderItems");

            migrationBuilder.DropTable(
                name: "InvStockMovements");

            migrationBuilder.DropTable(
                name: "InvStockTransferIndentDetails");

            migrationBuilder.DropTable(
                name: "MfgBomDetails");

            migrationBuilder.DropTable(
                name: "MfgConfigurations");

            migrationBuilder.DropTable(
                name: "MfgProductionEntryDetails");

            migrationBuilder.DropTable(
                name: "MfgProductionPlanDetails");

            migrationBuilder.DropTable(
                name: "SalesPayments");

            migrationBuilder.DropTable(
                name: "SalesTransactionItems");

            migrationBuilder.DropTable(
                name: "SrvAMCContracts");

            migrationBuilder.DropTable(
                name: "SrvServiceApprovals");

            migrationBuilder.DropTable(
                name: "SrvServiceBillings");

            migrationBuilder.DropTable(
                name: "SrvServiceDeliveryAccessories");

            migrationBuilder.DropTable(
                name: "SrvServiceInwardAccessories");

            migrationBuilder.DropTable(
                name: "SrvServiceJobLabours");

            migrationBuilder.DropTable(
                name: "SrvServiceJobParts");

            migrationBuilder.DropTable(
                name: "WhCargoInwardBonds");

            migrationBuilder.DropTable(
                name: "WhCargoInwardDetails");

            // From here the drops reach parent tables whose child rows and constraints were
            // removed by the drops above. For example, accpurchaseit is dropped before accpurchase
            // and AccVoucherDetails before AccVouchers.
            migrationBuilder.DropTable(
                name: "accpurchase");

            migrationBuilder.DropTable(
                name: "AccBudgets");

            migrationBuilder.DropTable(
                name: "AccVoucherDetails");

            // AdmUsers and AdmMenus are dropped only after the login, role permission and menu
            // permission tables above, which are their dependents in this order.
            migrationBuilder.DropTable(
                name: "AdmUsers");

            migrationBuilder.DropTable(
                name: "AdmMenus");

            migrationBuilder.DropTable(
                name: "CtmProductionBatches");

            // CtmTransactions follows CtmTransactionDetails and CtmInvoiceDcLinks. It still comes
            // before CtmCylinders and CtmVehicleLoads, so anything in it that refers to those
            // tables is already gone when they are dropped.
            migrationBuilder.DropTable(
                name: "CtmTransactions");

            migrationBuilder.DropTable(
                name: "CtmCylinders");

            migrationBuilder.DropTable(
                name: "CtmVehicleLoads");

            migrationBuilder.DropTable(
                name: "InvDocuments");

            migrationBuilder.DropTable(
                name: "InvItemSerials");

            migrationBuilder.DropTable(
                name: "InvStockTransferIndents");

            migrationBuilder.DropTable(
                name: "MfgProductionEntries");

            migrationBuilder.DropTable(
                name: "SalesTransactions");

            migrationBuilder.DropTable(
                name: "SrvServiceDeliveries");

            migrationBuilder.DropTable(
                name: "SrvAccessories");

            migrationBuilder.DropTable(
                name: "WhBins");

            migrationBuilder.DropTable(
                name: "WhCargoInwards");

            // The company-wide master tables start here: financial years, cost centres, roles,
            // modules and branches. They stay until every transactional table that may refer to
            // them has been dropped.
            migrationBuilder.DropTable(
                name: "AdmFinancialYears");

            migrationBuilder.DropTable(
                name: "AccCostCentres");

            migrationBuilder.DropTable(
                name: "AdmRoles");

            migrationBuilder.DropTable(
                name: "AdmBusinessModules");

            migrationBuilder.DropTable(
                name: "AdmBranches");

            migrationBuilder.DropTable(
                name: "CtmVehicles");

            migrationBuilder.DropTable(
                name: "InvRacks");

            migrationBuilder.DropTable(
                name: "MfgProductionPlans");

            // AccVouchers is dropped after AccVoucherDetails, AccVoucherBillAllocations and
            // AccVoucherCostAllocations, and before AccFinancialYears and AccVoucherTypes, which
            // it sits between in this chain.
            migrationBuilder.DropTable(
                name: "AccVouchers");

            migrationBuilder.DropTable(
                name: "InvSalesOrders");

            migrationBuilder.DropTable(
                name: "SrvServiceJobs");

            migrationBuilder.DropTable(
                name: "WhRacks");

            migrationBuilder.DropTable(
                name: "WhStorageTypes");

            migrationBuilder.DropTable(
                name: "WhImporterProfiles");

            // AdmCompanies comes after branches, roles and financial years in the Adm chain, so
            // anything scoped to a company is already removed.
            migrationBuilder.DropTable(
                name: "AdmCompanies");

            migrationBuilder.DropTable(
                name: "InvLocations");

            migrationBuilder.DropTable(
                name: "MfgBoms");

            migrationBuilder.DropTable(
                name: "AccFinancialYears");

            migrationBuilder.DropTable(
                name: "AccVoucherTypes");

            migrationBuilder.DropTable(
                name: "SrvServiceInwards");

            migrationBuilder.DropTable(
                name: "SrvTechnicians");

            migrationBuilder.DropTable(
                name: "WhAisles");

            // InvGodowns is dropped only after InvRacks and InvLocations, which are above it.
            migrationBuilder.DropTable(
                name: "InvGodowns");

            migrationBuilder.DropTable(
                name: "SrvComplaints");

            migrationBuilder.DropTable(
                name: "SrvCustomerAssets");

            migrationBuilder.DropTable(
                name: "SrvServiceCustomers");

            migrationBuilder.DropTable(
                name: "WhZones");

            // InvItems is dropped after every inventory, sales, manufacturing, cylinder and
            // service table that refers to items. Brands, categories, groups and units come after
            // it because items refer to them.
            migrationBuilder.DropTable(
                name: "InvItems");

            // The warehouse hierarchy is dropped from the innermost level outward: bins, racks,
            // aisles, zones, locations and then warehouses, so each level goes before the level it
            // belongs to.
            migrationBuilder.DropTable(
                name: "WhLocations");

            migrationBuilder.DropTable(
                name: "InvBrands");

            migrationBuilder.DropTable(
                name: "InvItemCategories");

            migrationBuilder.DropTable(
                name: "InvItemGroups");

            migrationBuilder.DropTable(
                name: "InvUnits");

            migrationBuilder.DropTable(
                name: "WhWarehouses");

            // AccLedgers and AccGroups are dropped last because ledger, voucher, purchase and
            // sales tables throughout the list refer to them. AccGroups follows AccLedgers because
            // ledgers refer to groups.
            migrationBuilder.DropTable(
                name: "AccLedgers");

            // Running this rollback removes the whole schema along with all of its data; Up
            // creates the tables again, empty.
            migrationBuilder.DropTable(
                name: "AccGroups");
        }
    }
}
