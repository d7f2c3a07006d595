/*
 * Declares exporting one sales transaction, by id and branch, with the acting user, to an export
 * result.
 */
using IxneRex.Core.DTOs.Tally;

namespace IxneRex.Core.Interfaces.Tally
{
    public interface ITallyExportService
    {
        Task<TallyExportResultDto> ExportSalesInvoiceAsync(long salesTransactionId, long branchId, string user);
    }
}
