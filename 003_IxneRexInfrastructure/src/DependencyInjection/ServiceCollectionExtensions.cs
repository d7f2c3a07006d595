/*
 * Registers the infrastructure layer's services with the Microsoft dependency injection container
 * in one call, AddInfrastructure. Most registrations are scoped, so each scope gets its own
 * instance. The clock, sequence, GUID and code generators and the import progress store are
 * singletons shared by every scope and thread. The ErpDbContext must already be registered by the
 * caller: the base DbContext is forwarded to it with GetRequiredService, which throws when it is
 * missing. Through that forward, the repositories and services of one scope resolve the same
 * context instance.
 */
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Inventory;
using IxneRex.Core.Services;
using IxneRex.Infrastructure.HouseKeeping;
using IxneRex.Infrastructure.Repositories;
using IxneRex.Infrastructure.Services;
using IxneRex.Infrastructure.Services.Inventory;
using Microsoft.Extensions.DependencyInjection;

namespace IxneRex.Infrastructure.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registrations are appended, not replaced. Calling this twice adds duplicate descriptors, and
    /// a single resolution then gets the last one while IEnumerable resolution gets both.
    /// </summary>
    public static IServiceCollection AddInfrastructure(this IServiceCollection services)
    {
        // Singletons live for the whole process. A scoped dependency injected into one of them
        // would be captured from the first scope and reused for all later ones.
        services.AddSingleton<IxneRex.Core.Services.IClock, IxneRex.Core.Services.SystemClock>();
        // The date/time and current-user services are scoped, so each request or scope gets a
        // fresh instance rather than the process-wide one used by the clock.
        services.AddScoped<IxneRex.Core.Services.IDateTimeService, IxneRex.Core.Services.DateTimeService>();
        services.AddScoped<IxneRex.Core.Services.ICurrentUserService, IxneRex.Core.Services.CurrentUserService>();
        // The sequence generator is a single process-wide instance, so any counter it keeps is
        // shared across concurrent requests.
        services.AddSingleton<IxneRex.Core.Services.ISequenceGenerator, IxneRex.Core.Services.SequenceGenerator>();
        services.AddSingleton<IxneRex.Core.Services.IGuidGenerator, IxneRex.Core.Services.GuidGenerator>();
        services.AddSingleton<IxneRex.Core.Services.ICodeGenerator, IxneRex.Core.Services.CodeGenerator>();
        // Number series and label printing are scoped, resolving alongside the same scope's
        // context as the repositories below.
        services.AddScoped<INumberSeriesService, NumberSeriesService>();
        services.AddScoped<ILabelPrintService, LabelPrintService>();

        // Typed repositories and unit of work.
        services.AddScoped<Microsoft.EntityFrameworkCore.DbContext>(sp => sp.GetRequiredService<IxneRex.Data.Context.ErpDbContext>());
        // Open generic registration lets the container close ReadRepository<T> for whatever T is
        // requested. The repositories are registered as concrete classes, so consumers ask for the
        // class itself, not an interface.
        services.AddScoped(typeof(ReadRepository<>));
        services.AddScoped(typeof(Repository<>));
        services.AddScoped<UnitOfWork>();
        services.AddScoped<RepositoryFactory>();
        // IReadService<T> and IEntityService<T> both map to BaseEntityService<T> but are separate
        // registrations. Resolving both in one scope therefore gives two distinct objects, not one
        // shared instance.
        services.AddScoped(typeof(IReadService<>), typeof(BaseEntityService<>));
        services.AddScoped(typeof(IWriteService<>), typeof(WriteService<>));
        services.AddScoped(typeof(IEntityService<>), typeof(BaseEntityService<>));

        // Administration: sign-in, menus, permissions, company settings, Tally log.
        services.AddScoped<IPasswordHasherService, PasswordHasherService>();
        // Authentication is exposed only through IUserAuthenticationService. A consumer asking for
        // AuthenticationService directly would fail to resolve, because the concrete type is not
        // registered on its own.
        services.AddScoped<IUserAuthenticationService, AuthenticationService>();
        services.AddScoped<IMenuService, MenuService>();
        services.AddScoped<IPermissionService, PermissionService>();
        // The relative Services prefix resolves against the enclosing IxneRex.Infrastructure
        // namespace, so these implementations come from IxneRex.Infrastructure.Services.
        services.AddScoped<IxneRex.Core.Interfaces.Administration.IGlobalConfigurationService, Services.Administration.GlobalConfigurationService>();
        services.AddScoped<IxneRex.Core.Interfaces.Administration.ITallyIntegrationHistoryService, Services.Administration.TallyIntegrationHistoryService>();

        // Accounts and GST returns.
        services.AddScoped<IxneRex.Core.Interfaces.IAccGroupService, IxneRex.Core.Services.AccGroupService>();
        // The account group and ledger implementations come from IxneRex.Core.Services. The GST
        // return report services below are implemented in the infrastructure's own Services.Sales
        // namespace.
        services.AddScoped<IxneRex.Core.Interfaces.Accounts.IAccLedgerAddlService, IxneRex.Core.Services.AccLedgerAddlService>();
        services.AddScoped<IxneRex.Core.Interfaces.Accounts.IAccLedgerBankService, IxneRex.Core.Services.AccLedgerBankService>();
        services.AddScoped<IxneRex.Core.Interfaces.Sales.IGstr1B2bReportService, Services.Sales.Gstr1B2bReportService>();
        services.AddScoped<IxneRex.Core.Interfaces.Sales.IGstr1B2cReportService, Services.Sales.Gstr1B2cReportService>();
        services.AddScoped<IxneRex.Core.Interfaces.Sales.IGstr1HsnReportService, Services.Sales.Gstr1HsnReportService>();

        // Owner dashboard.
        services.AddScoped<IxneRex.Core.Interfaces.Owner.IOwnerDashboardService, Services.Owner.OwnerDashboardService>();

        // Master import: the tenant of each scope.
        services.AddScoped<IxneRex.Core.Tenancy.TenantContext>();
        // The interface is forwarded to the scope's TenantContext instead of being registered with
        // its own implementation type. Code that sets the tenant on the concrete class and code
        // that reads it through ITenantContext then share one object. A separate
        // AddScoped<ITenantContext, TenantContext> would create a second, unset instance.
        services.AddScoped<IxneRex.Core.Tenancy.ITenantContext>(sp => sp.GetRequiredService<IxneRex.Core.Tenancy.TenantContext>());

        // Tally integration.
        services.AddScoped<IxneRex.Core.Interfaces.Tally.ITallyExportService, Services.Tally.TallyExportService>();
        services.AddScoped<IxneRex.Core.Interfaces.Tally.ITallyMasterExportService, Services.Tally.TallyMasterExportService>();
        // Export and import services are scoped, so a master import runs against the same scope's
        // tenant context and database context.
        services.AddScoped<IxneRex.Core.Interfaces.Tally.ITallyMasterImportService, Services.Tally.TallyMasterImportService>();

        // Inventory and manufacturing.
        services.AddScoped<IxneRex.Core.Interfaces.Manufacturing.IMfgBomService, Services.Manufacturing.MfgBomService>();
        // Manufacturing, like the modules after it, is registered one interface per
        // implementation. Adding a service means pairing its interface and class here, or
        // consumers fail to resolve at runtime.
        services.AddScoped<IxneRex.Core.Interfaces.Manufacturing.IMfgProductionPlanService, Services.Manufacturing.MfgProductionPlanService>();
        services.AddScoped<IxneRex.Core.Interfaces.Manufacturing.IMfgProductionEntryService, Services.Manufacturing.MfgProductionEntryService>();
        services.AddScoped<IxneRex.Core.Interfaces.Manufacturing.IMfgReportService, Services.Manufacturing.MfgReportService>();

        // HR and payroll.
        services.AddScoped<IxneRex.Core.Interfaces.HR.IHrDepartmentService, Services.HR.HrDepartmentService>();
        services.AddScoped<IxneRex.Core.Interfaces.HR.IHrDesignationService, Services.HR.HrDesignationService>();
        services.AddScoped<IxneRex.Core.Interfaces.HR.IHrEmployeeService, Services.HR.HrEmployeeService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPaySalaryComponentService, Services.Payroll.PaySalaryComponentService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPaySalaryStructureService, Services.Payroll.PaySalaryStructureService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPayEmployeePayrollSetupService, Services.Payroll.PayEmployeePayrollSetupService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPayPayrollConfigService, Services.Payroll.PayPayrollConfigService>();
        // The payroll processing service is scoped like its setup and configuration services, so
        // all of them see the same context within one scope.
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPayPayrollService, Services.Payroll.PayPayrollService>();

        // Service (after-sales repair).
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvTechnicianService, Services.Service.SrvTechnicianService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvAccessoryService, Services.Service.SrvAccessoryService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvComplaintService, Services.Service.SrvComplaintService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvServiceCustomerService, Services.Service.SrvServiceCustomerService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvCustomerAssetService, Services.Service.SrvCustomerAssetService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvAMCContractService, Services.Service.SrvAMCContractService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvServiceInwardService, Services.Service.SrvServiceInwardService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvServiceJobService, Services.Service.SrvServiceJobService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvServiceBillingService, Services.Service.SrvServiceBillingService>();
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvServiceDeliveryService, Services.Service.SrvServiceDeliveryService>();
        // Service-module reports are scoped, so each report request uses its own scope's context.
        services.AddScoped<IxneRex.Core.Interfaces.Service.ISrvReportService, Services.Service.SrvReportService>();

        // Logistics.
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsConfigurationService, Services.Logistics.LogisticsConfigurationService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsDestinationService, Services.Logistics.LogisticsDestinationService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsVesselService, Services.Logistics.LogisticsVesselService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsShippingLineService, Services.Logistics.LogisticsShippingLineService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsFreightRateService, Services.Logistics.LogisticsFreightRateService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsContainerService, Services.Logistics.LogisticsContainerService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsInwardCargoService, Services.Logistics.LogisticsInwardCargoService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsOutwardCargoService, Services.Logistics.LogisticsOutwardCargoService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsImportCargoService, Services.Logistics.LogisticsImportCargoService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsShipmentService, Services.Logistics.LogisticsShipmentService>();
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsChargeService, Services.Logistics.LogisticsChargeService>();
        // Each logistics service is scoped. Swapping one to singleton would capture the first
        // scope's dependencies.
        services.AddScoped<IxneRex.Core.Interfaces.Logistics.ILogisticsTrackingService, Services.Logistics.LogisticsTrackingService>();

        // CTMS.
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmConfigurationService, Services.CTMS.CtmConfigurationService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmPartyRateService, Services.CTMS.CtmPartyRateService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmRentalService, Services.CTMS.CtmRentalService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmVehicleLoadService, Services.CTMS.CtmVehicleLoadService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmTransactionService, Services.CTMS.CtmTransactionService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmProductionBatchService, Services.CTMS.CtmProductionBatchService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmEmptyReceiveService, Services.CTMS.CtmEmptyReceiveService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmDispatchService, Services.CTMS.CtmDispatchService>();
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmBillingService, Services.CTMS.CtmBillingService>();
        // The CTMS report service follows the same scoped registration as the transaction services
        // it sits beside.
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmReportService, Services.CTMS.CtmReportService>();

        // Import / Export.
        services.AddScoped<IxneRex.Core.Interfaces.IImportExportService, IxneRex.Infrastructure.HouseKeeping.ImportExportService>();
        // Import progress — process-wide.
        services.AddSingleton<IImportProgressStore, ImportProgressStore>();

        // Returns the same collection it was given, so calls can be chained. The import progress
        // store registered just above is a singleton, so progress written in one scope can be read
        // from another.
        return services;
    }
}
