/*
 * Manufacturing reports for a branch: a BOM list, and a production register bounded by from and to
 * dates given as DateOnly.
 */
using IxneRex.Core.DTOs.Manufacturing;
namespace IxneRex.Core.Interfaces.Manufacturing;
public interface IMfgReportService
{
    Task<List<MfgBomDto>> BomListAsync(long branchId);
    Task<List<MfgProductionEntryDto>> ProductionRegisterAsync(long branchId,DateOnly fromDate,DateOnly toDate);
}
