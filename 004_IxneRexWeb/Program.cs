using IxneRex.Data.Context;
using IxneRex.Data.Seed;
using IxneRex.Infrastructure.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

// The start of the web application that these parts belong to; its pages are not part of this
// repository. SQL Server is not available here, so EF Core's SQLite provider stands in for it.
var builder = WebApplication.CreateBuilder(args);

builder.Services.AddDbContext<ErpDbContext>(options => options
    .UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection"))
    // The migrations carry no model snapshot, so EF Core would take every start as a pending model change.
    .ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning)));
builder.Services.AddHttpContextAccessor();
builder.Services.AddHttpClient();
builder.Services.AddInfrastructure();

// Seeders run in this order, each saved before the next: later ones look up what earlier ones made.
builder.Services.AddScoped<IDbSeeder, DbSeeder>();
builder.Services.AddScoped<ISeeder, CompanySeeder>();
builder.Services.AddScoped<ISeeder, BranchSeeder>();
builder.Services.AddScoped<ISeeder, FinancialYearSeeder>();
builder.Services.AddScoped<ISeeder, RoleSeeder>();
builder.Services.AddScoped<ISeeder, UserSeeder>();
builder.Services.AddScoped<ISeeder, BusinessModuleSeeder>();
// First pass: the MOD_* parent menus that the menu seeders below hang their menus under.
builder.Services.AddScoped<ISeeder, MenuBusinessModuleSeeder>();
builder.Services.AddScoped<ISeeder, StaticMenuSeeder>();
builder.Services.AddScoped<ISeeder, HrMenuSeeder>();
builder.Services.AddScoped<ISeeder, LogisticsMenuSeeder>();
builder.Services.AddScoped<ISeeder, ManufacturingMenuSeeder>();
builder.Services.AddScoped<ISeeder, ServiceMenuSeeder>();
builder.Services.AddScoped<ISeeder, WarehouseMenuSeeder>();
builder.Services.AddScoped<ISeeder, CtmMenuSeeder>();
builder.Services.AddScoped<ISeeder, RoleMenuPermissionSeeder>();
builder.Services.AddScoped<ISeeder, RoleBranchAccessSeeder>();
// Second pass: modules for the new menus and view rights on the ancestors of the granted ones.
builder.Services.AddScoped<ISeeder, MenuBusinessModuleSeeder>();
builder.Services.AddScoped<ISeeder, AccGroupSeeder>();
builder.Services.AddScoped<ISeeder, InventoryDefaultMasterSeeder>();
builder.Services.AddScoped<ISeeder, InventoryNumberSeriesSeeder>();
builder.Services.AddScoped<ISeeder, LogisticsNumberSeriesSeeder>();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var context = scope.ServiceProvider.GetRequiredService<ErpDbContext>();
    if (context.Database.IsSqlite())
    {
        await CreateSqliteSchemaAsync(context);
    }
    await scope.ServiceProvider.GetRequiredService<IDbSeeder>().SeedAsync();
}

app.Run();

// The migrations are SQL Server DDL, which SQLite cannot run. On SQLite the schema comes from the
// model and every migration is recorded as applied, so DbSeeder's MigrateAsync finds nothing to do.
static async Task CreateSqliteSchemaAsync(ErpDbContext context)
{
    await context.Database.EnsureCreatedAsync();
    var history = context.GetService<IHistoryRepository>();
    await history.CreateIfNotExistsAsync();
    var applied = (await history.GetAppliedMigrationsAsync()).Select(x => x.MigrationId).ToHashSet();
    foreach (var migrationId in context.Database.GetMigrations().Where(id => !applied.Contains(id)))
    {
        await context.Database.ExecuteSqlRawAsync(
            history.GetInsertScript(new HistoryRow(migrationId, ProductInfo.GetVersion())));
    }
}

/// <summary>
/// Public so that the tests can start the program with WebApplicationFactory&lt;Program&gt;.
/// </summary>
public partial class Program;
