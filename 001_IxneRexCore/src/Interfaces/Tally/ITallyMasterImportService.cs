/*
 * Declares importing masters of a named type for a company and branch, returning a preview DTO.
 */
using IxneRex.Core.DTOs.Tally;

namespace IxneRex.Core.Interfaces.Tally
{
    public interface ITallyMasterImportService
    {
        Task<TallyImportPreviewDto> ImportAsync(string masterType, long companyId, long branchId, string user);
    }
}
