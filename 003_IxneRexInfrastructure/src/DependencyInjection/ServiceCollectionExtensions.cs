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

        // Master import: the tenant of each scope.
        services.AddScoped<IxneRex.Core.Tenancy.TenantContext>();
        services.AddScoped<IxneRex.Core.Tenancy.ITenantContext>(sp => sp.GetRequiredService<IxneRex.Core.Tenancy.TenantContext>());

        // Tally integration.
        services.AddScoped<IxneRex.Core.Interfaces.Tally.ITallyExportService, Services.Tally.TallyExportService>();
        services.AddScoped<IxneRex.Core.Interfaces.Tally.ITallyMasterExportService, Services.Tally.TallyMasterExportService>();
        services.AddScoped<IxneRex.Core.Interfaces.Tally.ITallyMasterImportService, Services.Tally.TallyMasterImportService>();

        // Inventory and manufacturing.

        // HR and payroll.
        services.AddScoped<IxneRex.Core.Interfaces.HR.IHrDepartmentService, Services.HR.HrDepartmentService>();
        services.AddScoped<IxneRex.Core.Interfaces.HR.IHrDesignationService, Services.HR.HrDesignationService>();
        services.AddScoped<IxneRex.Core.Interfaces.HR.IHrEmployeeService, Services.HR.HrEmployeeService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPaySalaryComponentService, Services.Payroll.PaySalaryComponentService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPaySalaryStructureService, Services.Payroll.PaySalaryStructureService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPayEmployeePayrollSetupService, Services.Payroll.PayEmployeePayrollSetupService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPayPayrollConfigService, Services.Payroll.PayPayrollConfigService>();
        services.AddScoped<IxneRex.Core.Interfaces.Payroll.IPayPayrollService, Services.Payroll.PayPayrollService>();

        // Service (after-sales repair).

        // Logistics.

        // CTMS.

        // Import / Export.
        services.AddScoped<IxneRex.Core.Interfaces.IImportExportService, IxneRex.Infrastructure.HouseKeeping.ImportExportService>();
        // Import progress — process-wide.
        services.AddSingleton<IImportProgressStore, ImportProgressStore>();

        return services;
    }
}
