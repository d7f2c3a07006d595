/*
 * Handles a request to import one kind of master from Tally for a branch. ImportAsync rejects a
 * type that TallyMasterType does not support without writing history. If the branch has no active
 * connection settings, it records a failure through RecordAsync. Otherwise it counts the branch's
 * active local records, posts an XML request to the configured host and port as a reachability
 * test, and writes one history entry with the result. The preview returned to the caller is the
 * same object whose Success and Message go into that entry.
 */
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using IxneRex.Core;
using IxneRex.Core.DTOs.Tally;
using IxneRex.Core.Interfaces.Administration;
using IxneRex.Core.Interfaces.Tally;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Tally;

/// <summary>
/// Skeleton for a Tally master import. It checks the configured connection, counts the local
/// records for the master and records the outcome in the integration history without importing data.
/// </summary>
public class TallyMasterImportService : ITallyMasterImportService
{
    private readonly ErpDbContext _context;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly ITallyIntegrationHistoryService _historyService;

    public TallyMasterImportService(ErpDbContext context, IHttpClientFactory httpClientFactory, ITallyIntegrationHistoryService historyService)
    {
        _context = context;
        _httpClientFactory = httpClientFactory;
        _historyService = historyService;
    }

    public async Task<TallyImportPreviewDto> ImportAsync(string masterType, long companyId, long branchId, string user)
    {
        if (!TallyMasterType.IsSupported(masterType))
        {
            return Fail($"Master type '{masterType}' is not supported for Tally import.");
        }

        var settings = await _context.AdmTallyIntegrationSettings.AsNoTracking()
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsActive);
        if (settings is null)
        {
            return await RecordAsync(companyId, branchId, masterType, "Tally connection is not configured for this branch. Open Administration > Tally Integration first.");
        }

        // Runs before the ping so the count appears in both the preview and the history, whatever
        // the ping's outcome.
        var count = await CountMasterAsync(masterType, branchId);

        var preview = new TallyImportPreviewDto
        {
            Success = true,
            IsScaffold = true,
            RecordCount = count,
            Message = $"Tally is reachable. The '{TallyMasterType.DisplayName(masterType)}' import pipeline is scaffolded - automatic pull and field-mapping will be implemented in a follow-up iteration. "
                      + $"Your ERP currently holds {count} active record(s) for this master that could be reconciled."
        };

        // An HTTP error or a network failure sets Success to false and replaces the message, so
        // the history entry records the failure.
        try
        {
            var client = _httpClientFactory.CreateClient();
            // Caps the whole request at 15 seconds. A timeout surfaces as an exception and lands
            // in the catch block.
            client.Timeout = TimeSpan.FromSeconds(15);
            // The envelope names the Tally company from the settings.
            var content = new StringContent(BuildPingEnvelope(settings.TallyCompanyName, masterType), Encoding.UTF8);
            content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
            // Only the status code is checked; the response body is not read.
            var response = await client.PostAsync($"http://{settings.Host}:{settings.Port}", content);
            if (!response.IsSuccessStatusCode)
            {
                preview.Success = false;
                preview.Message = $"Tally responded HTTP {(int)response.StatusCode}. Import pipeline is scaffolded; automate in a follow-up iteration.";
            }
        }
        catch (Exception ex)
        {
            preview.Success = false;
            preview.Message = $"Could not reach Tally at {settings.Host}:{settings.Port} - {ex.Message}. (Import pipeline is scaffolded.)";
        }

        // Written with the calling user. This is the only path on which a reachability failure is
        // recorded together with the local count.
        await _historyService.AddAsync(new Core.DTOs.Administration.TallyIntegrationHistoryDto
        {
            CompanyId = companyId, BranchId = branchId,
            MasterType = masterType, Direction = "Import",
            RecordCount = count, Success = preview.Success, Message = preview.Message
        }, user);

        return preview;
    }

    /// <summary>
    /// Matches the exact lowercase type strings, counting rows that are active and not deleted. Any
    /// other value counts as 0.
    /// </summary>
    private async Task<int> CountMasterAsync(string masterType, long branchId) =>
        masterType switch
        {
            "ledger" => await _context.AccLedgers.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
            "item" => await _context.InvItems.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
            "itemgroup" => await _context.InvItemGroups.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
            "uom" => await _context.InvUnits.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
            "godown" => await _context.InvGodowns.CountAsync(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted),
            _ => 0
        };

    private static string BuildPingEnvelope(string? tallyCompanyName, string masterType)
    {
        var sb = new StringBuilder();
        sb.Append("<ENVELOPE><HEADER><TALLYREQUEST>Export Data</TALLYREQUEST></HEADER><BODY><EXPORTDATA>");
        // A ledger import asks for the "Ledger Voucher" report; every other type asks for "All
        // Masters".
        sb.Append("<REQUESTDESC><REPORTNAME>").Append(masterType == "ledger" ? "Ledger Voucher" : "All Masters").Append("</REPORTNAME>");
        // The company name is escaped so a name like "A & B" is sent as "A &amp; B" and the XML
        // stays well formed.
        sb.Append("<STATICVARIABLES><SVCURRENTCOMPANY>").Append(Esc(tallyCompanyName)).Append("</SVCURRENTCOMPANY></STATICVARIABLES>");
        sb.Append("</REQUESTDESC></EXPORTDATA></BODY></ENVELOPE>");
        return sb.ToString();
    }

    /// <summary>
    /// Logs the failure under the user "SYSTEM" with a count of 0, then returns the same message to
    /// the caller.
    /// </summary>
    private async Task<TallyImportPreviewDto> RecordAsync(long companyId, long branchId, string masterType, string message)
    {
        await _historyService.AddAsync(new Core.DTOs.Administration.TallyIntegrationHistoryDto
        {
            CompanyId = companyId, BranchId = branchId,
            MasterType = masterType, Direction = "Import",
            RecordCount = 0, Success = false, Message = message
        }, "SYSTEM");
        return new TallyImportPreviewDto { Success = false, Message = message, IsScaffold = true };
    }

    private static TallyImportPreviewDto Fail(string message) => new() { Success = false, Message = message, IsScaffold = true };

    /// <summary>
    /// SecurityElement.Escape returns null for null input, so a missing company name becomes an
    /// empty string.
    /// </summary>
    private static string Esc(string? value) => SecurityElement.Escape(value) ?? value ?? string.Empty;
}
