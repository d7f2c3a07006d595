/*
 * Keeps in-memory progress records for import runs, keyed by tenant code and run id, where the
 * code is trimmed and upper-cased. Start creates and registers a Running record with Current at
 * zero. Update and Complete act only on a record that Start has already stored, and silently do
 * nothing otherwise. Get returns the stored record or null.
 */
using System.Collections.Concurrent;
using IxneRex.Core.DTOs.HouseKeeping;

namespace IxneRex.Infrastructure.HouseKeeping;

public sealed class ImportProgressStore : IImportProgressStore
{
    private readonly ConcurrentDictionary<(string Tenant, long RunId), ImportProgressDto> _store = new();

    public ImportProgressDto Start(string tenantCode, long runId, string tableKey, int total)
    {
        var progress = new ImportProgressDto
        {
            RunId = runId,
            TableKey = tableKey,
            Status = "Running",
            Total = total,
            Current = 0
        };
        // Assigning by indexer replaces any record under the same key, so reusing a run id resets
        // its counters.
        _store[(Normalize(tenantCode), runId)] = progress;
        return progress;
    }

    public void Update(string tenantCode, long runId, Action<ImportProgressDto> update)
    {
        if (!_store.TryGetValue((Normalize(tenantCode), runId), out var progress))
            return;
        // The delegate changes the stored instance in place, so callers already holding it from
        // Start or Get see the change.
        update(progress);
    }

    public ImportProgressDto? Get(string tenantCode, long runId)
    {
        return _store.TryGetValue((Normalize(tenantCode), runId), out var progress) ? progress : null;
    }

    public void Complete(string tenantCode, long runId)
    {
        if (_store.TryGetValue((Normalize(tenantCode), runId), out var progress))
        {
            // A Failed count of one or more gives CompletedWithErrors. Current is then set to
            // Total, so a run reads as fully processed.
            progress.Status = progress.Failed > 0 ? "CompletedWithErrors" : "Completed";
            progress.Current = progress.Total;
        }
    }

    /// <summary>
    /// For example, " abc " and "ABC" map to the same key.
    /// </summary>
    private static string Normalize(string tenantCode) => tenantCode.Trim().ToUpperInvariant();
}
