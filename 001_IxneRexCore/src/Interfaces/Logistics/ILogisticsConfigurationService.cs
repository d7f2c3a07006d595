/*
 * Reads and saves the logistics configuration for a branch; GetAsync is keyed by branch alone,
 * with no record id.
 */
using IxneRex.Core.DTOs.Logistics;
namespace IxneRex.Core.Interfaces.Logistics;
public interface ILogisticsConfigurationService
{
    Task<LogisticsConfigurationDto?> GetAsync(long branchId);
    Task<(bool Success,string Message)> SaveAsync(LogisticsConfigurationDto dto,long branchId,string user);
}
