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
        services.AddScoped(typeof(ReadRepository<>));
        services.AddScoped(typeof(Repository<>));
        services.AddScoped<UnitOfWork>();

        // Import / Export.
        services.AddScoped<IxneRex.Core.Interfaces.IImportExportService, IxneRex.Infrastructure.HouseKeeping.ImportExportService>();
        // Import progress — process-wide.
        services.AddSingleton<IImportProgressStore, ImportProgressStore>();

        return services;
    }
}
