/*
 * GSTR-1 B2B report contract: invoices are fetched for a filter and company id, then validated and
 * summarised.
 */
using IxneRex.Core.DTOs.Sales;

namespace IxneRex.Core.Interfaces.Sales
{
    public interface IGstr1B2bReportService
    {
        Task<List<Gstr1B2bInvoiceDto>> GetB2bInvoicesAsync(
            Gstr1B2bFilterDto filter, long companyId);

        Task<Gstr1B2bValidationResult> ValidateAsync(
            List<Gstr1B2bInvoiceDto> invoices);

        /// <summary>
        /// Synchronous, as it summarises an already loaded invoice list.
        /// </summary>
        Gstr1B2bSummaryDto GetSummary(
            List<Gstr1B2bInvoiceDto> invoices);
    }
}
