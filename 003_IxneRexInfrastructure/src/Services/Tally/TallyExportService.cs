/*
 * Sends one posted sales invoice for a branch to a Tally server as an XML import request over
 * HTTP, then records the outcome on the invoice. ExportSalesInvoiceAsync loads the branch's active
 * settings, the invoice with its items, stock items and customer ledger, and the names of its
 * sales and system tax ledgers. BuildEnvelope turns these into one request that holds the customer
 * ledger, each distinct stock item and the sales voucher. The reply is checked for an HTTP failure
 * and for Tally error markers. On success the export time is stamped on the invoice, customer
 * ledger and items; on failure FailAndSaveAsync stores a shortened error.
 */
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Xml.Linq;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.DTOs.Tally;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.Sales;
using IxneRex.Core.Interfaces.Tally;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Tally;

public class TallyExportService : ITallyExportService
{
    /// <summary>
    /// Shared by the loads and both save paths: the invoice is loaded tracked, so the status, time
    /// and GUID set on it are written by SaveChangesAsync.
    /// </summary>
    private readonly ErpDbContext _context;
    private readonly IHttpClientFactory _httpClientFactory;

    public TallyExportService(ErpDbContext context, IHttpClientFactory httpClientFactory)
    {
        _context = context;
        _httpClientFactory = httpClientFactory;
    }

    public async Task<TallyExportResultDto> ExportSalesInvoiceAsync(long salesTransactionId, long branchId, string user)
    {
        // Checks before the HTTP call return a failed result without saving anything; if several
        // active rows match the branch, whichever the query returns first is used.
        var settings = await _context.AdmTallyIntegrationSettings.AsNoTracking()
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);

        if (settings is null)
        {
            return Fail("Tally integration is not configured for this branch. Open Administration > Tally Integration first.");
        }

        // Two Include chains on Items are needed because each ThenInclude path loads one branch,
        // and both the unit and the item group are read when the XML is built. Unlike the lookups
        // below, this query is tracked.
        var sale = await _context.SalesTransactions
            .Include(x => x.Items)
                .ThenInclude(i => i.Item)
                    .ThenInclude(i => i!.BaseUnit)
            .Include(x => x.Items)
                .ThenInclude(i => i.Item)
                    .ThenInclude(i => i!.ItemGroup)
            .Include(x => x.CustomerLedger)
                .ThenInclude(l => l!.AccGroup)
            .FirstOrDefaultAsync(x => x.SalesTransactionId == salesTransactionId && x.BranchId == branchId && !x.IsDeleted);

        if (sale is null)
        {
            return Fail("Sales invoice not found.");
        }

        if (sale.Status != SalesStatus.Posted)
        {
            return Fail("Only a Posted sales invoice can be exported to Tally.");
        }

        if (sale.CustomerLedger is null)
        {
            return Fail("The customer ledger on this invoice could not be loaded.");
        }

        // Sales ledger ids that match no row are simply absent from the dictionary, and the
        // voucher then falls back to "Sales Accounts".
        var salesLedgerIds = sale.Items.Select(x => x.SalesLedgerId).Distinct().ToList();
        var salesLedgers = await _context.AccLedgers.AsNoTracking()
            .Where(x => salesLedgerIds.Contains(x.AccLedgerId))
            .ToDictionaryAsync(x => x.AccLedgerId, x => x.LedgerName);

        // Each of the four system ledger types is queried on its own. When none is found, null is
        // stored (the null-forgiving operator only quiets the compiler), and AppendTaxLine later
        // skips that amount.
        var taxLedgerNames = new Dictionary<LedgerSystemType, string>();
        foreach (var type in new[] { LedgerSystemType.OutputCGST, LedgerSystemType.OutputSGST, LedgerSystemType.OutputIGST, LedgerSystemType.RoundOff })
        {
            taxLedgerNames[type] = await _context.AccLedgers.AsNoTracking()
                .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted && x.SystemLedgerType == type)
                .Select(x => x.LedgerName)
                .FirstOrDefaultAsync() ?? null!;
        }

        // A GUID is made only when blank and is saved by both the success and failure paths, so
        // later exports of the same invoice send the same REMOTEID.
        if (string.IsNullOrWhiteSpace(sale.TallyVoucherGuid))
        {
            sale.TallyVoucherGuid = Guid.NewGuid().ToString("D");
        }

        var xmlRequest = BuildEnvelope(settings.TallyCompanyName, sale, salesLedgers, taxLedgerNames);

        try
        {
            // A timeout throws, so it lands in the catch block rather than in the status check.
            var client = _httpClientFactory.CreateClient();
            client.Timeout = TimeSpan.FromSeconds(30);
            var content = new StringContent(xmlRequest, Encoding.UTF8);
            content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
            var response = await client.PostAsync($"http://{settings.Host}:{settings.Port}", content);
            var responseXml = await response.Content.ReadAsStringAsync();

            // The body is read before the status check so that a non-success reply can include up
            // to 500 characters of it in the message.
            if (!response.IsSuccessStatusCode)
            {
                return await FailAndSaveAsync(sale, $"Tally returned HTTP {(int)response.StatusCode}: {Truncate(responseXml, 500)}");
            }

            // A success status can still carry import errors inside the XML body, so that body is
            // checked too.
            var tallyError = ExtractTallyError(responseXml);
            if (tallyError is not null)
            {
                return await FailAndSaveAsync(sale, tallyError);
            }

            // Local time from DateTime.Now; the three separate calls can differ by a few ticks.
            sale.TallyExportStatus = TallyExportStatus.Exported;
            sale.TallyLastExportedOn = DateTime.Now;
            sale.TallyLastExportError = null;
            sale.UserModified = user;
            sale.CustomerLedger.TallyLastExportedOn = DateTime.Now;
            // This picks the same distinct set of items that BuildEnvelope sent as stock items, so
            // each one is stamped once.
            foreach (var item in sale.Items.Select(x => x.Item).Where(x => x is not null).Select(x => x!).DistinctBy(x => x.InvItemId))
            {
                item.TallyLastExportedOn = DateTime.Now;
            }
            await _context.SaveChangesAsync();

            return new TallyExportResultDto { Success = true, Message = $"Sales invoice {sale.SalesNo} exported to Tally." };
        }
        catch (Exception ex)
        {
            // Any exception in the try block, including a timeout or a failed save after a good
            // reply, is reported here as Tally being unreachable.
            return await FailAndSaveAsync(sale, $"Could not reach Tally at {settings.Host}:{settings.Port} - {ex.Message}");
        }
    }

    /// <summary>
    /// The stored error is cut to 1000 characters plus "...". Saving through the shared context
    /// also writes any other pending change on the sale, such as a newly made voucher GUID.
    /// </summary>
    private async Task<TallyExportResultDto> FailAndSaveAsync(SalesTransaction sale, string message)
    {
        sale.TallyExportStatus = TallyExportStatus.Failed;
        sale.TallyLastExportError = Truncate(message, 1000);
        await _context.SaveChangesAsync();
        return Fail(message);
    }

    /// <summary>
    /// Null means success. A non-empty LINEERROR wins first; otherwise an ERRORS count above zero
    /// gives a summary, e.g. &lt;ERRORS&gt;2&lt;/ERRORS&gt; gives "Tally reported 2 error(s) while
    /// importing." A body that is not XML is itself treated as the error, cut to 500 characters.
    /// </summary>
    private static string? ExtractTallyError(string responseXml)
    {
        // An empty or blank body counts as success.
        if (string.IsNullOrWhiteSpace(responseXml)) return null;

        try
        {
            var doc = XDocument.Parse(responseXml);
            var lineError = doc.Descendants("LINEERROR").FirstOrDefault()?.Value;
            if (!string.IsNullOrWhiteSpace(lineError)) return lineError;

            var errorsText = doc.Descendants("ERRORS").FirstOrDefault()?.Value;
            if (int.TryParse(errorsText, out var errorCount) && errorCount > 0)
            {
                return $"Tally reported {errorCount} error(s) while importing.";
            }

            return null;
        }
        catch (System.Xml.XmlException)
        {
            return Truncate(responseXml, 500);
        }
    }

    /// <summary>
    /// The customer ledger and the stock items come before the voucher, so the masters that the
    /// voucher names by name appear earlier in the same request.
    /// </summary>
    private static string BuildEnvelope(string tallyCompanyName, SalesTransaction sale, Dictionary<long, string> salesLedgers, Dictionary<LedgerSystemType, string> taxLedgerNames)
    {
        var sb = new StringBuilder();
        sb.Append("<ENVELOPE><HEADER><TALLYREQUEST>Import Data</TALLYREQUEST></HEADER><BODY><IMPORTDATA>");
        sb.Append("<REQUESTDESC><REPORTNAME>All Masters</REPORTNAME><STATICVARIABLES><SVCURRENTCOMPANY>").Append(Esc(tallyCompanyName)).Append("</SVCURRENTCOMPANY></STATICVARIABLES></REQUESTDESC>");
        sb.Append("<REQUESTDATA>");

        // Each ledger, stock item and voucher gets its own TALLYMESSAGE wrapper.
        sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
        AppendLedgerXml(sb, sale.CustomerLedger!);
        sb.Append("</TALLYMESSAGE>");

        foreach (var item in sale.Items.Select(x => x.Item).Where(x => x is not null).Select(x => x!).DistinctBy(x => x.InvItemId))
        {
            sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
            AppendStockItemXml(sb, item);
            sb.Append("</TALLYMESSAGE>");
        }

        sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
        AppendVoucherXml(sb, sale, salesLedgers, taxLedgerNames);
        sb.Append("</TALLYMESSAGE>");

        sb.Append("</REQUESTDATA></IMPORTDATA></BODY></ENVELOPE>");
        return sb.ToString();
    }

    private static void AppendLedgerXml(StringBuilder sb, AccLedger ledger)
    {
        // The parent falls back to "Sundry Debtors" when the ledger's group is not loaded.
        sb.Append("<LEDGER NAME=\"").Append(Esc(ledger.LedgerName)).Append("\" ACTION=\"Create\">");
        sb.Append("<PARENT>").Append(Esc(ledger.AccGroup?.GroupName ?? "Sundry Debtors")).Append("</PARENT>");
        sb.Append("<ISBILLWISEON>Yes</ISBILLWISEON>");

        // The address list is written only when at least one line has text, and blank lines are
        // left out.
        if (!string.IsNullOrWhiteSpace(ledger.Address1) || !string.IsNullOrWhiteSpace(ledger.Address2))
        {
            sb.Append("<ADDRESS.LIST>");
            if (!string.IsNullOrWhiteSpace(ledger.Address1)) sb.Append("<ADDRESS>").Append(Esc(ledger.Address1)).Append("</ADDRESS>");
            if (!string.IsNullOrWhiteSpace(ledger.Address2)) sb.Append("<ADDRESS>").Append(Esc(ledger.Address2)).Append("</ADDRESS>");
            sb.Append("</ADDRESS.LIST>");
        }

        if (!string.IsNullOrWhiteSpace(ledger.State)) sb.Append("<STATENAME>").Append(Esc(ledger.State)).Append("</STATENAME>");
        if (!string.IsNullOrWhiteSpace(ledger.Country)) sb.Append("<COUNTRYNAME>").Append(Esc(ledger.Country)).Append("</COUNTRYNAME>");
        if (!string.IsNullOrWhiteSpace(ledger.PinCode)) sb.Append("<PINCODE>").Append(Esc(ledger.PinCode)).Append("</PINCODE>");
        if (!string.IsNullOrWhiteSpace(ledger.GstNo)) sb.Append("<PARTYGSTIN>").Append(Esc(ledger.GstNo)).Append("</PARTYGSTIN>");
        if (!string.IsNullOrWhiteSpace(ledger.MobileNo)) sb.Append("<LEDGERPHONE>").Append(Esc(ledger.MobileNo)).Append("</LEDGERPHONE>");
        if (!string.IsNullOrWhiteSpace(ledger.EmailId)) sb.Append("<EMAIL>").Append(Esc(ledger.EmailId)).Append("</EMAIL>");

        // A debit balance goes as a negative amount, a credit balance as a positive one.
        sb.Append("<OPENINGBALANCE>").Append(Num(ledger.OpeningBalanceType == BalanceType.Debit ? -ledger.OpeningBalance : ledger.OpeningBalance)).Append("</OPENINGBALANCE>");
        sb.Append("</LEDGER>");
    }

    private static void AppendStockItemXml(StringBuilder sb, InvItem item)
    {
        // The unit falls back to "Nos" when no base unit is loaded.
        var unit = item.BaseUnit?.Symbol ?? "Nos";
        sb.Append("<STOCKITEM NAME=\"").Append(Esc(item.ItemName)).Append("\" ACTION=\"Create\">");
        sb.Append("<PARENT>").Append(Esc(item.ItemGroup?.GroupName ?? "Primary")).Append("</PARENT>");
        sb.Append("<BASEUNITS>").Append(Esc(unit)).Append("</BASEUNITS>");

        if (!string.IsNullOrWhiteSpace(item.HsnSacCode))
        {
            sb.Append("<HSNCODE>").Append(Esc(item.HsnSacCode)).Append("</HSNCODE>");
        }

        // The stored rate is split across the duty heads: 18 gives CGST 9, SGST/UTGST 9 and IGST
        // 18. A rate of zero or below writes no GST details.
        if (item.GstRate > 0)
        {
            sb.Append("<GSTAPPLICABLE>Applicable</GSTAPPLICABLE>");
            sb.Append("<GSTDETAILS.LIST><GSTRATEDUTYHEAD>CGST</GSTRATEDUTYHEAD><GSTRATEVALUATIONTYPE>Based on Value</GSTRATEVALUATIONTYPE><GSTRATE>").Append(Num(item.GstRate / 2)).Append("</GSTRATE></GSTDETAILS.LIST>");
            sb.Append("<GSTDETAILS.LIST><GSTRATEDUTYHEAD>SGST/UTGST</GSTRATEDUTYHEAD><GSTRATEVALUATIONTYPE>Based on Value</GSTRATEVALUATIONTYPE><GSTRATE>").Append(Num(item.GstRate / 2)).Append("</GSTRATE></GSTDETAILS.LIST>");
            sb.Append("<GSTDETAILS.LIST><GSTRATEDUTYHEAD>IGST</GSTRATEDUTYHEAD><GSTRATEVALUATIONTYPE>Based on Value</GSTRATEVALUATIONTYPE><GSTRATE>").Append(Num(item.GstRate)).Append("</GSTRATE></GSTDETAILS.LIST>");
        }

        sb.Append("</STOCKITEM>");
    }

    private static void AppendVoucherXml(StringBuilder sb, SalesTransaction sale, Dictionary<long, string> salesLedgers, Dictionary<LedgerSystemType, string> taxLedgerNames)
    {
        // Eight digits, year then month then day, using the invariant culture so the local
        // calendar cannot change it.
        var voucherDate = sale.SalesDate.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
        sb.Append("<VOUCHER VCHTYPE=\"Sales\" ACTION=\"Create\" REMOTEID=\"").Append(Esc(sale.TallyVoucherGuid)).Append("\">");
        sb.Append("<DATE>").Append(voucherDate).Append("</DATE>");
        sb.Append("<VOUCHERTYPENAME>Sales</VOUCHERTYPENAME>");
        sb.Append("<VOUCHERNUMBER>").Append(Esc(sale.SalesNo)).Append("</VOUCHERNUMBER>");
        sb.Append("<PARTYLEDGERNAME>").Append(Esc(sale.CustomerLedger!.LedgerName)).Append("</PARTYLEDGERNAME>");
        if (!string.IsNullOrWhiteSpace(sale.Narration))
        {
            sb.Append("<NARRATION>").Append(Esc(sale.Narration)).Append("</NARRATION>");
        }

        // The party entry takes the whole invoice total: a leading minus sign is written before
        // NetAmount, so 1180 becomes -1180, balancing the positive credits below.
        sb.Append("<ALLLEDGERENTRIES.LIST><LEDGERNAME>").Append(Esc(sale.CustomerLedger.LedgerName)).Append("</LEDGERNAME><ISDEEMEDPOSITIVE>Yes</ISDEEMEDPOSITIVE><AMOUNT>-").Append(Num(sale.NetAmount)).Append("</AMOUNT></ALLLEDGERENTRIES.LIST>");

        // Only Goods lines that have a loaded item become inventory entries. Every other line (a
        // Service line, or one with no item) credits its sales ledger directly, after this loop.
        foreach (var line in sale.Items.Where(x => x.LineType == SalesLineType.Goods && x.Item is not null))
        {
            var unit = line.Item!.BaseUnit?.Symbol ?? "Nos";
            // Ledger ids that are not in the dictionary fall back to "Sales Accounts".
            var salesLedgerName = salesLedgers.GetValueOrDefault(line.SalesLedgerId, "Sales Accounts");

            sb.Append("<ALLINVENTORYENTRIES.LIST>");
            sb.Append("<STOCKITEMNAME>").Append(Esc(line.Item!.ItemName)).Append("</STOCKITEMNAME>");
            // The rate carries its unit, e.g. Rate 250 with unit "Nos" gives "250/Nos".
            sb.Append("<RATE>").Append(Num(line.Rate)).Append('/').Append(Esc(unit)).Append("</RATE>");
            sb.Append("<AMOUNT>").Append(Num(line.TaxableAmount)).Append("</AMOUNT>");
            sb.Append("<ACTUALQTY>").Append(Num(line.Quantity)).Append(' ').Append(Esc(unit)).Append("</ACTUALQTY>");
            sb.Append("<BILLEDQTY>").Append(Num(line.Quantity)).Append(' ').Append(Esc(unit)).Append("</BILLEDQTY>");
            sb.Append("<ACCOUNTINGALLOCATIONS.LIST><LEDGERNAME>").Append(Esc(salesLedgerName)).Append("</LEDGERNAME><ISDEEMEDPOSITIVE>No</ISDEEMEDPOSITIVE><AMOUNT>").Append(Num(line.TaxableAmount)).Append("</AMOUNT></ACCOUNTINGALLOCATIONS.LIST>");
            sb.Append("</ALLINVENTORYENTRIES.LIST>");
        }

        // This filter is the exact opposite of the inventory loop's, so each line is credited
        // once, either through an inventory allocation or through a direct ledger entry.
        foreach (var line in sale.Items.Where(x => x.LineType != SalesLineType.Goods || x.Item is null))
        {
            AppendTaxLine(sb, salesLedgers.GetValueOrDefault(line.SalesLedgerId, "Sales Accounts"), line.TaxableAmount);
        }

        // A zero amount or a missing system ledger writes nothing; for example, CGST 90, SGST 90
        // and IGST 0 give two entries.
        AppendTaxLine(sb, taxLedgerNames.GetValueOrDefault(LedgerSystemType.OutputCGST), sale.CgstAmount);
        AppendTaxLine(sb, taxLedgerNames.GetValueOrDefault(LedgerSystemType.OutputSGST), sale.SgstAmount);
        AppendTaxLine(sb, taxLedgerNames.GetValueOrDefault(LedgerSystemType.OutputIGST), sale.IgstAmount);
        AppendTaxLine(sb, taxLedgerNames.GetValueOrDefault(LedgerSystemType.RoundOff), sale.RoundOffAmount);

        sb.Append("</VOUCHER>");
    }

    /// <summary>
    /// The amount is written as given, with no sign change, and is marked as not deemed positive.
    /// </summary>
    private static void AppendTaxLine(StringBuilder sb, string? ledgerName, decimal amount)
    {
        if (amount == 0 || string.IsNullOrWhiteSpace(ledgerName)) return;
        sb.Append("<ALLLEDGERENTRIES.LIST><LEDGERNAME>").Append(Esc(ledgerName))
            .Append("</LEDGERNAME><ISDEEMEDPOSITIVE>No</ISDEEMEDPOSITIVE><AMOUNT>")
            .Append(Num(amount)).Append("</AMOUNT></ALLLEDGERENTRIES.LIST>");
    }

    /// <summary>
    /// Up to four decimals, trailing zeros dropped, with a dot separator: 12.50 gives "12.5",
    /// 3.0000 gives "3" and 1.23456 gives "1.2346".
    /// </summary>
    private static string Num(decimal value) => value.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Escapes the five XML special characters for both text and attribute values; null becomes an
    /// empty string.
    /// </summary>
    private static string Esc(string? value) => SecurityElement.Escape(value) ?? string.Empty;

    /// <summary>
    /// The result can be up to max plus three characters long because of the added ellipsis.
    /// </summary>
    private static string Truncate(string value, int max) => value.Length <= max ? value : value[..max] + "...";

    private static TallyExportResultDto Fail(string message) => new() { Success = false, Message = message };
}
