/*
 * Builds the owner dashboard for one branch, with the owner name passed in alongside the branch
 * id.
 */
using IxneRex.Core.DTOs.Owner;
namespace IxneRex.Core.Interfaces.Owner;
public interface IOwnerDashboardService
{
    Task<OwnerDashboardDto> GetDashboardAsync(long branchId, string ownerName);
}
