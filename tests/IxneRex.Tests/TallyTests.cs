/*
 * Exercises the Tally export and import services end to end against a database shared by every
 * test in the class, checking what they return, what they write back to sales and history rows,
 * and what reaches the listener on the other end. Each test first calls PointAtAsync to aim the HO
 * branch's Tally settings at either the stub fixture's port or an unused port. It then seeds what
 * it needs with AddSaleAsync or direct inserts, and resolves a service through the factory.
 * Afterwards it inspects the database, or reads the masters back from the stub with
 * HeldByStubAsync.
 */
using System.Xml.Linq;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.Sales;
using IxneRex.Core.Interfaces.Tally;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>
/// Both fixtures live for the whole class, so seeded rows and masters already held by the stub
/// carry over from one test to the next in whatever order xUnit runs them.
/// </summary>
public class TallyTests : IClassFixture<ErpFactory>, IClassFixture<TallyStubFixture>
{
    private readonly ErpFactory _factory;
    private readonly TallyStubFixture _stub;

    /// <summary>
    /// Receives the two class fixtures that xUnit injects for this class.
    /// </summary>
    public TallyTests(ErpFactory factory, TallyStubFixture stub) => (_factory, _stub) = (factory, stub);

    [Fact]
    public async Task Posted_sales_invoice_is_exported_and_marked()
    {
        // Every test re-points the settings row before anything else, because a failure test
        // leaves it aimed at an unused port and the tests do not run in a fixed order.
        var (companyId, branchId) = await PointAtAsync(_stub.Port);
        var saleId = await AddSaleAsync(branchId, "SAL-1", SalesStatus.Posted);

        var result = await _factory.RunAsync<ITallyExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportSalesInvoiceAsync(saleId, branchId, "admin"));

        Assert.True(result.Success, result.Message);
        var sale = await _factory.DbAsync(db => db.SalesTransactions.SingleAsync(x => x.SalesTransactionId == saleId));
        Assert.Equal(TallyExportStatus.Exported, sale.TallyExportStatus);
        Assert.Null(sale.TallyLastExportError);
        Assert.NotNull(sale.TallyVoucherGuid);
    }

    [Fact]
    public async Task Sales_invoice_that_is_not_posted_is_not_exported()
    {
        var (_, branchId) = await PointAtAsync(_stub.Port);
        var saleId = await AddSaleAsync(branchId, "SAL-2", SalesStatus.Saved);

        var result = await _factory.RunAsync<ITallyExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportSalesInvoiceAsync(saleId, branchId, "admin"));

        // The Saved status is refused before any network call, so the sale keeps NotExported
        // rather than moving to Failed.
        Assert.False(result.Success);
        Assert.Equal("Only a Posted sales invoice can be exported to Tally.", result.Message);
        Assert.Equal(TallyExportStatus.NotExported, await _factory.DbAsync(db => db.SalesTransactions.Where(x => x.SalesTransactionId == saleId).Select(x => x.TallyExportStatus).SingleAsync()));
    }

    [Fact]
    public async Task Export_when_nothing_listens_records_the_failure_on_the_sale()
    {
        // FreePort supplies a port apart from the stub's, and the test expects no reply on it; the
        // failure message must embed that port after the fixed host.
        var port = TallyStubFixture.FreePort();
        var (_, branchId) = await PointAtAsync(port);
        var saleId = await AddSaleAsync(branchId, "SAL-3", SalesStatus.Posted);

        var result = await _factory.RunAsync<ITallyExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportSalesInvoiceAsync(saleId, branchId, "admin"));

        Assert.False(result.Success);
        Assert.StartsWith($"Could not reach Tally at 127.0.0.1:{port} - ", result.Message);
        var sale = await _factory.DbAsync(db => db.SalesTransactions.SingleAsync(x => x.SalesTransactionId == saleId));
        Assert.Equal(TallyExportStatus.Failed, sale.TallyExportStatus);
        // The sale keeps exactly the message the service returned, so a caller and a later reader
        // of the row see the same text.
        Assert.Equal(result.Message, sale.TallyLastExportError);
    }

    [Theory]
    [InlineData("ledger")]
    [InlineData("item")]
    [InlineData("itemgroup")]
    [InlineData("uom")]
    [InlineData("godown")]
    public async Task Masters_are_exported_with_a_history_row(string masterType)
    {
        var (companyId, branchId) = await PointAtAsync(_stub.Port);
        // The Draft sale is only a way to seed ledgers, a unit and items on first use, so every
        // master type has at least one record and RecordCount is above zero; the master type in
        // the number keeps each case's sale separate.
        await AddSaleAsync(branchId, "SAL-M-" + masterType, SalesStatus.Draft);

        var result = await _factory.RunAsync<ITallyMasterExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportAsync(masterType, companyId, branchId, "admin"));

        Assert.True(result.Success, result.Message);
        var history = await LastHistoryAsync(masterType);
        // History is matched on the most recent row for the master type, which also proves the
        // service wrote a new row rather than leaving an earlier case's row as the latest.
        Assert.Equal(("Export", true, result.Message), (history.Direction, history.Success, history.Message));
        Assert.True(history.RecordCount > 0);
    }

    [Fact]
    public async Task Opening_balances_reach_Tally_with_a_debit_as_a_negative_amount()
    {
        var (companyId, branchId) = await PointAtAsync(_stub.Port);
        var saleId = await AddSaleAsync(branchId, "SAL-OB", SalesStatus.Posted);
        // Both new ledgers share group A01001 with the party ledger and carry the same amount with
        // opposite balance types, so only the sign can tell them apart in the exported XML.
        await _factory.DbAsync(async db =>
        {
            var groupId = await db.AccGroups.Where(x => x.BranchId == branchId && x.GroupCode == "A01001").Select(x => x.AccGroupId).SingleAsync();
            db.AccLedgers.AddRange(
                new AccLedger { BranchId = branchId, LedgerCode = "OBDR", LedgerName = "Debit Party", AccGroupId = groupId, OpeningBalance = 25000, OpeningBalanceType = BalanceType.Debit },
                new AccLedger { BranchId = branchId, LedgerCode = "OBCR", LedgerName = "Credit Party", AccGroupId = groupId, OpeningBalance = 25000, OpeningBalanceType = BalanceType.Credit });
            return await db.SaveChangesAsync();
        });

        Assert.True((await _factory.RunAsync<ITallyMasterExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportAsync("ledger", companyId, branchId, "admin"))).Success);
        var held = await HeldByStubAsync("LEDGER");
        // A debit of 25000 is sent as "-25000" and a credit as "25000", read from each ledger's
        // OPENINGBALANCE element under the ledger's name.
        Assert.Equal(("-25000", "25000"), (held["Debit Party"].Element("OPENINGBALANCE")!.Value, held["Credit Party"].Element("OPENINGBALANCE")!.Value));

        // The sales export sends the party ledger ahead of its voucher.
        await _factory.DbAsync(db => db.AccLedgers.Where(x => x.LedgerCode == "RAVI")
            .ExecuteUpdateAsync(x => x.SetProperty(l => l.OpeningBalance, 1500).SetProperty(l => l.OpeningBalanceType, BalanceType.Debit)));
        Assert.True((await _factory.RunAsync<ITallyExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportSalesInvoiceAsync(saleId, branchId, "admin"))).Success);
        // Only the sales export runs after the update, so a held value of "-1500" shows it resent
        // the party ledger with its new debit balance.
        Assert.Equal("-1500", (await HeldByStubAsync("LEDGER"))["Ravi Traders"].Element("OPENINGBALANCE")!.Value);
    }

    [Fact]
    public async Task Stock_groups_reach_Tally_with_their_parent()
    {
        var (companyId, branchId) = await PointAtAsync(_stub.Port);
        await _factory.DbAsync(async db =>
        {
            // The PRIMARY group is assumed to exist for the branch already; SingleAsync throws if
            // it is missing or duplicated.
            var primary = await db.InvItemGroups.SingleAsync(x => x.BranchId == branchId && x.GroupCode == "PRIMARY");
            var fittings = new InvItemGroup { BranchId = branchId, GroupCode = "PIPEFIT", GroupName = "Pipes & Fittings", ParentGroup = primary };
            // Parents are set through navigations, so SaveChanges inserts fittings before MS Pipes
            // and fills in the foreign key from the generated id.
            db.InvItemGroups.AddRange(fittings, new InvItemGroup { BranchId = branchId, GroupCode = "MSPIPE", GroupName = "MS Pipes", ParentGroup = fittings });
            return await db.SaveChangesAsync();
        });

        Assert.True((await _factory.RunAsync<ITallyMasterExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportAsync("itemgroup", companyId, branchId, "admin"))).Success);
        var held = await HeldByStubAsync("STOCKGROUP");
        // The root group goes out with no PARENT element, so the null-conditional yields null;
        // each child names its parent by group name, not code.
        Assert.Equal((null, "Primary", "Pipes & Fittings"),
            (held["Primary"].Element("PARENT")?.Value, held["Pipes & Fittings"].Element("PARENT")?.Value, held["MS Pipes"].Element("PARENT")?.Value));
    }

    [Fact]
    public async Task Import_check_reaches_Tally_and_counts_local_records()
    {
        var (companyId, branchId) = await PointAtAsync(_stub.Port);
        await AddSaleAsync(branchId, "SAL-4", SalesStatus.Draft);
        // The expected count covers active items in this branch only, taken before the import
        // check runs so it matches what the service should count locally.
        var items = await _factory.DbAsync(db => db.InvItems.CountAsync(x => x.BranchId == branchId && x.IsActive));

        var result = await _factory.RunAsync<ITallyMasterImportService, Core.DTOs.Tally.TallyImportPreviewDto>(s => s.ImportAsync("item", companyId, branchId, "admin"));

        Assert.True(result.Success);
        Assert.Equal(items, result.RecordCount);
        // The import check only confirms Tally answers, and reports the local record count rather
        // than anything read from Tally.
        Assert.StartsWith("Tally is reachable.", result.Message);
        var history = await LastHistoryAsync("item");
        Assert.Equal(("Import", true, items, result.Message), (history.Direction, history.Success, history.RecordCount, history.Message));
    }

    [Fact]
    public async Task Import_check_fails_when_Tally_does_not_answer()
    {
        var port = TallyStubFixture.FreePort();
        var (companyId, branchId) = await PointAtAsync(port);

        // Unlike the export failure, this failure still leaves a history row, with Success false
        // and the same message.
        var result = await _factory.RunAsync<ITallyMasterImportService, Core.DTOs.Tally.TallyImportPreviewDto>(s => s.ImportAsync("uom", companyId, branchId, "admin"));

        Assert.False(result.Success);
        Assert.StartsWith($"Could not reach Tally at 127.0.0.1:{port} - ", result.Message);
        var history = await LastHistoryAsync("uom");
        Assert.Equal(("Import", false, result.Message), (history.Direction, history.Success, history.Message));
    }

    [Fact]
    public async Task Unsupported_master_type_is_refused_without_history()
    {
        var (companyId, branchId) = await PointAtAsync(_stub.Port);

        // The two messages differ only in their last word, and neither call may add a history row
        // for the rejected type.
        var export = await _factory.RunAsync<ITallyMasterExportService, Core.DTOs.Tally.TallyExportResultDto>(s => s.ExportAsync("customer", companyId, branchId, "admin"));
        var import = await _factory.RunAsync<ITallyMasterImportService, Core.DTOs.Tally.TallyImportPreviewDto>(s => s.ImportAsync("customer", companyId, branchId, "admin"));

        Assert.Equal((false, "Master type 'customer' is not supported for Tally export."), (export.Success, export.Message));
        Assert.Equal((false, "Master type 'customer' is not supported for Tally import."), (import.Success, import.Message));
        Assert.False(await _factory.DbAsync(db => db.AdmTallyIntegrationHistories.AnyAsync(x => x.MasterType == "customer")));
    }

    /// <summary>The masters of one kind the stand-in holds, by NAME, read back with an Export Data request.</summary>
    private async Task<Dictionary<string, XElement>> HeldByStubAsync(string kind)
    {
        // The request asks for Export Data; the reply is parsed and every element named kind is
        // keyed by its NAME attribute, so a duplicate name makes ToDictionary throw and a missing
        // attribute fails on the null-forgiven access.
        using var client = new HttpClient();
        var reply = await client.PostAsync($"http://127.0.0.1:{_stub.Port}",
            new StringContent("<ENVELOPE><HEADER><TALLYREQUEST>Export Data</TALLYREQUEST></HEADER><BODY><EXPORTDATA/></BODY></ENVELOPE>"));
        return XDocument.Parse(await reply.Content.ReadAsStringAsync()).Descendants(kind).ToDictionary(x => x.Attribute("NAME")!.Value);
    }

    /// <summary>
    /// The highest history id counts as the latest row; FirstAsync throws when the master type has
    /// no history at all.
    /// </summary>
    private Task<AdmTallyIntegrationHistory> LastHistoryAsync(string masterType) => _factory.DbAsync(db =>
        db.AdmTallyIntegrationHistories.Where(x => x.MasterType == masterType).OrderByDescending(x => x.TallyIntegrationHistoryId).FirstAsync());

    /// <summary>
    /// Points the HO branch's active Tally settings row at 127.0.0.1:port, adding the row the first time.
    /// </summary>
    private Task<(long CompanyId, long BranchId)> PointAtAsync(int port) => _factory.DbAsync(async db =>
    {
        // SingleAsync requires exactly one branch coded HO, and the returned ids are that
        // branch's.
        var branch = await db.AdmBranches.SingleAsync(x => x.BranchCode == "HO");
        var settings = await db.AdmTallyIntegrationSettings.FirstOrDefaultAsync(x => x.BranchId == branch.BranchId && x.IsActive);
        if (settings is null)
        {
            settings = new AdmTallyIntegrationSettings { BranchId = branch.BranchId, TallyCompanyName = "IxneRex Test", UserCreated = "admin" };
            db.AdmTallyIntegrationSettings.Add(settings);
        }
        // Host and port are rewritten whether the row is new or reused, so only the first call
        // supplies the company name and creator.
        settings.Host = "127.0.0.1";
        settings.Port = port;
        await db.SaveChangesAsync();
        return (branch.CompanyId, branch.BranchId);
    });

    /// <summary>
    /// Adds a sale as the Sales and CTMS postings leave it: a stocked goods line and a line for a
    /// non-stock item (a Service line), GST split into CGST and SGST, and a round-off. The ledgers,
    /// unit, items and financial year it needs are added the first time.
    /// </summary>
    private Task<long> AddSaleAsync(long branchId, string salesNo, SalesStatus status) => _factory.DbAsync(async db =>
    {
        // The RAVI ledger is the sole marker for the seed below, which adds ledgers, a unit, two
        // items and a financial year together, so later calls in the shared database skip it
        // entirely.
        if (!await db.AccLedgers.AnyAsync(x => x.BranchId == branchId && x.LedgerCode == "RAVI"))
        {
            // Group uses a synchronous Single query and throws unless the branch has exactly one
            // group with that code.
            long Group(string code) => db.AccGroups.Single(x => x.BranchId == branchId && x.GroupCode == code).AccGroupId;
            AccLedger Ledger(string code, string name, string group, LedgerSystemType type) =>
                new() { BranchId = branchId, LedgerCode = code, LedgerName = name, AccGroupId = Group(group), SystemLedgerType = type, UserCreated = "admin" };
            db.AccLedgers.AddRange(
                Ledger("RAVI", "Ravi Traders", "A01001", LedgerSystemType.None),
                Ledger("SALES", "Sales Account", "I01003", LedgerSystemType.Sales),
                Ledger("CGST", "Output CGST", "L01001", LedgerSystemType.OutputCGST),
                Ledger("SGST", "Output SGST", "L01001", LedgerSystemType.OutputSGST),
                Ledger("ROUND", "Round Off", "E01002", LedgerSystemType.RoundOff));
            var unit = new InvUnit { BranchId = branchId, UnitCode = "NOS", UnitName = "Numbers", Symbol = "Nos", UserCreated = "admin" };
            db.InvUnits.Add(unit);
            var group = await db.InvItemGroups.FirstAsync(x => x.BranchId == branchId && x.GroupCode == "PRIMARY");
            db.InvItems.AddRange(
                new InvItem { BranchId = branchId, ItemCode = "CYL14", ItemName = "Cylinder 14 kg", InvItemGroupId = group.InvItemGroupId, BaseUnit = unit, HsnSacCode = "7311", GstRate = 18, UserCreated = "admin" },
                new InvItem { BranchId = branchId, ItemCode = "TEST", ItemName = "Cylinder Testing", InvItemGroupId = group.InvItemGroupId, BaseUnit = unit, HsnSacCode = "9987", GstRate = 12, MaintainStock = false, UserCreated = "admin" });
            db.AccFinancialYears.Add(new AccFinancialYear { BranchId = branchId, Code = "FY2627", Name = "2026-2027", FromDate = new DateOnly(2026, 4, 1), ToDate = new DateOnly(2027, 3, 31), IsCurrent = true, UserCreated = "admin" });
            await db.SaveChangesAsync();
        }

        // Keys are ledger and item codes, so the lookups by code below throw if the seed did not
        // run for this branch.
        var ledgers = await db.AccLedgers.Where(x => x.BranchId == branchId).ToDictionaryAsync(x => x.LedgerCode, x => x.AccLedgerId);
        var items = await db.InvItems.Where(x => x.BranchId == branchId).ToDictionaryAsync(x => x.ItemCode);
        // Gross and taxable amounts are both qty * rate, and the line total adds CGST and SGST,
        // for example 2 * 500 + 2 * 90 = 1180 on the goods line.
        SalesTransactionItem Line(int no, SalesLineType type, InvItem item, decimal qty, decimal rate, decimal tax) => new()
        {
            LineNo = no, LineType = type, InvItemId = item.InvItemId, InvUnitId = item.BaseUnitId, Description = item.ItemName,
            Quantity = qty, Rate = rate, GrossAmount = qty * rate, TaxableAmount = qty * rate, GstRate = item.GstRate,
            CgstAmount = tax, SgstAmount = tax, LineTotal = qty * rate + 2 * tax, SalesLedgerId = ledgers["SALES"], UserCreated = "admin"
        };
        // The header totals match the lines: gross 1000 + 150.25 = 1150.25, CGST and SGST each 90
        // + 9.02 = 99.02, so 1150.25 + 198.04 = 1348.29, and a round-off of -0.29 brings the net
        // to 1348.
        var sale = new SalesTransaction
        {
            BranchId = branchId, AccFinancialYearId = await db.AccFinancialYears.Where(x => x.BranchId == branchId).Select(x => x.AccFinancialYearId).FirstAsync(),
            SalesNo = salesNo, SalesDate = new DateOnly(2026, 5, 4), CustomerLedgerId = ledgers["RAVI"], Status = status, UserCreated = "admin",
            Items = { Line(1, SalesLineType.Goods, items["CYL14"], 2, 500m, 90m), Line(2, SalesLineType.Service, items["TEST"], 1, 150.25m, 9.02m) },
            GrossAmount = 1150.25m, TaxableAmount = 1150.25m, CgstAmount = 99.02m, SgstAmount = 99.02m, RoundOffAmount = -0.29m, NetAmount = 1348m, BalanceAmount = 1348m
        };
        db.SalesTransactions.Add(sale);
        await db.SaveChangesAsync();
        // The key is read after SaveChangesAsync, which is when the database-generated id is
        // filled in.
        return sale.SalesTransactionId;
    });
}
