using IxneRex.Data.Context;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;

namespace IxneRex.Tests;

/// <summary>
/// Starts the real program on a new SQLite file of its own; the start seeds it.
/// </summary>
public class ErpFactory : WebApplicationFactory<Program>
{
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"ixnerex-{Guid.NewGuid():N}.db");

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:DefaultConnection", $"Data Source={_path}");
    }

    /// <summary>
    /// Runs <paramref name="job"/> with a service of type T from a new scope of the program's container.
    /// </summary>
    public async Task<TResult> RunAsync<T, TResult>(Func<T, Task<TResult>> job) where T : notnull
    {
        using var scope = Services.CreateScope();
        return await job(scope.ServiceProvider.GetRequiredService<T>());
    }

    /// <summary>
    /// Runs <paramref name="work"/> on a DbContext from a new scope.
    /// </summary>
    public async Task<TResult> DbAsync<TResult>(Func<ErpDbContext, Task<TResult>> work)
    {
        using var scope = Services.CreateScope();
        return await work(scope.ServiceProvider.GetRequiredService<ErpDbContext>());
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        foreach (var file in new[] { _path, _path + "-wal", _path + "-shm" })
        {
            File.Delete(file);
        }
    }
}
