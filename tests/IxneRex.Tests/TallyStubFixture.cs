using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace IxneRex.Tests;

/// <summary>
/// Starts the Tally stand-in (stubs/TallyStub, copied to the test output) on a free loopback port
/// and kills it when the test class is done.
/// </summary>
public class TallyStubFixture : IAsyncLifetime
{
    private Process? _process;

    public int Port { get; private set; }

    /// <summary>
    /// A loopback port that nothing listens on once this returns.
    /// </summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public async Task InitializeAsync()
    {
        Port = FreePort();
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "TallyStub.dll"));
        start.ArgumentList.Add(Port.ToString());
        _process = Process.Start(start)!;

        var ready = _process.StandardOutput.ReadLineAsync();
        var line = await ready.WaitAsync(TimeSpan.FromSeconds(30));
        Assert.Equal($"listening on http://127.0.0.1:{Port}", line);
    }

    public Task DisposeAsync()
    {
        if (_process is { HasExited: false }) _process.Kill(entireProcessTree: true);
        _process?.Dispose();
        return Task.CompletedTask;
    }
}
