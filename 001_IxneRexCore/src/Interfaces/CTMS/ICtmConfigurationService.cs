using IxneRex.Core.DTOs.CTMS;

namespace IxneRex.Core.Interfaces.CTMS;

/// <summary>
/// Branch-scoped CTMS configuration; save and delete both take the branch so rows outside it are
/// not touched.
/// </summary>
public interface ICtmConfigurationService
{
    /// <summary>
    /// Returns the one active configuration for the branch, or null when none is active.
    /// </summary>
    Task<CtmConfigurationDto?> GetActiveAsync(long branchId);
    /// <summary>All configurations for a branch, newest first. Unlike GetActiveAsync
    /// this shows inactive rows too so the management page can surface duplicates.</summary>
    Task<List<CtmConfigurationDto>> GetAllAsync(long branchId);
    Task<CtmSaveResultDto> SaveAsync(CtmConfigurationDto dto, long branchId, string user);
    Task<CtmSaveResultDto> DeleteAsync(long id, long branchId);
}
