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
    public static IServiceCollection AddInfrastructure(this IServiceCollection services)
    {
        // Singletons are shared for the process lifetime, so their implementations must not depend
        // on scoped services like the current user.
        services.AddSingleton<IxneRex.Core.Services.IClock, IxneRex.Core.Services.SystemClock>();
        services.AddScoped<IxneRex.Core.Services.IDateTimeService, IxneRex.Core.Services.DateTimeService>();
        services.AddScoped<IxneRex.Core.Services.ICurrentUserService, IxneRex.Core.Services.CurrentUserService>();
        // Sequence and code generators are singletons, so any counters they hold span all
        // requests.
        services.AddSingleton<IxneRex.Core.Services.ISequenceGenerator, IxneRex.Core.Services.SequenceGenerator>();
        services.AddSingleton<IxneRex.Core.Services.IGuidGenerator, IxneRex.Core.Services.GuidGenerator>();
        services.AddSingleton<IxneRex.Core.Services.ICodeGenerator, IxneRex.Core.Services.CodeGenerator>();
        services.AddScoped<INumberSeriesService, NumberSeriesService>();
        services.AddScoped<ILabelPrintService, LabelPrintService>();

        // Typed repositories and unit of work.
        services.AddScoped<Microsoft.EntityFrameworkCore.DbContext>(sp => sp.GetRequiredService<IxneRex.Data.Context.ErpDbContext>());
        services.AddScoped(typeof(ReadRepository<>));
        services.AddScoped(typeof(Repository<>));
        services.AddScoped<UnitOfWork>();
        services.AddScoped<RepositoryFactory>();
        services.AddScoped(typeof(IReadService<>), typeof(BaseEntityService<>));
        services.AddScoped(typeof(IWriteService<>), typeof(WriteService<>));
        services.AddScoped(typeof(IEntityService<>), typeof(BaseEntityService<>));

        // Administration: sign-in, menus, permissions, company settings, Tally log.
        services.AddScoped<IPasswordHasherService, PasswordHasherService>();
        services.AddScoped<IUserAuthenticationService, AuthenticationService>();
        services.AddScoped<IMenuService, MenuService>();
        services.AddScoped<IPermissionService, PermissionService>();
        services.AddScoped<IxneRex.Core.Interfaces.Administration.IGlobalConfigurationService, Services.Administration.GlobalConfigurationService>();
        services.AddScoped<IxneRex.Core.Interfaces.Administration.ITallyIntegrationHistoryService, Services.Administration.TallyIntegrationHistoryService>();

        // Accounts and GST returns.

        // Owner dashboard.
        services.AddScoped<IxneRex.Core.Interfaces.Owner.IOwnerDashboardService, Services.Owner.OwnerDashboardService>();

        // Master import: the tenant of each scope.
        services.AddScoped<IxneRex.Core.Tenancy.TenantContext>();
        services.AddScoped<IxneRex.Core.Tenancy.ITenantContext>(sp => sp.GetRequiredService<IxneRex.Core.Tenancy.TenantContext>());

        // Tally integration.

        // Inventory and manufacturing.

        // HR and payroll.

        // Service (after-sales repair).

        // Logistics.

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
        services.AddScoped<IxneRex.Core.Interfaces.CTMS.ICtmReportService, Services.CTMS.CtmReportService>();

        // Import / Export.
        services.AddScoped<IxneRex.Core.Interfaces.IImportExportService, IxneRex.Infrastructure.HouseKeeping.ImportExportService>();
        // Import progress — process-wide.
        services.AddSingleton<IImportProgressStore, ImportProgressStore>();

        return services;
    }
}
