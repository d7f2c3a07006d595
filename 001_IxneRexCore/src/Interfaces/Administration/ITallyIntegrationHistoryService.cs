using IxneRex.Core.DTOs.Administration;

namespace IxneRex.Core.Interfaces.Administration;

/// <summary>
/// Read/append access to the append-only Tally integration message log
/// (Administration/TallyIntegrationHistory).
/// </summary>
public interface ITallyIntegrationHistoryService
{
    /// <summary>Latest messages for a branch, newest first.</summary>
    Task<IReadOnlyList<TallyIntegrationHistoryDto>> GetRecentAsync(long companyId, long branchId, int take = 25);

    /// <summary>Append one message-log row. See <see cref="TallyIntegrationHistoryDto"/> for what callers can pass.</summary>
    Task<TallyIntegrationHistoryDto> AddAsync(TallyIntegrationHistoryDto dto, string user);
}
