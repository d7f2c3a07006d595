using IxneRex.Core.DTOs.Administration;

namespace IxneRex.Core.Interfaces.Administration;

/// <summary>
/// Company-level configuration toggles (Administration/GlobalConfiguration):
/// created/updated_(by/on) auditing + Tally integration toggle.
/// </summary>
public interface IGlobalConfigurationService
{
    /// <summary>Load the toggles for a company, or null if not configured.</summary>
    Task<GlobalConfigurationDto?> GetAsync(long companyId);

    /// <summary>Whether Tally integration messages should be sent for a company (null row = off).</summary>
    Task<bool> IsTallyIntegrationEnabledAsync(long companyId);

    /// <summary>Insert or update the toggles for a company.</summary>
    Task<GlobalConfigurationSaveResultDto> SaveAsync(GlobalConfigurationDto dto, string user);
}
