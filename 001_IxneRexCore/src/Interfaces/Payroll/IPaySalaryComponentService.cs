using IxneRex.Core.DTOs.Payroll;
using IxneRex.Core.Enums.Payroll;
namespace IxneRex.Core.Interfaces.Payroll;
public interface IPaySalaryComponentService
{
    /// <summary>
    /// Contract for salary components in a branch. It offers a paged, text-filtered search with a
    /// count, a single fetch, a lookup list, a save and a delete.
    /// </summary>
    Task<List<PaySalaryComponentDto>> SearchAsync(long branchId,string? search,int pageNo,int pageSize);
    Task<int> CountAsync(long branchId,string? search);
    Task<PaySalaryComponentDto?> GetAsync(long id,long branchId);
    /// <summary>
    /// With the default null type, no component type filter is passed; a PayComponentType value
    /// narrows the lookup to that type.
    /// </summary>
    Task<List<PayLookupDto>> LookupAsync(long branchId,PayComponentType? type=null);
    /// <summary>
    /// The saved id comes back as a nullable long alongside the success flag and message.
    /// </summary>
    Task<(bool Success,string Message,long? Id)> SaveAsync(PaySalaryComponentDto dto,long branchId,string user);
    Task<(bool Success,string Message)> DeleteAsync(long id,long branchId);
}
