/*
 * Tests the import and export service end to end: each test exports a template, fills it with
 * ClosedXML, previews it, then starts a background import. The helpers at the bottom do this in a
 * fixed order: ExportTemplate, then fill the "Data" sheet, then ReadAndPreviewAsync, then
 * StartImport, then poll the progress store. Every service call runs in a fresh scope whose tenant
 * is set to the same tenant used to read progress. Results are checked through the returned DTOs
 * and by querying the database directly through the shared factory.
 */
using ClosedXML.Excel;
using IxneRex.Core.DTOs.HouseKeeping;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Tenancy;
using IxneRex.Infrastructure.HouseKeeping;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace IxneRex.Tests;

/// <summary>
/// The class fixture shares one ErpFactory, and so one database, across these tests, so rows from
/// earlier tests stay behind; assertions use counts taken before the import or distinct codes.
/// </summary>
public class ImportTests : IClassFixture<ErpFactory>
{
    /// <summary>
    /// The tenant is set on every service scope and also keys the progress store lookup; the two
    /// must match or polling never finds the run.
    /// </summary>
    private const string Tenant = "ACME";
    private readonly ErpFactory _factory;

    public ImportTests(ErpFactory factory) => _factory = factory;

    [Fact]
    public async Task Groups_then_ledgers_import_from_filled_templates_and_are_logged()
    {
        var (branchId, _) = await BranchAsync();
        // Counts the groups before importing, because the shared database may already hold groups
        // from other tests.
        long groupsBefore = (await RunAsync(s => s.GetTablesAsync(branchId))).Single(t => t.TableKey == "ACC_GROUPS").RecordCount;

        var (_, groups) = await ImportAsync("ACC_GROUPS", "Group Code=TD01;Group Name=Trade Debtors;Parent Group Name=Current Assets");
        // The second ledger row has no Ledger Name, so preview marks it as an error and the import
        // counts it as skipped, not failed.
        var (preview, ledgers) = await ImportAsync("LEDGERS",
            "Ledger Code=LT01;Ledger Name=Acme Traders;Account Group Name=Trade Debtors;Opening Balance=1500;Opening Balance Type=Debit",
            "Ledger Code=LT02;Account Group Name=Trade Debtors");

        Assert.Equal(("Completed", 1), (groups.Status, groups.Imported));
        Assert.Equal("Ledger Name is required.", preview.Rows[1].Error);
        Assert.Equal(("Completed", 1, 1, 0), (ledgers.Status, ledgers.Imported, ledgers.Skipped, ledgers.Failed));
        // StartsWith("LT0") with SingleAsync proves that only LT01 was saved and LT02 was left
        // out.
        var ledger = await _factory.DbAsync(db => db.AccLedgers.Include(x => x.AccGroup).ThenInclude(g => g.ParentGroup).SingleAsync(x => x.LedgerCode.StartsWith("LT0")));
        Assert.Equal((branchId, "Trade Debtors", "Current Assets", 1500m), (ledger.BranchId, ledger.AccGroup.GroupName, ledger.AccGroup.ParentGroup!.GroupName, ledger.OpeningBalance));
        // Both rows must carry the user name passed to StartImport in StartAndWaitAsync.
        Assert.Equal(("tester", "tester"), (ledger.UserCreated, ledger.AccGroup.UserCreated));
        Assert.Equal(groupsBefore + 1, (await RunAsync(s => s.GetTablesAsync(branchId))).Single(t => t.TableKey == "ACC_GROUPS").RecordCount);

        var log = await RunAsync(s => s.GetImportLogAsync(branchId));
        var ledgerLog = log.Single(x => x.TableName == "Account Ledgers");
        Assert.Equal((1, 1, 0, "Success", "tester"), (ledgerLog.ImportedRecords, ledgerLog.SkippedRecords, ledgerLog.ErrorRecords, ledgerLog.Status, ledgerLog.UserCreated));
        Assert.Contains(log, x => x.TableName == "Account Groups" && x.ImportedRecords == 1);
        // A branch id with no imports must return an empty log, which shows the log is filtered by
        // branch.
        Assert.Empty(await RunAsync(s => s.GetImportLogAsync(branchId + 1000)));
    }

    [Fact]
    public async Task Party_rates_and_rentals_import_under_the_branch_the_CTMS_lookups_read()
    {
        var (branchId, _) = await BranchAsync();
        await ImportAsync("UNITS", "Unit Code=CYL;Unit Name=Cylinder;Symbol=cyl");
        await _factory.DbAsync(async db =>
        {
            // The item is inserted straight through the DbContext under the PRIMARY group and the
            // CYL unit imported just above; both lookups use SingleAsync, so exactly one of each
            // must exist.
            db.InvItems.Add(new InvItem
            {
                BranchId = branchId, ItemCode = "OXY47", ItemName = "Oxygen 47L", IsActive = true,
                InvItemGroupId = await db.InvItemGroups.Where(g => g.GroupCode == "PRIMARY").Select(g => g.InvItemGroupId).SingleAsync(),
                BaseUnitId = await db.InvUnits.Where(u => u.UnitCode == "CYL").Select(u => u.InvUnitId).SingleAsync()
            });
            return await db.SaveChangesAsync();
        });
        // The ledger must exist before the rate and rental rows, because those rows find their
        // party by Ledger Name.
        await ImportAsync("LEDGERS", "Ledger Code=RP01;Ledger Name=Rate Party;Account Group Name=Current Assets");

        var (_, rates) = await ImportAsync("CTM_PARTY_ITEM_RATES", "Ledger Name=Rate Party;Item Name=Oxygen 47L;Rate=250;Effective Date=2025-04-01;Is Active=Yes");
        var (_, rentals) = await ImportAsync("CTM_PARTY_ITEM_RENTALS", "Ledger Name=Rate Party;Item Name=Oxygen 47L;Daily Rate=4;Effective Date=2025-04-01;Is Active=Yes");

        Assert.Equal((1, 1), (rates.Imported, rentals.Imported));
        // The same filters CtmPartyRateService.GetEffectiveRateAsync and CtmRentalService.GetDailyRateAsync use.
        var today = DateTime.Today;
        // SingleAsync also checks that exactly one rate row in the branch passes these filters.
        Assert.Equal(250m, await _factory.DbAsync(db => db.CtmPartyItemRates
            .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted && x.EffectiveDate.Date <= today).Select(x => x.Rate).SingleAsync()));
        Assert.Equal(4m, await _factory.DbAsync(db => db.CtmPartyItemRentals
            .Where(x => x.BranchId == branchId && x.IsActive && !x.IsDeleted && x.EffectiveDate.Date <= today).Select(x => x.DailyRate).SingleAsync()));
    }

    /// <summary>
    /// Each case holds one bad row: an unknown group name, a value outside the allowed list, a
    /// non-numeric whole number, and a code that already exists in the database.
    /// </summary>
    [Theory]
    [InlineData("LEDGERS", "Ledger Code=PV01;Ledger Name=P1;Account Group Name=No Such Group", "Error", "Account Group Name 'No Such Group' not found in Account Groups.")]
    [InlineData("LEDGERS", "Ledger Code=PV02;Ledger Name=P2;Account Group Name=Current Assets;Opening Balance Type=Both", "Error", "Opening Balance Type must be one of: Debit,Credit.")]
    [InlineData("LEDGERS", "Ledger Code=PV03;Ledger Name=P3;Account Group Name=Current Assets;Credit Days=ten", "Error", "Credit Days must be a whole number.")]
    [InlineData("ACC_GROUPS", "Group Code=a01;Group Name=Assets Again", "Duplicate", "Duplicate: 'a01' already exists.")]
    public async Task Preview_reports_a_bad_row(string table, string row, string status, string error)
    {
        var preview = await PreviewAsync(table, row);

        Assert.Equal((status, error), (preview.Rows[0].Status, preview.Rows[0].Error));
        // The only row is bad, so no record counts as valid.
        Assert.Equal(0, preview.ValidRecords);
    }

    [Fact]
    public async Task Preview_reports_an_unreadable_file_and_a_missing_column_and_export_refuses_an_unknown_table()
    {
        var (branchId, companyId) = await BranchAsync();
        // These bytes are not an xlsx package, so the reader fails, and exactly one column error
        // starting with the shown message is expected.
        var unreadable = await RunAsync(s => s.ReadAndPreviewAsync("LEDGERS", new MemoryStream("not excel"u8.ToArray()), "x.xlsx", branchId, companyId));
        Assert.StartsWith("Unable to read the Excel file.", Assert.Single(unreadable.ColumnErrors));

        var template = new XLWorkbook(new MemoryStream(await RunAsync(s => Task.FromResult(s.ExportTemplate("LEDGERS")))));
        // Deleting the second column removes Ledger Name from the template, which the preview must
        // report as a missing column.
        template.Worksheet("Data").Column(2).Delete();
        var missing = await PreviewAsync("LEDGERS", template);
        Assert.Contains("Column 'Ledger Name' is missing in the file.", missing.ColumnErrors);

        // An unknown table key must make ExportTemplate throw InvalidOperationException, not
        // return an empty workbook.
        await Assert.ThrowsAsync<InvalidOperationException>(() => RunAsync(s => Task.FromResult(s.ExportTemplate("NO_SUCH_TABLE"))));
    }

    [Fact]
    public async Task A_code_repeated_in_one_file_is_a_duplicate_in_preview_and_skipped_on_import()
    {
        // The third row's "kg" repeats the first row's "KG", so the code match ignores case; the
        // first row wins and the repeat is marked Duplicate.
        var (preview, progress) = await ImportAsync("UNITS", "Unit Code=KG;Unit Name=Kilogram;Symbol=kg",
            "Unit Code=LTR;Unit Name=Litre;Symbol=l", "Unit Code=kg;Unit Name=Kilo;Symbol=kg");

        Assert.Equal((2, 1), (preview.ValidRecords, preview.DuplicateRecords));
        Assert.Equal(("Duplicate", "Duplicate: 'kg' already exists."), (preview.Rows[2].Status, preview.Rows[2].Error));
        Assert.Equal(("Completed", 2, 1, 0), (progress.Status, progress.Imported, progress.Skipped, progress.Failed));
        // Kilogram, not Kilo, is stored, confirming that the later duplicate was skipped rather
        // than written over the first row.
        Assert.Equal("Kilogram", await _factory.DbAsync(db => db.InvUnits.Where(u => u.UnitCode == "KG").Select(u => u.UnitName).SingleAsync()));
    }

    [Fact]
    public async Task A_number_typed_into_a_cell_is_read_as_Excel_shows_it()
    {
        var wb = new XLWorkbook(new MemoryStream(await RunAsync(s => Task.FromResult(s.ExportTemplate("LEDGERS")))));
        var sheet = wb.Worksheet("Data");
        var headers = sheet.Row(1).CellsUsed().ToDictionary(c => c.GetString(), c => c.Address.ColumnNumber);
        sheet.Cell(2, headers["Ledger Code"]).Value = "NB01";
        // The cell holds a double, not text, so preview must format it as Excel shows it
        // ("1500.1") instead of leaking floating-point digits.
        sheet.Cell(2, headers["Opening Balance"]).Value = 1500.1;

        var preview = await PreviewAsync("LEDGERS", wb);

        Assert.Equal("1500.1", preview.Rows[0].Fields["Opening Balance"]);
    }

    [Fact]
    public async Task Budgets_import_by_financial_year_name()
    {
        await ImportAsync("COST_CENTRES", "Cost Centre Code=CC01;Cost Centre Name=Head Office");
        var (preview, progress) = await ImportAsync("BUDGETS",
            "Budget Code=BG01;Budget Name=Annual;Financial Year Name=2026-2027;Cost Centre Name=Head Office;Budget Amount=100000",
            "Budget Code=BG02;Budget Name=By Code;Financial Year Name=FY2627;Cost Centre Name=Head Office");

        // The second row gives a value that matches no year's name, so the lookup is by name and
        // that row is skipped on import.
        Assert.Equal("Financial Year Name 'FY2627' not found in Financial Year.", preview.Rows[1].Error);
        Assert.Equal(("Completed", 1, 1), (progress.Status, progress.Imported, progress.Skipped));
        var yearId = await _factory.DbAsync(db => db.AdmFinancialYears.Where(y => y.FinancialYearName == "2026-2027").Select(y => y.FinancialYearId).SingleAsync());
        Assert.Equal((yearId, 100000m), await _factory.DbAsync(db => db.AccBudgets.Where(b => b.BudgetCode == "BG01").Select(b => ValueTuple.Create(b.FinancialYearId, b.BudgetAmount)).SingleAsync()));
    }

    [Fact]
    public async Task The_background_import_writes_while_the_caller_still_reads_the_file()
    {
        var (branchId, companyId) = await BranchAsync();
        var preview = await PreviewAsync("ACC_GROUPS", "Group Code=HELD1;Group Name=Held Open");

        var progress = await _factory.DbAsync(async db =>
        {
            // An open reader keeps the caller's read lock on the file while the import commits.
            await using var groups = db.AccGroups.AsAsyncEnumerable().GetAsyncEnumerator();
            // MoveNextAsync runs the query and leaves its reader open; without it no read would be
            // pending while the import commits.
            await groups.MoveNextAsync();
            return await StartAndWaitAsync(preview, branchId, companyId);
        });

        Assert.Equal(("Completed", 1), (progress.Status, progress.Imported));
    }

    /// <summary>
    /// Fills the exported template with rows written as "Header=Value;Header=Value", previews it,
    /// starts the import and waits for the run to leave Running in the progress store.
    /// </summary>
    private async Task<(ImportPreviewDto Preview, ImportProgressDto Progress)> ImportAsync(string table, params string[] rows)
    {
        var (branchId, companyId) = await BranchAsync();
        var preview = await PreviewAsync(table, rows);
        return (preview, await StartAndWaitAsync(preview, branchId, companyId));
    }

    private async Task<ImportProgressDto> StartAndWaitAsync(ImportPreviewDto preview, long branchId, long companyId)
    {
        // StartImport returns a run id at once while the import goes on in the background, so the
        // result must be polled.
        long runId = await RunAsync(s => Task.FromResult(s.StartImport(preview, branchId, companyId, "tester")));
        var store = _factory.Services.GetRequiredService<IImportProgressStore>();
        var deadline = DateTime.UtcNow.AddSeconds(30);
        ImportProgressDto? progress;
        // Loops while the store has no entry for the run yet or the run is still Running. Polling
        // every 50 ms for up to 30 seconds allows about 600 checks before the assert fails.
        while ((progress = store.Get(Tenant, runId)) is null || progress.Status == "Running")
        {
            Assert.True(DateTime.UtcNow < deadline, "The import did not finish in time.");
            await Task.Delay(50);
        }

        return progress;
    }

    private async Task<ImportPreviewDto> PreviewAsync(string table, params string[] rows)
    {
        var wb = new XLWorkbook(new MemoryStream(await RunAsync(s => Task.FromResult(s.ExportTemplate(table)))));
        var sheet = wb.Worksheet("Data");
        // Maps each header text to its column number, so rows can name columns instead of
        // positions.
        var headers = sheet.Row(1).CellsUsed().ToDictionary(c => c.GetString(), c => c.Address.ColumnNumber);
        // Row r goes to sheet row r + 2, because row 1 holds the headers. A header missing from
        // the template throws KeyNotFoundException, and only the text up to the second '=' is
        // kept.
        for (int r = 0; r < rows.Length; r++)
            foreach (var pair in rows[r].Split(';').Select(p => p.Split('=')))
                sheet.Cell(r + 2, headers[pair[0]]).Value = pair[1];
        return await PreviewAsync(table, wb);
    }

    private async Task<ImportPreviewDto> PreviewAsync(string table, XLWorkbook wb)
    {
        var (branchId, companyId) = await BranchAsync();
        using var ms = new MemoryStream();
        wb.SaveAs(ms);
        // Rewinds the stream after SaveAs; otherwise the reader would start at the end and see no
        // data.
        ms.Position = 0;
        return await RunAsync(s => s.ReadAndPreviewAsync(table, ms, table + ".xlsx", branchId, companyId));
    }

    /// <summary>
    /// Runs a job on the import service of a new scope whose tenant is set, as the web host's tenant
    /// resolution would.
    /// </summary>
    private async Task<T> RunAsync<T>(Func<IImportExportService, Task<T>> job)
    {
        using var scope = _factory.Services.CreateScope();
        // The tenant is set on the scoped TenantContext before the service is resolved, so the
        // service and its dependencies see it.
        scope.ServiceProvider.GetRequiredService<TenantContext>().Set(new ResolvedTenant(Tenant, "ACCESS", "localhost", "http://localhost", string.Empty));
        return await job(scope.ServiceProvider.GetRequiredService<IImportExportService>());
    }

    private async Task<(long BranchId, long CompanyId)> BranchAsync()
    {
        // SingleAsync requires exactly one HO branch; AsNoTracking is enough because only the ids
        // are read.
        var branch = await _factory.DbAsync(db => db.AdmBranches.AsNoTracking().SingleAsync(b => b.BranchCode == "HO"));
        return (branch.BranchId, branch.CompanyId);
    }
}
