/*
 * GSTR-1 B2C report contract: rows are fetched for a filter and company id, and GetSummary totals
 * an already loaded list without async work.
 */
using IxneRex.Core.DTOs.Sales;

namespace IxneRex.Core.Interfaces.Sales
{
    public interface IGstr1B2cReportService
    {
        Task<List<Gstr1B2cRowDto>> GetB2cSalesAsync(
            Gstr1B2cFilterDto filter, long companyId);

        Gstr1B2cSummaryDto GetSummary(List<Gstr1B2cRowDto> rows);
    }
}
