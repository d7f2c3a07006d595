/*
 * Contract for production plans in a branch. Search and count filter by an optional
 * MfgProductionPlanStatus and text, and requirement calculation is offered as its own call.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Enums.Manufacturing;
namespace IxneRex.Core.Interfaces.Manufacturing;
public interface IMfgProductionPlanService
{
    Task<List<MfgProductionPlanDto>> SearchAsync(long branchId,MfgProductionPlanStatus? status,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,MfgProductionPlanStatus? status,string? search);
    Task<MfgProductionPlanDto?> GetAsync(long id,long branchId);
    /// <summary>
    /// Works out component needs for a plan quantity of one finished item from a chosen BOM and
    /// source godown, returning them as a shortage result.
    /// </summary>
    Task<MfgShortageResultDto> CalculateRequirementAsync(long branchId,long finishedItemId,long bomId,decimal planQuantity,long sourceGodownId);
    /// <summary>
    /// The plan header and its detail lines are passed as separate arguments.
    /// </summary>
    Task<MfgSaveResultDto> SaveAsync(MfgProductionPlanEntryDto dto,List<MfgProductionPlanDetailDto> lines,long branchId,string user);
    Task<MfgSaveResultDto> DeleteAsync(long id,long branchId);
    /// <summary>
    /// Raises a purchase for the chosen component items of an existing plan against a single
    /// supplier ledger.
    /// </summary>
    Task<MfgSaveResultDto> CreateShortagePurchaseAsync(long planId,List<long> componentItemIds,long supplierLedgerId,long branchId,string user);
}
