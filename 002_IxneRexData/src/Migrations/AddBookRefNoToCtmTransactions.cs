using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace IxneRex.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddBookRefNoToCtmTransactions : Migration
    {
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

            // No Up method appears in this class, so running this rollback removes the whole
            // schema along with all of its data, and nothing here recreates it.
            migrationBuilder.DropTable(
                name: "AccGroups");
        }
    }
}
