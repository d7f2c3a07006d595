/*
 * Sends one kind of master record (ledgers, stock items, stock groups, units or godowns) for a
 * branch to a Tally server as an XML import request over HTTP, and reports how it went.
 * ExportAsync checks the master type and the branch's active Tally settings, then builds the XML
 * and counts the records. It then posts the request and reads both the HTTP status and Tally's XML
 * reply. Once a run gets as far as counting records, every outcome is written through the history
 * service by RecordAsync. The static Append*Xml builders each write one master element into a
 * shared StringBuilder, escaping text with Esc and formatting numbers with Num.
 */
using IxneRex.Core;
using IxneRex.Core.DTOs.Administration;
using IxneRex.Core.DTOs.Tally;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Interfaces.Administration;
using IxneRex.Core.Interfaces.Tally;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;

namespace IxneRex.Infrastructure.Services.Tally;

/// <summary>
/// Database reads and writes go through the injected context, HTTP goes through a client made per
/// call by the factory, and outcomes go to the integration history service.
/// </summary>
public class TallyMasterExportService : ITallyMasterExportService
{
    private readonly ErpDbContext _context;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ITallyIntegrationHistoryService _historyService;

    public TallyMasterExportService(ErpDbContext context, IHttpClientFactory httpClientFactory, ITallyIntegrationHistoryService historyService)
    {
        _context = context;
        _httpClientFactory = httpClientFactory;
        _historyService = historyService;
    }

    /// <summary>
    /// An unsupported type or a branch with no active settings returns through Fail, so no history
    /// row is written. Every later outcome, including zero records, goes through RecordAsync.
    /// </summary>
    public async Task<TallyExportResultDto> ExportAsync(string masterType, long companyId, long branchId, string user)
    {
        if (!TallyMasterType.IsSupported(masterType))
            return Fail($"Master type '{masterType}' is not supported for Tally export.");

        var settings = await _context.AdmTallyIntegrationSettings.AsNoTracking()
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
        if (settings == null) return Fail("Tally connection is not configured for this branch. Open Administration > Tally Integration first.");

        // The XML is built before the count is known. The count is a separate query with the same
        // active, not-deleted branch filter that the builder uses.
        var payload = await BuildMasterXmlAsync(masterType, branchId, settings.TallyCompanyName);
        var recordCount = await CountMasterAsync(masterType, branchId);
        // With zero rows, nothing is posted to Tally. The attempt is still logged as a failure
        // with a count of 0.
        if (recordCount == 0)
            return await RecordAsync(companyId, branchId, masterType, "Export", 0, false, "No active records found to export.", user);

        try
        {
            var client = _httpClientFactory.CreateClient();
            // A request that runs past 30 seconds throws, so the catch block below records it with
            // the host and port.
            client.Timeout = TimeSpan.FromSeconds(30);
            var content = new StringContent(payload, Encoding.UTF8);
            // This replaces the content type header that StringContent set, so the charset
            // parameter is dropped. The body bytes are still UTF-8.
            content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
            // The request is posted to the server root at the configured host and port over plain
            // HTTP.
            var response = await client.PostAsync($"http://{settings.Host}:{settings.Port}", content);
            var body = await response.Content.ReadAsStringAsync();

            // On a non-success status, the message keeps the numeric code and at most 500
            // characters of the reply body.
            if (!response.IsSuccessStatusCode)
                return await RecordAsync(companyId, branchId, masterType, "Export", recordCount, false,
                    $"Tally returned HTTP {(int)response.StatusCode}: {Truncate(body, 500)}", user);

            // A 200 reply can still report import failures inside its XML, so the body is checked
            // before the run counts as a success.
            var tallyError = ExtractTallyError(body);
            if (tallyError != null)
                return await RecordAsync(companyId, branchId, masterType, "Export", recordCount, false, tallyError, user);

            // Rows are stamped only after Tally has accepted the import.
            await MarkExportedAsync(masterType, branchId);
            return await RecordAsync(companyId, branchId, masterType, "Export", recordCount, true,
                $"{TallyMasterType.DisplayName(masterType)} master exported to Tally ({recordCount} record(s)).", user);
        }
        catch (Exception ex)
        {
            return await RecordAsync(companyId, branchId, masterType, "Export", recordCount, false,
                $"Could not reach Tally at {settings.Host}:{settings.Port} - {ex.Message}", user);
        }
    }

    /// <summary>
    /// Wraps one TALLYMESSAGE per active row in an Import Data envelope. A master type that no case
    /// matches produces an envelope with an empty REQUESTDATA.
    /// </summary>
    private async Task<string> BuildMasterXmlAsync(string masterType, long branchId, string tallyCompanyName)
    {
        var sb = new StringBuilder();
        sb.Append("<ENVELOPE><HEADER><TALLYREQUEST>Import Data</TALLYREQUEST></HEADER><BODY><IMPORTDATA>");
        // SVCURRENTCOMPANY is set to the company name from the branch settings, so the import
        // targets that company in Tally.
        sb.Append("<REQUESTDESC><REPORTNAME>All Masters</REPORTNAME><STATICVARIABLES><SVCURRENTCOMPANY>")
          .Append(Esc(tallyCompanyName))
          .Append("</SVCURRENTCOMPANY></STATICVARIABLES></REQUESTDESC>");
        sb.Append("<REQUESTDATA>");

        switch (masterType)
        {
            case "ledger":
            {
                // AccGroup is loaded here because AppendLedgerXml reads the group name for PARENT.
                // The rows are only read, so they are not tracked.
                var rows = await _context.AccLedgers.AsNoTracking()
                    .Include(x => x.AccGroup)
                    .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted)
                    .ToListAsync();
                foreach (var l in rows)
                {
                    sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
                    AppendLedgerXml(sb, l);
                    sb.Append("</TALLYMESSAGE>");
                }
                break;
            }
            case "item":
            {
                // The base unit and item group are loaded because they supply BASEUNITS and
                // PARENT, each with a fallback when missing.
                var rows = await _context.InvItems.AsNoTracking()
                    .Include(x => x.BaseUnit).Include(x => x.ItemGroup)
                    .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted)
                    .ToListAsync();
                foreach (var i in rows)
                {
                    sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
                    AppendStockItemXml(sb, i);
                    sb.Append("</TALLYMESSAGE>");
                }
                break;
            }
            case "itemgroup":
            {
                // ParentGroup is loaded so a nested group can name its parent. A top-level group
                // leaves it null.
                var rows = await _context.InvItemGroups.AsNoTracking()
                    .Include(x => x.ParentGroup)
                    .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted)
                    .ToListAsync();
                foreach (var g in rows)
                {
                    sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
                    AppendStockGroupXml(sb, g);
                    sb.Append("</TALLYMESSAGE>");
                }
                break;
            }
            case "uom":
            {
                var rows = await _context.InvUnits.AsNoTracking()
                    .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted)
                    .ToListAsync();
                foreach (var u in rows)
                {
                    sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
                    AppendUnitXml(sb, u);
                    sb.Append("</TALLYMESSAGE>");
                }
                break;
            }
            case "godown":
            {
                var rows = await _context.InvGodowns.AsNoTracking()
                    .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted)
                    .ToListAsync();
                foreach (var g in rows)
                {
                    sb.Append("<TALLYMESSAGE xmlns:UDF=\"TallyUDF\">");
                    AppendGodownXml(sb, g);
                    sb.Append("</TALLYMESSAGE>");
                }
                break;
            }
        }

        sb.Append("</REQUESTDATA></IMPORTDATA></BODY></ENVELOPE>");
        return sb.ToString();
    }

    /// <summary>
    /// Uses the same filters as the builder. Any other type counts as 0, which ExportAsync logs as
    /// "No active records found".
    /// </summary>
    private async Task<int> CountMasterAsync(string masterType, long branchId) => masterType switch
    {
        "ledger" => await _context.AccLedgers.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
        "item" => await _context.InvItems.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
        "itemgroup" => await _context.InvItemGroups.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
        "uom" => await _context.InvUnits.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
        "godown" => await _context.InvGodowns.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
        _ => 0
    };

    /// <summary>
    /// This query is tracked, unlike the builder's, so the timestamp changes are saved by
    /// SaveChangesAsync. The stamp is local server time.
    /// </summary>
    private async Task MarkExportedAsync(string masterType, long branchId)
    {
        var now = DateTime.Now;
        if (masterType == "ledger")
        {
            foreach (var l in await _context.AccLedgers.Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted).ToListAsync())
                l.TallyLastExportedOn = now;
        }
        else if (masterType == "item")
        {
            foreach (var i in await _context.InvItems.Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted).ToListAsync())
                i.TallyLastExportedOn = now;
        }
        else return;

        await _context.SaveChangesAsync();
    }

    private async Task<TallyExportResultDto> RecordAsync(long companyId, long branchId, string masterType, string direction, int count, bool success, string message, string user)
    {
        // The stored message is cut to 2000 characters plus "...". The message returned to the
        // caller is the full text.
        await _historyService.AddAsync(new TallyIntegrationHistoryDto
        {
            CompanyId = companyId,
            BranchId = branchId,
            MasterType = masterType,
            Direction = direction,
            RecordCount = count,
            Success = success,
            Message = Truncate(message, 2000)
        }, user);

        return new TallyExportResultDto { Success = success, Message = message };
    }

    // ---------------- XML builders (Tally XML import format) ----------------

    private static void AppendLedgerXml(StringBuilder sb, AccLedger ledger)
    {
        // Esc also escapes quote characters, so a name containing a quote does not end the NAME
        // attribute. For the opening balance further down, a 1500 Debit goes out as -1500 and a
        // 250.50 Credit as 250.5.
        sb.Append("<LEDGER NAME=\"").Append(Esc(ledger.LedgerName)).Append("\" ACTION=\"Create\">");
        // A ledger with no loaded group is filed under "Sundry Debtors".
        sb.Append("<PARENT>").Append(Esc(ledger.AccGroup?.GroupName ?? "Sundry Debtors")).Append("</PARENT>");
        // Bill-wise tracking is turned on for every exported ledger.
        sb.Append("<ISBILLWISEON>Yes</ISBILLWISEON>");
        // ADDRESS.LIST is written only when at least one address line is not blank. Blank lines
        // are left out of it.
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
        // An item without a loaded base unit goes out with the unit symbol "Nos".
        var unitSymbol = item.BaseUnit?.Symbol ?? "Nos";
        sb.Append("<STOCKITEM NAME=\"").Append(Esc(item.ItemName)).Append("\" ACTION=\"Create\">");
        // An item without a loaded group is placed under "Primary".
        sb.Append("<PARENT>").Append(Esc(item.ItemGroup?.GroupName ?? "Primary")).Append("</PARENT>");
        sb.Append("<BASEUNITS>").Append(Esc(unitSymbol)).Append("</BASEUNITS>");
        if (!string.IsNullOrWhiteSpace(item.HsnSacCode)) sb.Append("<HSNCODE>").Append(Esc(item.HsnSacCode)).Append("</HSNCODE>");
        // A rate is split into equal CGST and SGST halves plus a full IGST rate. For example, 18
        // gives CGST 9, SGST 9 and IGST 18, while 5 gives 2.5, 2.5 and 5. A rate of zero or below
        // writes no GST block.
        if (item.GstRate > 0)
        {
            sb.Append("<GSTAPPLICABLE>Applicable</GSTAPPLICABLE>");
            sb.Append("<GSTDETAILS.LIST><GSTRATEDUTYHEAD>CGST</GSTRATEDUTYHEAD><GSTRATEVALUATIONTYPE>Based on Value</GSTRATEVALUATIONTYPE><GSTRATE>").Append(Num(item.GstRate / 2)).Append("</GSTRATE></GSTDETAILS.LIST>");
            sb.Append("<GSTDETAILS.LIST><GSTRATEDUTYHEAD>SGST/UTGST</GSTRATEDUTYHEAD><GSTRATEVALUATIONTYPE>Based on Value</GSTRATEVALUATIONTYPE><GSTRATE>").Append(Num(item.GstRate / 2)).Append("</GSTRATE></GSTDETAILS.LIST>");
            sb.Append("<GSTDETAILS.LIST><GSTRATEDUTYHEAD>IGST</GSTRATEDUTYHEAD><GSTRATEVALUATIONTYPE>Based on Value</GSTRATEVALUATIONTYPE><GSTRATE>").Append(Num(item.GstRate)).Append("</GSTRATE></GSTDETAILS.LIST>");
        }
        sb.Append("</STOCKITEM>");
    }

    private static void AppendStockGroupXml(StringBuilder sb, InvItemGroup group)
    {
        sb.Append("<STOCKGROUP NAME=\"").Append(Esc(group.GroupName)).Append("\" ACTION=\"Create\">");
        // A group with no parent writes no PARENT element.
        if (group.ParentGroup != null) sb.Append("<PARENT>").Append(Esc(group.ParentGroup.GroupName)).Append("</PARENT>");
        sb.Append("</STOCKGROUP>");
    }

    private static void AppendUnitXml(StringBuilder sb, InvUnit unit)
    {
        // When UnitName is empty the symbol becomes the name. A name of only spaces is not empty,
        // so it is kept as the name.
        sb.Append("<UNIT NAME=\"").Append(Esc(unit.UnitName.Length > 0 ? unit.UnitName : unit.Symbol)).Append("\" ACTION=\"Create\">");
        if (!string.IsNullOrWhiteSpace(unit.Symbol)) sb.Append("<SYMBOL>").Append(Esc(unit.Symbol)).Append("</SYMBOL>");
        sb.Append("<DECIMALPLACES>").Append(unit.DecimalPlaces).Append("</DECIMALPLACES>");
        // The boolean is written as the words Yes or No.
        sb.Append("<ALLOWFRACTION>").Append(unit.AllowFraction ? "Yes" : "No").Append("</ALLOWFRACTION>");
        sb.Append("</UNIT>");
    }

    private static void AppendGodownXml(StringBuilder sb, InvGodown godown)
    {
        sb.Append("<GODOWN NAME=\"").Append(Esc(godown.GodownName)).Append("\" ACTION=\"Create\">");
        // Follows the same address rule as ledgers: write the list only if some line has text, and
        // skip blank lines.
        if (!string.IsNullOrWhiteSpace(godown.Address1) || !string.IsNullOrWhiteSpace(godown.Address2))
        {
            sb.Append("<ADDRESS.LIST>");
            if (!string.IsNullOrWhiteSpace(godown.Address1)) sb.Append("<ADDRESS>").Append(Esc(godown.Address1)).Append("</ADDRESS>");
            if (!string.IsNullOrWhiteSpace(godown.Address2)) sb.Append("<ADDRESS>").Append(Esc(godown.Address2)).Append("</ADDRESS>");
            sb.Append("</ADDRESS.LIST>");
        }
        sb.Append("</GODOWN>");
    }

    /// <summary>
    /// A blank reply counts as success. The first LINEERROR with text is returned as the error.
    /// Otherwise a positive ERRORS count becomes a summary message.
    /// </summary>
    private static string? ExtractTallyError(string responseXml)
    {
        if (string.IsNullOrWhiteSpace(responseXml)) return null;
        try
        {
            var doc = XDocument.Parse(responseXml);
            var lineError = doc.Descendants("LINEERROR").FirstOrDefault()?.Value;
            if (!string.IsNullOrWhiteSpace(lineError)) return lineError;
            // If ERRORS is missing or not an integer, TryParse fails and the reply counts as
            // success.
            if (int.TryParse(doc.Descendants("ERRORS").FirstOrDefault()?.Value, out var errors) && errors > 0)
                return $"Tally reported {errors} error(s) while importing.";
            return null;
        }
        catch (System.Xml.XmlException)
        {
            // A reply that is not XML is treated as a failure, and up to 500 characters of it
            // become the message.
            return Truncate(responseXml, 500);
        }
    }

    /// <summary>
    /// Uses at most four decimals with no trailing zeros, and the invariant culture gives a dot
    /// separator. For example, 12.5000 gives "12.5" and 0.123456 gives "0.1235".
    /// </summary>
    private static string Num(decimal value) => value.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture);
    /// <summary>
    /// Escapes &lt;, &gt;, &amp;, " and ' as XML entities, so "A&amp;B" becomes "A&amp;amp;B".
    /// </summary>
    private static string Esc(string value) => System.Security.SecurityElement.Escape(value) ?? value;
    /// <summary>
    /// Null becomes empty text. Text longer than max keeps its first max characters and gains
    /// "...", so a 600-character body with max 500 comes back as 503 characters.
    /// </summary>
    private static string Truncate(string value, int max) => value == null ? string.Empty : value.Length > max ? value[..max] + "..." : value;
    /// <summary>
    /// Builds a failed result without writing any history.
    /// </summary>
    private static TallyExportResultDto Fail(string message) => new() { Success = false, Message = message };
}
