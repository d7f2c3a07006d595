/*
 * GSTR-1 HSN report contract: rows are fetched for a filter and company id, and GetSummary totals
 * an already loaded list without async work.
 */
using IxneRex.Core.DTOs.Sales;

namespace IxneRex.Core.Interfaces.Sales
{
    public interface IGstr1HsnReportService
    {
        Task<List<Gstr1HsnRowDto>> GetHsnSummaryAsync(
            Gstr1HsnFilterDto filter, long companyId);

        Gstr1HsnSummaryDto GetSummary(List<Gstr1HsnRowDto> rows);
    }
}
