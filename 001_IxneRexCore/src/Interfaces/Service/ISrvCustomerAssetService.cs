/*
 * Contract for customer assets in a branch. It offers a paged search with a count, a single fetch,
 * a save from an entry DTO, and a delete.
 */
using IxneRex.Core.DTOs.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvCustomerAssetService
{
    Task<List<SrvCustomerAssetDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<SrvCustomerAssetDto?> GetAsync(long id,long branchId);
    Task<SrvSaveResultDto> SaveAsync(SrvCustomerAssetEntryDto dto,long branchId,string user);
    Task<SrvSaveResultDto> DeleteAsync(long id,long branchId);
    /// <summary>
    /// Lists the assets tied to one ledger id, unpaged.
    /// </summary>
    Task<List<SrvCustomerAssetDto>> ForLedgerAsync(long branchId,long ledgerId);
}
