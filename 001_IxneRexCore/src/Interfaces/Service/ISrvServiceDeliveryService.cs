/*
 * Contract for service deliveries in a branch. GetAsync returns the list DTO while SaveAsync takes
 * an entry DTO, and results come back as SrvSaveResultDto.
 */
using IxneRex.Core.DTOs.Service;
namespace IxneRex.Core.Interfaces.Service;
public interface ISrvServiceDeliveryService
{
    Task<List<SrvServiceDeliveryDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<SrvServiceDeliveryDto?> GetAsync(long id,long branchId);
    Task<SrvSaveResultDto> SaveAsync(SrvServiceDeliveryEntryDto dto,long branchId,string user);
    Task<SrvSaveResultDto> DeleteAsync(long id,long branchId);
}
