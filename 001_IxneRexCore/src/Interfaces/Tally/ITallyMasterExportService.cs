/*
 * Declares exporting masters of a named type for a company and branch, returning an export result.
 */
using IxneRex.Core.DTOs.Tally;

namespace IxneRex.Core.Interfaces.Tally
{
    public interface ITallyMasterExportService
    {
        Task<TallyExportResultDto> ExportAsync(string masterType, long companyId, long branchId, string user);
    }
}
