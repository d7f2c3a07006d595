/*
 * Checks the three GSTR-1 reports (B2B, B2C and HSN) by writing sales rows straight into the
 * database, calling each report service in a fresh container scope, and reading the exported
 * workbook back with ClosedXML. SaleAsync adds one customer ledger and one sale per call, and Line
 * derives the tax columns from the taxable amount and the rate. All tests of the class share one
 * ErpFactory and so one database, so each test narrows its report by a date window and, where
 * needed, by invoice number, GSTIN, HSN code or B2C class. Summary and validation calls work on
 * the lists the report returned rather than querying again.
 */
using ClosedXML.Excel;
using IxneRex.Core.DTOs.Sales;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums;
using IxneRex.Core.Enums.Sales;
using IxneRex.Core.Interfaces.Sales;
using IxneRex.Infrastructure.Services.Sales;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>
/// GSTR-1 reports over posted sales put in through the DbContext (only CTMS billing writes sales);
/// each test uses its own month so the reports of one test never see another's sales.
/// </summary>
public class GstReportsTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _factory;

    public GstReportsTests(ErpFactory factory) => _factory = factory;

    /// <summary>
    /// Reads the company and branch ids of the seeded HO branch in a scope of its own. SingleAsync
    /// throws if HO is missing or repeated.
    /// </summary>
    private Task<(long CompanyId, long BranchId)> HoAsync() => _factory.DbAsync(db => db.AdmBranches
        .Where(b => b.BranchCode == "HO").Select(b => ValueTuple.Create(b.CompanyId, b.BranchId)).SingleAsync());

    /// <summary>
    /// Builds a goods line whose tax columns follow from the taxable amount and the rate: tax is
    /// taxable times rate over 100. An inter-state line puts all of the tax in IGST, and any other
    /// line splits it evenly into CGST and SGST. For 1000 at 18, the tax is 180, CGST and SGST are
    /// 90 each, and the line total is 1180.
    /// </summary>
    private static SalesTransactionItem Line(string? hsn, decimal qty, decimal taxable, decimal rate, bool interState,
        long? itemId = null, long? unitId = null)
    {
        var tax = taxable * rate / 100;
        return new SalesTransactionItem
        {
            LineType = SalesLineType.Goods, Description = hsn ?? "Line", HsnSacCode = hsn, Quantity = qty, TaxableAmount = taxable,
            GstRate = rate, IgstAmount = interState ? tax : 0, CgstAmount = interState ? 0 : tax / 2, SgstAmount = interState ? 0 : tax / 2,
            LineTotal = taxable + tax, InvItemId = itemId, InvUnitId = unitId
        };
    }

    /// <summary>A sale to a new party ledger, with its net amount the sum of its lines.</summary>
    private async Task SaleAsync(string salesNo, DateOnly date, GstType gstType, string? gstin, string? state,
        SalesStatus status, bool interState, params SalesTransactionItem[] items)
    {
        var (_, branchId) = await HoAsync();
        await _factory.DbAsync(async db =>
        {
            // Takes the A01001 group, with no branch filter, as the party's group. The financial
            // year is one that already exists or, if none does, a new one that is inserted along
            // with the sale.
            var groupId = await db.AccGroups.Where(g => g.GroupCode == "A01001").Select(g => g.AccGroupId).SingleAsync();
            var year = await db.AccFinancialYears.FirstOrDefaultAsync()
                       ?? new AccFinancialYear { BranchId = branchId, Code = "2025-26", Name = "2025-26", FromDate = new DateOnly(2025, 4, 1), ToDate = new DateOnly(2026, 3, 31), IsCurrent = true };
            // The ledger code is the sales number, so each call needs a sales number that no other
            // test in the class uses. The ledger's GstType, GSTIN and State are the buyer details
            // the report assertions depend on.
            var ledger = new AccLedger { BranchId = branchId, LedgerCode = salesNo, LedgerName = "Party " + salesNo, AccGroupId = groupId, GstType = gstType, GstNo = gstin, State = state };
            // Line numbers are set from 1 in the order the lines are passed, overwriting any
            // number the caller gave.
            for (var i = 0; i < items.Length; i++)
            {
                items[i].LineNo = i + 1;
            }

            db.SalesTransactions.Add(new SalesTransaction
            {
                BranchId = branchId, FinancialYear = year, SalesNo = salesNo, SalesDate = date, CustomerLedger = ledger,
                Status = status, IsInterState = interState, NetAmount = items.Sum(i => i.LineTotal), Items = items
            });
            return await db.SaveChangesAsync();
        });
    }

    /// <summary>
    /// Opens the exported bytes as a workbook and picks the sheet by its name.
    /// </summary>
    private static IXLWorksheet Sheet(byte[] bytes, string name) => new XLWorkbook(new MemoryStream(bytes)).Worksheet(name);

    [Fact]
    public async Task B2b_lists_posted_sales_to_registered_and_sez_buyers_and_exports_one_row_per_rate()
    {
        var (companyId, _) = await HoAsync();
        // Of the four sales in the window, only the two posted sales to a registered buyer and an
        // SEZ buyer are expected back. B2B/003 has an unregistered buyer, and B2B/004 is only
        // Saved.
        await SaleAsync("B2B/001", new DateOnly(2025, 4, 5), GstType.Registered, "27AAACA1234A1Z5", "Maharashtra", SalesStatus.Posted, false,
            Line("1006", 1, 1000, 18, false), Line("1006", 1, 200, 5, false), Line("8517", 1, 500, 18, false));
        await SaleAsync("B2B/002", new DateOnly(2025, 4, 8), GstType.SEZ, "29AAACB1234B1Z3", "29", SalesStatus.Posted, true,
            Line("8517", 1, 1000, 12, true));
        await SaleAsync("B2B/003", new DateOnly(2025, 4, 9), GstType.Unregistered, null, "Maharashtra", SalesStatus.Posted, false,
            Line("1006", 1, 100, 5, false));
        await SaleAsync("B2B/004", new DateOnly(2025, 4, 9), GstType.Registered, "27AAACD1234D1Z9", "Maharashtra", SalesStatus.Saved, false,
            Line("1006", 1, 100, 5, false));

        var filter = new Gstr1B2bFilterDto { FromDate = new DateOnly(2025, 4, 1), ToDate = new DateOnly(2025, 4, 15) };
        var invoices = await _factory.RunAsync<IGstr1B2bReportService, List<Gstr1B2bInvoiceDto>>(s => s.GetB2bInvoicesAsync(filter, companyId));
        Assert.Equal(new[] { "B2B/001", "B2B/002" }, invoices.Select(i => i.InvoiceNumber));
        // The invoice value of B2B/001 is 1000 + 180 + 200 + 10 + 500 + 90 = 1980. The buyer state
        // Maharashtra comes back as the place of supply 27-Maharashtra, while B2B/002, whose state
        // was passed as 29, gives 29-Karnataka.
        Assert.Equal(("27-Maharashtra", "Regular", 1980m), (invoices[0].PlaceOfSupply, invoices[0].InvoiceType, invoices[0].InvoiceValue));
        Assert.Equal(("29-Karnataka", "SEZ supplies with payment of IGST"), (invoices[1].PlaceOfSupply, invoices[1].InvoiceType));
        Assert.True((await _factory.RunAsync<IGstr1B2bReportService, Gstr1B2bValidationResult>(s => s.ValidateAsync(invoices))).IsValid);

        var summary = await _factory.RunAsync<IGstr1B2bReportService, Gstr1B2bSummaryDto>(s => Task.FromResult(s.GetSummary(invoices)));
        // Taxable value is 1700 + 1000 = 2700. IGST 120 is 12% of B2B/002's 1000, and CGST 140 is
        // half of 180 + 10 + 90. Invoice value is 1980 + 1120 = 3100. Line items count the four
        // lines rather than the three rates.
        Assert.Equal((2, 4, 2700m, 120m, 140m, 3100m),
            (summary.TotalInvoices, summary.TotalLineItems, summary.TotalTaxableValue, summary.TotalIgst, summary.TotalCgst, summary.TotalInvoiceValue));

        var ws = Sheet(Gstr1B2bExcelExportService.ExportToExcel(invoices, "HO", "01-04-2025", "15-04-2025"), "b2b");
        Assert.Equal(("GSTIN/UIN of Recipient", "Branch: HO  |  Period: 01-04-2025 to 15-04-2025"), (ws.Cell(4, 1).GetString(), ws.Cell(2, 1).GetString()));
        // Row 4 holds the headers and data starts at row 5, where B2B/001's 5% rate comes first
        // with its taxable 200. Row 6 then carries the 18% rate, whose two lines of 1000 and 500
        // are merged into 1500.
        Assert.Equal(("27AAACA1234A1Z5", "B2B/001", "05-04-2025", 1980.0, 5.0, 200.0),
            (ws.Cell(5, 1).GetString(), ws.Cell(5, 2).GetString(), ws.Cell(5, 3).GetString(), ws.Cell(5, 4).GetDouble(), ws.Cell(5, 9).GetDouble(), ws.Cell(5, 10).GetDouble()));
        // The second rate of the same invoice leaves the invoice columns empty.
        Assert.True(ws.Range(6, 1, 6, 8).IsEmpty());
        Assert.Equal((18.0, 1500.0), (ws.Cell(6, 9).GetDouble(), ws.Cell(6, 10).GetDouble()));
        Assert.Equal(("29AAACB1234B1Z3", "SEZ supplies with payment of IGST", 12.0), (ws.Cell(7, 1).GetString(), ws.Cell(7, 7).GetString(), ws.Cell(7, 9).GetDouble()));
        // There are exactly three data rows: two rates for B2B/001 and one for B2B/002.
        Assert.True(ws.Row(8).IsEmpty());
    }

    [Theory]
    [InlineData("27AAACE12", "Maharashtra", "GSTIN")]
    [InlineData("27AAACF1234F1Z2", "Atlantis", "PlaceOfSupply")]
    public async Task B2b_validation_reports_a_bad_gstin_or_place_of_supply(string gstin, string state, string field)
    {
        var (companyId, _) = await HoAsync();
        // Each case gets its own sales number from the field name. The CustomerGstin filter keeps
        // the other case's sale, made on the same date, out of the validated list, so exactly one
        // error is expected.
        await SaleAsync("BV-" + field, new DateOnly(2025, 4, 20), GstType.Registered, gstin, state, SalesStatus.Posted, false,
            Line("1006", 1, 100, 5, false));

        var filter = new Gstr1B2bFilterDto { FromDate = new DateOnly(2025, 4, 20), ToDate = new DateOnly(2025, 4, 20), CustomerGstin = gstin };
        var invoices = await _factory.RunAsync<IGstr1B2bReportService, List<Gstr1B2bInvoiceDto>>(s => s.GetB2bInvoicesAsync(filter, companyId));
        var result = await _factory.RunAsync<IGstr1B2bReportService, Gstr1B2bValidationResult>(s => s.ValidateAsync(invoices));

        var error = Assert.Single(result.Errors);
        Assert.Equal(("BV-" + field, field), (error.InvoiceNumber, error.Field));
    }

    [Fact]
    public async Task B2c_lists_a_row_per_line_of_posted_sales_to_unregistered_and_import_buyers_and_exports_them()
    {
        var (companyId, _) = await HoAsync();
        // B2C/001 has two lines and is expected as two rows, with serial numbers running across
        // invoices. B2C/002 is an inter-state sale to an import buyer with a value above 2.5 lakh,
        // so it is expected as B2CL.
        await SaleAsync("B2C/001", new DateOnly(2025, 5, 3), GstType.Unregistered, null, "Maharashtra", SalesStatus.Posted, false,
            Line("1006", 2, 1000, 18, false), Line("1006", 1, 400, 5, false));
        await SaleAsync("B2C/002", new DateOnly(2025, 5, 4), GstType.Import, null, "Karnataka", SalesStatus.Posted, true,
            Line("8517", 1, 300000, 12, true));

        var filter = new Gstr1B2cFilterDto { FromDate = new DateOnly(2025, 5, 1), ToDate = new DateOnly(2025, 5, 15) };
        var rows = await _factory.RunAsync<IGstr1B2cReportService, List<Gstr1B2cRowDto>>(s => s.GetB2cSalesAsync(filter, companyId));
        Assert.Equal(new[] { (1, "B2C/001", "27", "B2CS (Local)"), (2, "B2C/001", "27", "B2CS (Local)"), (3, "B2C/002", "29", "B2CL (Interstate > 2.5L)") },
            rows.Select(r => (r.SerialNo, r.InvoiceNumber, r.StateCode, r.B2cClassification)));

        var summary = await _factory.RunAsync<IGstr1B2cReportService, Gstr1B2cSummaryDto>(s => Task.FromResult(s.GetSummary(rows)));
        // Taxable value is 1000 + 400 + 300000 = 301400. IGST 36000 is 12% of 300000, and CGST 100
        // is half of 180 + 20. The grand total is 1180 + 420 + 336000 = 337600.
        Assert.Equal((2, 3, 301400m, 36000m, 100m, 337600m),
            (summary.TotalInvoices, summary.TotalLineItems, summary.TotalTaxableValue, summary.TotalIgst, summary.TotalCgst, summary.GrandTotal));

        var ws = Sheet(Gstr1B2cExcelExportService.ExportToExcel(rows, "HO", "01-05-2025", "15-05-2025"), "B2C Sales");
        Assert.Equal(("S.No", "B2C Classification"), (ws.Cell(4, 1).GetString(), ws.Cell(4, 15).GetString()));
        // Row 5 is the first line of B2C/001: taxable 1000 at 18%, CGST 90 and line total 1180.
        // The party name is the ledger name SaleAsync built.
        Assert.Equal((1.0, "03-05-2025", "B2C/001", "Party B2C/001", "27-Maharashtra", 1000.0, 18.0, 90.0, 1180.0),
            (ws.Cell(5, 1).GetDouble(), ws.Cell(5, 2).GetString(), ws.Cell(5, 3).GetString(), ws.Cell(5, 4).GetString(), ws.Cell(5, 6).GetString(),
             ws.Cell(5, 8).GetDouble(), ws.Cell(5, 9).GetDouble(), ws.Cell(5, 10).GetDouble(), ws.Cell(5, 14).GetDouble()));
        Assert.Equal((36000.0, "B2CL (Interstate > 2.5L)"), (ws.Cell(7, 12).GetDouble(), ws.Cell(7, 15).GetString()));
        Assert.True(ws.Row(8).IsEmpty());
    }

    [Fact]
    public async Task B2c_classes_an_inter_state_sale_B2CL_only_above_two_and_a_half_lakh()
    {
        var (companyId, _) = await HoAsync();
        // Both sales are inter-state to non-registered buyers, but neither is above the limit.
        // 2500 at 12% gives 2800, and 250000 at 0% gives exactly 250000, which is still expected
        // as B2CS.
        await SaleAsync("B2C/101", new DateOnly(2025, 5, 25), GstType.Unregistered, null, "Karnataka", SalesStatus.Posted, true,
            Line("8517", 1, 2500, 12, true));
        await SaleAsync("B2C/102", new DateOnly(2025, 5, 25), GstType.Import, null, "Karnataka", SalesStatus.Posted, true,
            Line("8517", 1, 250000, 0, true));

        var filter = new Gstr1B2cFilterDto { FromDate = new DateOnly(2025, 5, 25), ToDate = new DateOnly(2025, 5, 25) };
        var rows = await _factory.RunAsync<IGstr1B2cReportService, List<Gstr1B2cRowDto>>(s => s.GetB2cSalesAsync(filter, companyId));
        Assert.Equal(new[] { ("B2C/101", 2800m, "B2CS (Local)"), ("B2C/102", 250000m, "B2CS (Local)") },
            rows.Select(r => (r.InvoiceNumber, r.InvoiceTotal, r.B2cClassification)));

        // Filtering on the B2CL class must then find nothing in the same window.
        filter.B2cType = "B2CL (Interstate > 2.5L)";
        Assert.Empty(await _factory.RunAsync<IGstr1B2cReportService, List<Gstr1B2cRowDto>>(s => s.GetB2cSalesAsync(filter, companyId)));
    }

    [Theory]
    [InlineData(GstType.Registered, SalesStatus.Posted)]
    [InlineData(GstType.SEZ, SalesStatus.Posted)]
    [InlineData(GstType.Export, SalesStatus.Posted)]
    [InlineData(GstType.Unregistered, SalesStatus.Saved)]
    public async Task B2c_leaves_out_registered_sez_and_export_buyers_and_unposted_sales(GstType gstType, SalesStatus status)
    {
        var (companyId, _) = await HoAsync();
        // The sales number is built from the two enum values, so each case writes and filters on a
        // sale of its own. An unregistered buyer gets no GSTIN.
        var salesNo = $"BX-{(int)gstType}-{(int)status}";
        await SaleAsync(salesNo, new DateOnly(2025, 5, 20), gstType, gstType == GstType.Unregistered ? null : "27AAACG1234G1Z7", "Maharashtra",
            status, false, Line("1006", 1, 100, 5, false));

        var filter = new Gstr1B2cFilterDto { FromDate = new DateOnly(2025, 5, 20), ToDate = new DateOnly(2025, 5, 20), InvoiceNo = salesNo };
        Assert.Empty(await _factory.RunAsync<IGstr1B2cReportService, List<Gstr1B2cRowDto>>(s => s.GetB2cSalesAsync(filter, companyId)));
    }

    [Fact]
    public async Task Hsn_summary_groups_posted_lines_by_code_rate_and_unit_and_exports_them()
    {
        var (companyId, branchId) = await HoAsync();
        // Adds an item with a unit of its own, so that lines linked to it can be described by item
        // name and unit code in the HSN rows.
        var (itemId, unitId) = await _factory.DbAsync(async db =>
        {
            var groupId = await db.InvItemGroups.Where(g => g.GroupCode == "PRIMARY").Select(g => g.InvItemGroupId).FirstAsync();
            var unit = new InvUnit { BranchId = branchId, UnitCode = "KGS", UnitName = "KGS", Symbol = "kg" };
            var item = new InvItem { BranchId = branchId, ItemCode = "RICE", ItemName = "Rice", InvItemGroupId = groupId, BaseUnit = unit };
            db.InvItems.Add(item);
            await db.SaveChangesAsync();
            return (item.InvItemId, unit.InvUnitId);
        });
        // The two 1006 lines share code, rate and unit, so they merge into one row: quantity 10 +
        // 5 = 15, taxable 750 and tax 25 + 12.5 = 37.5. The 0401 line at 0% is expected to be left
        // out. The 8517 line, which has no item or unit, comes back with an empty description and
        // NOS.
        await SaleAsync("HSN/001", new DateOnly(2025, 6, 2), GstType.Unregistered, null, "Maharashtra", SalesStatus.Posted, false,
            Line("1006", 10, 500, 5, false, itemId, unitId), Line("1006", 5, 250, 5, false, itemId, unitId), Line("0401", 3, 90, 0, false));
        await SaleAsync("HSN/002", new DateOnly(2025, 6, 3), GstType.Registered, "29AAACH1234H1Z5", "Karnataka", SalesStatus.Posted, true,
            Line("8517", 2, 2000, 18, true));

        var filter = new Gstr1HsnFilterDto { FromDate = new DateOnly(2025, 6, 1), ToDate = new DateOnly(2025, 6, 15) };
        var rows = await _factory.RunAsync<IGstr1HsnReportService, List<Gstr1HsnRowDto>>(s => s.GetHsnSummaryAsync(filter, companyId));
        Assert.Equal(new[] { (1, "1006", "Rice", "KGS", 15m, 750m, 37.5m), (2, "8517", "", "NOS", 2m, 2000m, 360m) },
            rows.Select(r => (r.SerialNo, r.HsnSacCode, r.Description, r.Uqc, r.Quantity, r.TaxableValue, r.TotalTax)));

        var summary = await _factory.RunAsync<IGstr1HsnReportService, Gstr1HsnSummaryDto>(s => Task.FromResult(s.GetSummary(rows)));
        // Quantity is 15 + 2 = 17, CGST 18.75 is half of 37.5, IGST 360 is 18% of 2000, and total
        // tax is 37.5 + 360 = 397.5.
        Assert.Equal((2, 17m, 2750m, 18.75m, 360m, 397.5m),
            (summary.TotalRows, summary.TotalQuantity, summary.TotalTaxableValue, summary.TotalCgst, summary.TotalIgst, summary.TotalTax));

        var ws = Sheet(Gstr1HsnExcelExportService.ExportToExcel(rows, "HO", "01-06-2025", "15-06-2025"), "HSN Summary");
        Assert.Equal(("HSN/SAC", "Total Tax"), (ws.Cell(4, 2).GetString(), ws.Cell(4, 12).GetString()));
        // Row 5 holds the 1006 row with rate 5, taxable 750, CGST 18.75 and total tax 37.5.
        Assert.Equal(("1006", "Rice", "KGS", 15.0, 5.0, 750.0, 18.75, 37.5),
            (ws.Cell(5, 2).GetString(), ws.Cell(5, 3).GetString(), ws.Cell(5, 4).GetString(), ws.Cell(5, 5).GetDouble(),
             ws.Cell(5, 6).GetDouble(), ws.Cell(5, 7).GetDouble(), ws.Cell(5, 8).GetDouble(), ws.Cell(5, 12).GetDouble()));
        Assert.Equal(("8517", 360.0), (ws.Cell(6, 2).GetString(), ws.Cell(6, 10).GetDouble()));
        Assert.True(ws.Row(7).IsEmpty());
    }

    [Theory]
    [InlineData(0, SalesStatus.Posted)]
    [InlineData(18, SalesStatus.Cancelled)]
    public async Task Hsn_summary_leaves_out_zero_rated_lines_and_unposted_sales(int rate, SalesStatus status)
    {
        var (companyId, _) = await HoAsync();
        // The HSN code is built from the rate and the status, so each case filters on a code of
        // its own. Neither a 0% line on a posted sale nor an 18% line on a cancelled sale may give
        // a row.
        var hsn = $"99{rate}{(int)status}";
        await SaleAsync("HSN-X-" + hsn, new DateOnly(2025, 6, 20), GstType.Unregistered, null, "Maharashtra", status, false,
            Line(hsn, 1, 100, rate, false));

        var filter = new Gstr1HsnFilterDto { FromDate = new DateOnly(2025, 6, 20), ToDate = new DateOnly(2025, 6, 20), HsnSacCode = hsn };
        Assert.Empty(await _factory.RunAsync<IGstr1HsnReportService, List<Gstr1HsnRowDto>>(s => s.GetHsnSummaryAsync(filter, companyId)));
    }
}
