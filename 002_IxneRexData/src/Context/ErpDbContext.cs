/*
 * Entity Framework Core context for the whole ERP: it exposes one entity set per table across
 * administration, accounts, sales, inventory, warehouse, CTMS, service, manufacturing, HR, payroll
 * and logistics, and builds its model from the configuration classes found in the executing
 * assembly plus a soft-delete filter extension. Both save paths call ApplyAuditInformation before
 * handing off to the base save. That step walks every tracked BaseEntity, stamps UTC creation or
 * modification times, keeps the creation columns out of updates, and turns deletions into updates
 * that set IsDeleted and DeletedOn. As a result, no tracked BaseEntity row is physically removed
 * through these save methods.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.HouseKeeping;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Entities.Manufacturing;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Entities.Service;
using IxneRex.Core.Entities.Warehouse.Masters;
using IxneRex.Core.Entities.Warehouse.Transactions;
using IxneRex.Core.Services;
using IxneRex.Data.Extensions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace IxneRex.Data.Context
{
    /// <summary>
    /// Single context for every module. It takes the generic DbContextOptions&lt;ErpDbContext&gt;,
    /// which ties the options built at registration to this context type rather than to any other
    /// DbContext in the process.
    /// </summary>
    public class ErpDbContext : DbContext
    {
        /// <summary>
        /// Injected with the options and kept for the lifetime of the context instance; it is only
        /// assigned here, in the constructor.
        /// </summary>
        private readonly ICurrentUserService _currentUserService;

        /// <summary>
        /// Both arguments come from the caller or the dependency injection container. The options
        /// carry the provider and connection, and base(options) must receive them before the model
        /// can be built.
        /// </summary>
        public ErpDbContext(DbContextOptions<ErpDbContext> options, ICurrentUserService currentUserService) : base(options)
        {
            // No null check is made, so a null service is stored as is.
            _currentUserService = currentUserService;
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Runs the base model setup first so the configuration classes and the filter below
            // are layered on top of it.
            base.OnModelCreating(modelBuilder);

            // Automatically applies all entity configurations from this assembly
            modelBuilder.ApplyConfigurationsFromAssembly(Assembly.GetExecutingAssembly());

            // GLOBAL QUERY FILTER: Automatically ignores deleted items everywhere!
            modelBuilder.ApplySoftDeleteQueryFilter();
        }

        // Administration
        public DbSet<AdmCompany> AdmCompanies => Set<AdmCompany>();
        /// <summary>
        /// Each set is an expression-bodied getter that calls Set&lt;T&gt;(), so no setter is
        /// needed. EF Core still finds the entity type through the public DbSet property, and
        /// repeated reads return the set the context already holds for that type.
        /// </summary>
        public DbSet<AdmBranch> AdmBranches => Set<AdmBranch>();
        public DbSet<AdmFinancialYear> AdmFinancialYears => Set<AdmFinancialYear>();
        public DbSet<AdmRole> AdmRoles => Set<AdmRole>();
        public DbSet<AdmUser> AdmUsers => Set<AdmUser>();
        public DbSet<AdmMenu> AdmMenus => Set<AdmMenu>();
        public DbSet<AdmRoleMenuPermission> AdmRoleMenuPermissions => Set<AdmRoleMenuPermission>();
        public DbSet<AdmRoleBranchAccess> AdmRoleBranchAccess => Set<AdmRoleBranchAccess>();
        public DbSet<AdmNumberSeries> AdmNumberSeries => Set<AdmNumberSeries>();
        public DbSet<AdmGstIntegrationSettings> AdmGstIntegrationSettings => Set<AdmGstIntegrationSettings>();
        public DbSet<AdmTallyIntegrationSettings> AdmTallyIntegrationSettings => Set<AdmTallyIntegrationSettings>();
        public DbSet<AdmLoginOtp> AdmLoginOtps => Set<AdmLoginOtp>();
        public DbSet<AdmBusinessModule> AdmBusinessModules => Set<AdmBusinessModule>();
        public DbSet<AdmGlobalConfiguration> AdmGlobalConfigurations => Set<AdmGlobalConfiguration>();
        public DbSet<AdmTallyIntegrationHistory> AdmTallyIntegrationHistories => Set<AdmTallyIntegrationHistory>();

        // Accounts
        public DbSet<AccFinancialYear> AccFinancialYears => Set<AccFinancialYear>();
        public DbSet<AccGroup> AccGroups => Set<AccGroup>();
        public DbSet<AccLedger> AccLedgers => Set<AccLedger>();
        public DbSet<AccVoucherType> AccVoucherTypes => Set<AccVoucherType>();
        public DbSet<AccVoucher> AccVouchers => Set<AccVoucher>();
        public DbSet<AccVoucherDetail> AccVoucherDetails => Set<AccVoucherDetail>();
        public DbSet<AccVoucherCostAllocation> AccVoucherCostAllocations => Set<AccVoucherCostAllocation>();
        public DbSet<AccVoucherBillAllocation> AccVoucherBillAllocations => Set<AccVoucherBillAllocation>();
        public DbSet<AccCostCentre> AccCostCentres => Set<AccCostCentre>();
        public DbSet<AccBudget> AccBudgets => Set<AccBudget>();
        public DbSet<AccAccountingConfiguration> AccAccountingConfigurations => Set<AccAccountingConfiguration>();
        public DbSet<AccPurchaseConfiguration> AccPurchaseConfigurations => Set<AccPurchaseConfiguration>();
        public DbSet<AccSalesConfiguration> AccSalesConfigurations => Set<AccSalesConfiguration>();
        public DbSet<AccSalesPrintConfiguration> AccSalesPrintConfigurations => Set<AccSalesPrintConfiguration>();
        public DbSet<AccBusinessTypeConfiguration> AccBusinessTypeConfigurations => Set<AccBusinessTypeConfiguration>();
        public DbSet<AccPurchaseGridColumn> AccPurchaseGridColumns => Set<AccPurchaseGridColumn>();
        public DbSet<AccSalesGridColumn> AccSalesGridColumns => Set<AccSalesGridColumn>();
        public DbSet<AccSalesHeaderField> AccSalesHeaderFields => Set<AccSalesHeaderField>();
        public DbSet<AccPurchase> AccPurchases => Set<AccPurchase>();
        public DbSet<AccPurchaseItem> AccPurchaseItems => Set<AccPurchaseItem>();

        // Sales
        public DbSet<SalesTransaction> SalesTransactions => Set<SalesTransaction>();
        public DbSet<SalesTransactionItem> SalesTransactionItems => Set<SalesTransactionItem>();
        public DbSet<SalesPayment> SalesPayments => Set<SalesPayment>();

        // Inventory
        public DbSet<InvFeatureSettings> InvFeatureSettings => Set<InvFeatureSettings>();
        public DbSet<InvItem> InvItems => Set<InvItem>();
        public DbSet<InvItemAddl> InvItemAdditionalInfo => Set<InvItemAddl>();
        public DbSet<InvItemGroup> InvItemGroups => Set<InvItemGroup>();
        public DbSet<InvItemCategory> InvItemCategories => Set<InvItemCategory>();
        public DbSet<InvBrand> InvBrands => Set<InvBrand>();
        public DbSet<InvUnit> InvUnits => Set<InvUnit>();
        public DbSet<InvGodown> InvGodowns => Set<InvGodown>();
        public DbSet<InvLocation> InvLocations => Set<InvLocation>();
        public DbSet<InvRack> InvRacks => Set<InvRack>();
        public DbSet<InvPartNo> InvPartNumbers => Set<InvPartNo>();
        public DbSet<InvItemBarcode> InvItemBarcodes => Set<InvItemBarcode>();
        public DbSet<InvItemPrice> InvItemPrices => Set<InvItemPrice>();
        public DbSet<InvItemAlternativeUnit> InvItemAlternativeUnits => Set<InvItemAlternativeUnit>();
        public DbSet<InvItemOpeningStock> InvItemOpeningStocks => Set<InvItemOpeningStock>();
        public DbSet<InvItemSerial> InvItemSerials => Set<InvItemSerial>();
        public DbSet<InvItemSerialTransaction> InvItemSerialTransactions => Set<InvItemSerialTransaction>();
        public DbSet<InvItemTrack> InvItemTracks => Set<InvItemTrack>();
        public DbSet<InvLabelConfig> InvLabelConfigs => Set<InvLabelConfig>();
        public DbSet<InvStockTransferIndent> InvStockTransferIndents => Set<InvStockTransferIndent>();
        public DbSet<InvStockTransferIndentDetail> InvStockTransferIndentDetails => Set<InvStockTransferIndentDetail>();
        public DbSet<InvStockMovement> InvStockMovements => Set<InvStockMovement>();
        public DbSet<InvDocument> InvDocuments => Set<InvDocument>();
        public DbSet<InvSalesOrder> InvSalesOrders => Set<InvSalesOrder>();
        public DbSet<InvSalesOrderItem> InvSalesOrderItems => Set<InvSalesOrderItem>();
        // WMS Masters
        public DbSet<WhWarehouse> WhWarehouses => Set<WhWarehouse>();
        public DbSet<WhLocation> WhLocations => Set<WhLocation>();
        public DbSet<WhZone> WhZones => Set<WhZone>();
        public DbSet<WhAisle> WhAisles => Set<WhAisle>();
        public DbSet<WhRack> WhRacks => Set<WhRack>();
        public DbSet<WhBin> WhBins => Set<WhBin>();
        public DbSet<WhStorageType> WhStorageTypes => Set<WhStorageType>();
        public DbSet<WhImporterProfile> WhImporterProfiles => Set<WhImporterProfile>();

        // WMS Transactions
        public DbSet<WhCargoInward> WhCargoInwards => Set<WhCargoInward>();
        public DbSet<WhCargoInwardDetail> WhCargoInwardDetails => Set<WhCargoInwardDetail>();
        public DbSet<WhCargoInwardBond> WhCargoInwardBonds => Set<WhCargoInwardBond>();


        // CTMS
        public DbSet<CtmConfiguration> CtmConfigurations => Set<CtmConfiguration>();
        public DbSet<CtmCylinder> CtmCylinders => Set<CtmCylinder>();
        public DbSet<CtmTransaction> CtmTransactions => Set<CtmTransaction>();
        public DbSet<CtmTransactionDetail> CtmTransactionDetails => Set<CtmTransactionDetail>();
        public DbSet<CtmCylinderItemHistory> CtmCylinderItemHistories => Set<CtmCylinderItemHistory>();
        public DbSet<CtmPartyItemRate> CtmPartyItemRates => Set<CtmPartyItemRate>();
        public DbSet<CtmPartyItemRental> CtmPartyItemRentals => Set<CtmPartyItemRental>();
        public DbSet<CtmQuantityOpening> CtmQuantityOpenings => Set<CtmQuantityOpening>();
        public DbSet<CtmCylinderOpening> CtmCylinderOpenings => Set<CtmCylinderOpening>();
        public DbSet<CtmInvoiceDcLink> CtmInvoiceDcLinks => Set<CtmInvoiceDcLink>();
        public DbSet<CtmVehicle> CtmVehicles => Set<CtmVehicle>();
        public DbSet<CtmVehicleLoad> CtmVehicleLoads => Set<CtmVehicleLoad>();
        public DbSet<CtmVehicleLoadDetail> CtmVehicleLoadDetails => Set<CtmVehicleLoadDetail>();
        public DbSet<CtmBarcodePrintLog> CtmBarcodePrintLogs => Set<CtmBarcodePrintLog>();
        public DbSet<CtmDeliveryAlert> CtmDeliveryAlerts => Set<CtmDeliveryAlert>();
        public DbSet<CtmEmptyReceiveException> CtmEmptyReceiveExceptions => Set<CtmEmptyReceiveException>();
        public DbSet<CtmEmptyReceiveDraft> CtmEmptyReceiveDrafts => Set<CtmEmptyReceiveDraft>();
        public DbSet<CtmProductionBatch> CtmProductionBatches => Set<CtmProductionBatch>();
        public DbSet<CtmProductionBatchItem> CtmProductionBatchItems => Set<CtmProductionBatchItem>();
        // Service
        public DbSet<SrvTechnician> SrvTechnicians => Set<SrvTechnician>();
        public DbSet<SrvAccessory> SrvAccessories => Set<SrvAccessory>();
        public DbSet<SrvComplaint> SrvComplaints => Set<SrvComplaint>();
        public DbSet<SrvCustomerAsset> SrvCustomerAssets => Set<SrvCustomerAsset>();
        public DbSet<SrvServiceCustomer> SrvServiceCustomers => Set<SrvServiceCustomer>();
        public DbSet<SrvAMCContract> SrvAMCContracts => Set<SrvAMCContract>();
        public DbSet<SrvServiceInward> SrvServiceInwards => Set<SrvServiceInward>();
        public DbSet<SrvServiceInwardAccessory> SrvServiceInwardAccessories => Set<SrvServiceInwardAccessory>();
        public DbSet<SrvServiceJob> SrvServiceJobs => Set<SrvServiceJob>();
        public DbSet<SrvServiceJobPart> SrvServiceJobParts => Set<SrvServiceJobPart>();
        public DbSet<SrvServiceJobLabour> SrvServiceJobLabours => Set<SrvServiceJobLabour>();
        public DbSet<SrvServiceApproval> SrvServiceApprovals => Set<SrvServiceApproval>();
        public DbSet<SrvServiceDelivery> SrvServiceDeliveries => Set<SrvServiceDelivery>();
        public DbSet<SrvServiceDeliveryAccessory> SrvServiceDeliveryAccessories => Set<SrvServiceDeliveryAccessory>();
        public DbSet<SrvServiceBilling> SrvServiceBillings => Set<SrvServiceBilling>();
        // Manufacturing
        public DbSet<MfgBom> MfgBoms => Set<MfgBom>();
        public DbSet<MfgBomDetail> MfgBomDetails => Set<MfgBomDetail>();
        public DbSet<MfgProductionPlan> MfgProductionPlans => Set<MfgProductionPlan>();
        public DbSet<MfgProductionPlanDetail> MfgProductionPlanDetails => Set<MfgProductionPlanDetail>();
        public DbSet<MfgProductionEntry> MfgProductionEntries => Set<MfgProductionEntry>();
        public DbSet<MfgProductionEntryDetail> MfgProductionEntryDetails => Set<MfgProductionEntryDetail>();
        public DbSet<MfgConfiguration> MfgConfigurations => Set<MfgConfiguration>();
        // HouseKeeping
        public DbSet<ImportLog> ImportLogs => Set<ImportLog>();
        // HR & Payroll
        public DbSet<IxneRex.Core.Entities.HR.HrDepartment> HrDepartments => Set<IxneRex.Core.Entities.HR.HrDepartment>();
        /// <summary>
        /// The HR and payroll types are written with full namespaces because the using list at the
        /// top imports neither namespace.
        /// </summary>
        public DbSet<IxneRex.Core.Entities.HR.HrDesignation> HrDesignations => Set<IxneRex.Core.Entities.HR.HrDesignation>();
        public DbSet<IxneRex.Core.Entities.HR.HrEmployee> HrEmployees => Set<IxneRex.Core.Entities.HR.HrEmployee>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayPayrollConfig> PayPayrollConfigs => Set<IxneRex.Core.Entities.Payroll.PayPayrollConfig>();
        public DbSet<IxneRex.Core.Entities.Payroll.PaySalaryComponent> PaySalaryComponents => Set<IxneRex.Core.Entities.Payroll.PaySalaryComponent>();
        public DbSet<IxneRex.Core.Entities.Payroll.PaySalaryStructure> PaySalaryStructures => Set<IxneRex.Core.Entities.Payroll.PaySalaryStructure>();
        public DbSet<IxneRex.Core.Entities.Payroll.PaySalaryStructureDetail> PaySalaryStructureDetails => Set<IxneRex.Core.Entities.Payroll.PaySalaryStructureDetail>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayEmployeePayrollSetup> PayEmployeePayrollSetups => Set<IxneRex.Core.Entities.Payroll.PayEmployeePayrollSetup>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayEmployeePayrollSetupDetail> PayEmployeePayrollSetupDetails => Set<IxneRex.Core.Entities.Payroll.PayEmployeePayrollSetupDetail>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayPayroll> PayPayrolls => Set<IxneRex.Core.Entities.Payroll.PayPayroll>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayPayrollDetail> PayPayrollDetails => Set<IxneRex.Core.Entities.Payroll.PayPayrollDetail>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayPayrollDetailEarning> PayPayrollDetailEarnings => Set<IxneRex.Core.Entities.Payroll.PayPayrollDetailEarning>();
        public DbSet<IxneRex.Core.Entities.Payroll.PayPayrollDetailDeduction> PayPayrollDetailDeductions => Set<IxneRex.Core.Entities.Payroll.PayPayrollDetailDeduction>();
        public DbSet<LogisticsConfiguration> LogisticsConfigurations => Set<LogisticsConfiguration>();
        public DbSet<LogisticsFreightRate> LogisticsFreightRates => Set<LogisticsFreightRate>();
        public DbSet<LogisticsDestination> LogisticsDestinations => Set<LogisticsDestination>();
        // Logistics
        public DbSet<LogisticsInwardCargo> LogisticsInwardCargos => Set<LogisticsInwardCargo>();
        public DbSet<LogisticsInwardCargoDetail> LogisticsInwardCargoDetails => Set<LogisticsInwardCargoDetail>();
        public DbSet<LogisticsContainer> LogisticsContainers => Set<LogisticsContainer>();
        public DbSet<LogisticsShipment> LogisticsShipments => Set<LogisticsShipment>();
        public DbSet<LogisticsShipmentCargo> LogisticsShipmentCargos => Set<LogisticsShipmentCargo>();
        public DbSet<LogisticsShipmentContainer> LogisticsShipmentContainers => Set<LogisticsShipmentContainer>();
        public DbSet<LogisticsOutwardCargo> LogisticsOutwardCargos => Set<LogisticsOutwardCargo>();
        public DbSet<LogisticsOutwardCargoDetail> LogisticsOutwardCargoDetails => Set<LogisticsOutwardCargoDetail>();
        public DbSet<LogisticsImportCargo> LogisticsImportCargos => Set<LogisticsImportCargo>();
        public DbSet<LogisticsImportCargoDetail> LogisticsImportCargoDetails => Set<LogisticsImportCargoDetail>();
        public DbSet<LogisticsCharge> LogisticsCharges => Set<LogisticsCharge>();
        public DbSet<LogisticsTracking> LogisticsTrackingEvents => Set<LogisticsTracking>();
        public DbSet<LogisticsShippingLine> LogisticsShippingLines => Set<LogisticsShippingLine>();
        public DbSet<LogisticsVessel> LogisticsVessels => Set<LogisticsVessel>();




        /// <summary>
        /// Shared by both save overrides and must run before the base save, because it rewrites
        /// entry states and values that the base save then turns into SQL. Only entries whose
        /// entity derives from BaseEntity are visited; other tracked types pass through unchanged.
        /// Reading ChangeTracker.Entries runs change detection when automatic detection is on, so
        /// property edits made on tracked objects are already reflected in entry.State here.
        /// </summary>
        private void ApplyAuditInformation()
        {
            // The loop only edits entries and never adds or removes them, so changing a state
            // while enumerating is safe.
            foreach (var entry in ChangeTracker.Entries<IxneRex.Core.Entities.Common.BaseEntity>())
            {
                // Unchanged and Detached entries match no case and are left exactly as they are.
                switch (entry.State)
                {
                    // New rows always start live. UserCreatedOn is overwritten with the current
                    // UTC time even if the caller set a value. UserCreated is not assigned here,
                    // so whatever the entity carries is inserted.
                    case EntityState.Added:
                        entry.Entity.IsDeleted = false;
                        entry.Entity.UserCreatedOn = DateTime.UtcNow;
                        break;

                    // Updates keep the original creator and creation time. Marking the two
                    // properties as not modified drops them from the UPDATE statement. For
                    // example, an object attached with Update() and a default UserCreatedOn of
                    // 0001-01-01 would otherwise overwrite the stored creation date. UserModified
                    // is not assigned here.
                    case EntityState.Modified:
                        // Prevent updating the 'Created' columns
                        entry.Property(x => x.UserCreated).IsModified = false;
                        // This must come after the state has become Modified. The entry is already
                        // Modified in this case, so the flags apply to this save.
                        entry.Property(x => x.UserCreatedOn).IsModified = false;
                        // Auto-update modification timestamp
                        entry.Entity.UserModifiedOn = DateTime.UtcNow;
                        // UserModifiedOn is set to the current UTC time on every modified entry,
                        // including entries where no other property changed but the state was set
                        // explicitly.
                        break;

                    // A Remove call reaches here as Deleted. Switching the entry to Modified makes
                    // EF Core issue an UPDATE instead of a DELETE, so the row stays in the table.
                    // The model's soft-delete filter then keeps it out of later queries.
                    case EntityState.Deleted:
                        // Setting the state to Modified marks every non-key property as modified.
                        // The UPDATE therefore writes all current values, including the creation
                        // columns, which the Modified case above shields but this case does not.
                        // UserModifiedOn keeps its current value.
                        entry.State = EntityState.Modified; // Convert hard delete to soft delete
                        // The flag is set after the state change. Assigning the state later would
                        // not lose this value, because the flag and DeletedOn are written to the
                        // same UPDATE.
                        entry.Entity.IsDeleted = true;
                        // DeletedOn uses UTC, like the other timestamps here, so values stamped on
                        // different servers compare directly.
                        entry.Entity.DeletedOn = DateTime.UtcNow;
                        break;
                }
            }
        }

        /// <summary>
        /// Synchronous save. The audit rewrite runs first; calling the base save without it would
        /// insert rows without timestamps and physically delete removed rows.
        /// </summary>
        public override int SaveChanges()
        {
            ApplyAuditInformation();
            // The count returned by the base save includes soft-deleted rows, because they now go
            // out as updates. Removing two entities therefore still reports two affected rows.
            return base.SaveChanges();
        }

        /// <summary>
        /// Asynchronous counterpart with the same order of steps. The audit rewrite itself is
        /// synchronous and in memory, and the cancellation token is only forwarded to the base
        /// save.
        /// </summary>
        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = default)
        {
            // This must run before base.SaveChangesAsync starts, since the states it sets are read
            // when the base save builds its commands.
            ApplyAuditInformation();
            return base.SaveChangesAsync(cancellationToken);
        }
    }
}
