/*
 * Keeps import progress keyed by tenant code and run id: Start creates an entry with its total,
 * Update changes it in place, Get reads it back.
 */
using System.Collections.Concurrent;
using IxneRex.Core.DTOs.HouseKeeping;

namespace IxneRex.Infrastructure.HouseKeeping;

public interface IImportProgressStore
{
    ImportProgressDto Start(string tenantCode, long runId, string tableKey, int total);
    void Update(string tenantCode, long runId, Action<ImportProgressDto> update);
    ImportProgressDto? Get(string tenantCode, long runId);
    void Complete(string tenantCode, long runId);
}
