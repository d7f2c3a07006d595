/*
 * Integration tests for the label printing service, run against the shared ErpFactory fixture.
 * Labels resolves ILabelPrintService for each call, and DbAsync reads or patches the DbContext
 * directly. PrintedPurchaseAsync is the common arrange step: it creates a serial item and a batch
 * item, buys them on one purchase and materializes their labels, so each test works on its own
 * fresh items and purchase. Tests cover config defaults and fallback on save, one track per
 * labelled unit, partial reprints, refusals, lookups and search, and the trace of a serial through
 * a production entry and its cancellation.
 */
using IxneRex.Core.DTOs.Inventory;
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Inventory;
using IxneRex.Core.Enums.Manufacturing;
using IxneRex.Core.Interfaces.Inventory;
using IxneRex.Core.Interfaces.Manufacturing;
using Microsoft.EntityFrameworkCore;
using static IxneRex.Tests.InventoryTestData;

namespace IxneRex.Tests;

public class LabelPrintTests : IClassFixture<ErpFactory>
{
    /// <summary>
    /// xUnit builds one ErpFactory per test class, so every test here shares this instance and
    /// whatever it has written.
    /// </summary>
    private readonly ErpFactory _f;

    public LabelPrintTests(ErpFactory factory) => _f = factory;

    /// <summary>
    /// The service type is inferred from the lambda's parameter type, so each call resolves
    /// ILabelPrintService through the factory and runs the job.
    /// </summary>
    private Task<T> Labels<T>(Func<ILabelPrintService, Task<T>> job) => _f.RunAsync(job);

    /// <summary>
    /// The label tuples carry only the purchase id, so the number is read back from the DbContext;
    /// FirstAsync throws if the purchase is missing.
    /// </summary>
    private Task<string> PurchaseNoAsync(long purchaseId) =>
        _f.DbAsync(db => db.AccPurchases.Where(p => p.AccPurchaseId == purchaseId).Select(p => p.PurchaseNo).FirstAsync());

    /// <summary>A purchase of 2 serialized and 3 batched units; labels are printed for all of them.</summary>
    private async Task<(InvItem Serial, InvItem Batch, long PurchaseId, List<LabelLine> Labels)> PrintedPurchaseAsync(long branchId)
    {
        // Each call makes a new unit and new items, so label and track counts can be checked per
        // purchase without other tests interfering.
        var unit = await UnitAsync(_f, branchId);
        var serial = await ItemAsync(_f, branchId, unit, serial: TrackingMode.Required);
        var batch = await ItemAsync(_f, branchId, unit, batch: TrackingMode.Optional);
        // Each tuple is item, quantity, batch number and serial text; the serials are
        // newline-separated, and the trailing newline yields no third serial, as the five-label
        // assertion shows.
        var purchase = await PurchaseAsync(_f, branchId, (serial, 2m, null, "SN-A1\nSN-A2\n"), (batch, 3m, "B-77", null));
        // 10 batch labels are asked for against 3 purchased units, so the service caps them and 2
        // + 3 = 5 labels come back.
        var result = await Labels(s => s.MaterializeAndBuildLabelsAsync(purchase.AccPurchaseId, branchId,
            new Dictionary<long, decimal> { [serial.InvItemId] = 2m, [batch.InvItemId] = 10m }, "admin"));
        // The service's message becomes the failure text if Success is false.
        Assert.True(result.Success, result.Message);
        return (serial, batch, purchase.AccPurchaseId, result.Labels!);
    }

    [Fact]
    public async Task Label_settings_default_until_saved_and_out_of_range_values_fall_back()
    {
        var branchId = await BranchIdAsync(_f);
        var defaults = await Labels(s => s.GetConfigAsync(branchId));
        // Id 0 marks config that has not been saved: 50 x 30 mm labels, 2 per row, payload set to
        // the track id.
        Assert.Equal((0L, 50m, 30m, 2, true), (defaults.Id, defaults.LabelWidthMm, defaults.LabelHeightMm, defaults.LabelsPerRow, defaults.PayloadIsTrackId));
        // ShowPurchaseRef is on by default: every label carries the purchase number and date.
        var (_, _, withRefId, withRef) = await PrintedPurchaseAsync(branchId);
        var withRefNo = await PurchaseNoAsync(withRefId);
        // Each label's reference and date strings come from the purchase record.
        Assert.All(withRef, l => Assert.Equal((withRefNo, "04-May-2026"), (l.PurchaseRef, l.PurchaseDate)));

        // 20 labels per row and a zero width are out of range: the saved row keeps 2 and 50 mm.
        var saved = await Labels(s => s.SaveConfigAsync(new InvLabelConfigDto
        {
            PrinterName = "Zebra", LabelWidthMm = 0, LabelHeightMm = 25, LabelsPerRow = 20, LeftMarginMm = -1, ShowPurchaseRef = false
        }, branchId, "admin"));
        Assert.True(saved.Success);

        // Id above 0 shows that the save created a row for the branch.
        var cfg = await Labels(s => s.GetConfigAsync(branchId));
        Assert.True(cfg.Id > 0);
        // Width 0 falls back to 50 and 20 per row falls back to 2, while the in-range height of 25
        // is kept and the -1 margin becomes 0.
        Assert.Equal(("Zebra", 50m, 25m, 2, 0m, false), (cfg.PrinterName, cfg.LabelWidthMm, cfg.LabelHeightMm, cfg.LabelsPerRow, cfg.LeftMarginMm, cfg.ShowPurchaseRef));
        // With ShowPurchaseRef off, labels printed after the save carry empty strings, not nulls.
        Assert.All((await PrintedPurchaseAsync(branchId)).Labels, l => Assert.Equal(("", ""), (l.PurchaseRef, l.PurchaseDate)));
    }

    [Fact]
    public async Task Labels_for_a_purchase_make_one_track_per_unit_from_the_ITEM_TRACK_series()
    {
        var branchId = await BranchIdAsync(_f);
        var unit = await UnitAsync(_f, branchId);
        var plain = await ItemAsync(_f, branchId, unit);
        var ctxPurchase = await PurchaseAsync(_f, branchId, (plain, 4m, null, null));
        // The line is bought in boxes, not in the item's base unit: the label shows the line's unit.
        await _f.DbAsync(async db =>
        {
            // The new unit is saved first so its generated InvUnitId exists before the purchase
            // line is pointed at it.
            var boxes = new InvUnit { BranchId = branchId, UnitCode = NewCode("U"), UnitName = "Boxes", Symbol = "Box", UserCreated = "test" };
            db.InvUnits.Add(boxes);
            await db.SaveChangesAsync();
            (await db.AccPurchaseItems.SingleAsync(x => x.AccPurchaseId == ctxPurchase.AccPurchaseId)).InvUnitId = boxes.InvUnitId;
            return await db.SaveChangesAsync();
        });
        // LoadPurchaseForPrintAsync returns null for an unknown purchase, as a later test shows.
        var context = await Labels(s => s.LoadPurchaseForPrintAsync(ctxPurchase.AccPurchaseId, branchId));
        var line = Assert.Single(context!.Items);
        // An item with no serial or batch tracking reports the Normal track level.
        Assert.Equal((ctxPurchase.PurchaseNo, plain.ItemCode, "Boxes", 4m, ItemTrackLevel.Normal), (context.PurchaseNo, line.ItemCode, line.UnitName, line.PurchaseQty, line.TrackLevel));

        var (serial, batch, purchaseId, labels) = await PrintedPurchaseAsync(branchId);

        // 2 serial labels, and 3 batch labels: the 10 asked for are capped at the purchased 3.
        Assert.Equal(5, labels.Count);
        // Serial labels come first, in the order the serial text lists them, and labels with no
        // serial or batch carry empty strings.
        Assert.Equal(new[] { "SN-A1", "SN-A2", "", "", "" }, labels.Select(l => l.SerialNo));
        Assert.Equal(new[] { "", "", "B-77", "B-77", "B-77" }, labels.Select(l => l.BatchNo));
        Assert.All(labels, l => Assert.Equal(l.TrackId, l.SymbolPayload));
        // Five distinct ids, each "TRK-" followed by six more characters, so the same id never
        // appears on two labels.
        Assert.Equal(5, labels.Select(l => l.TrackId).Distinct().Count(id => id.StartsWith("TRK-") && id.Length == 10));

        var (tracks, series) = await _f.DbAsync(async db => (
            await db.InvItemTracks.Where(t => t.AccPurchaseId == purchaseId).ToListAsync(),
            await db.AdmNumberSeries.SingleAsync(x => x.BranchId == branchId && x.TransactionCode == "ITEM_TRACK")));
        Assert.Equal(5, tracks.Count);
        Assert.Equal(2, tracks.Count(t => t.InvItemId == serial.InvItemId && t.TrackLevel == ItemTrackLevel.Serial));
        Assert.Equal(3, tracks.Count(t => t.InvItemId == batch.InvItemId && t.TrackLevel == ItemTrackLevel.Batch));
        // The series is per branch and other tests draw from it too, so only a lower bound is
        // checked.
        Assert.True(series.CurrentNo >= 5);
    }

    [Fact]
    public async Task A_second_print_labels_only_the_units_and_serials_not_yet_labelled()
    {
        var branchId = await BranchIdAsync(_f);
        var serial = await ItemAsync(_f, branchId, await UnitAsync(_f, branchId), serial: TrackingMode.Required);
        var purchase = await PurchaseAsync(_f, branchId, (serial, 2m, null, "SN-B1\nSN-B2"));
        // A local helper that prints a quantity of the serial item and keeps only the label list.
        Task<List<LabelLine>?> PrintAsync(decimal qty) => Labels(async s => (await s.MaterializeAndBuildLabelsAsync(purchase.AccPurchaseId, branchId,
            new Dictionary<long, decimal> { [serial.InvItemId] = qty }, "admin")).Labels);

        // Asking for 1 unit labels the first serial in the purchase's order.
        Assert.Equal(new[] { "SN-B1" }, (await PrintAsync(1m))!.Select(l => l.SerialNo));
        var line = Assert.Single((await Labels(s => s.LoadPurchaseForPrintAsync(purchase.AccPurchaseId, branchId)))!.Items);
        // PrintableQty is the purchased 2 minus the 1 already labelled, and Serials lists only the
        // serial still unlabelled.
        Assert.Equal((2m, 1m, "SN-B2"), (line.PurchaseQty, line.PrintableQty, Assert.Single(line.Serials)));

        // 5 asked for, 1 unit left: SN-B2 only; then the purchase is fully printed and makes no label.
        Assert.Equal(new[] { "SN-B2" }, (await PrintAsync(5m))!.Select(l => l.SerialNo));
        // A fully labelled purchase returns an empty list rather than null.
        Assert.Empty((await PrintAsync(2m))!);
        // Ordered by track id, the tracks show each serial labelled exactly once across the three
        // prints.
        Assert.Equal(new[] { "SN-B1", "SN-B2" }, await _f.DbAsync(db => db.InvItemTracks
            .Where(t => t.AccPurchaseId == purchase.AccPurchaseId).OrderBy(t => t.InvItemTrackId).Select(t => t.SerialNo!).ToListAsync()));
    }

    [Fact]
    public async Task Labels_for_no_selection_or_a_purchase_that_does_not_exist_are_refused()
    {
        var branchId = await BranchIdAsync(_f);
        // An empty selection is refused with this message; purchase id 1 is passed only to fill
        // the argument.
        var none = await Labels(s => s.MaterializeAndBuildLabelsAsync(1, branchId, new Dictionary<long, decimal>(), "admin"));
        Assert.Equal((false, "No printable items were selected."), (none.Success, none.Message));

        Assert.Null(await Labels(s => s.LoadPurchaseForPrintAsync(999999, branchId)));
        // The selection is non-empty, so the refusal here comes from the unknown purchase id, and
        // Labels is null.
        var absent = await Labels(s => s.MaterializeAndBuildLabelsAsync(999999, branchId, new Dictionary<long, decimal> { [1] = 1m }, "admin"));
        Assert.Equal((false, "Purchase document not found.", null), (absent.Success, absent.Message, absent.Labels));
        // The refusal writes no track rows.
        Assert.False(await _f.DbAsync(db => db.InvItemTracks.AnyAsync(t => t.AccPurchaseId == 999999)));
    }

    [Fact]
    public async Task A_unit_is_traced_by_track_id_serial_batch_payload_and_item_code()
    {
        var branchId = await BranchIdAsync(_f);
        var (serial, batch, purchaseId, labels) = await PrintedPurchaseAsync(branchId);
        var purchaseNo = await PurchaseNoAsync(purchaseId);

        // labels[0] is the SN-A1 label, given the serial-first order checked in the other test.
        var byTrack = await Labels(s => s.ResolveByTrackIdAsync(labels[0].TrackId, branchId));
        Assert.Equal((serial.ItemCode, "SN-A1", purchaseNo, "InStock", ItemTrackLevel.Serial), (byTrack!.ItemCode, byTrack.SerialNo, byTrack.PurchaseRef, byTrack.Status, byTrack.TrackLevel));
        // The first history entry is the purchase receipt, direction In.
        Assert.Equal(("Purchase", purchaseNo, "In"), (byTrack.History[0].Type, byTrack.History[0].Number, byTrack.History[0].Direction));

        // Serial and batch are matched whatever their case; a scanned payload is trimmed.
        Assert.Equal(labels[1].TrackId, (await Labels(s => s.ResolveBySerialAsync("sn-a2", branchId)))!.TrackId);
        Assert.Equal(batch.ItemCode, (await Labels(s => s.ResolveByBatchNoAsync("b-77", batch.ItemCode, branchId)))!.ItemCode);
        // labels[4] is the last batch label; surrounding spaces and a line break are stripped
        // before matching.
        Assert.Equal(labels[4].TrackId, (await Labels(s => s.ResolveByQrPayloadAsync(" " + labels[4].TrackId + "\r\n", branchId)))!.TrackId);

        // The search is over purchase lines, printed or not, one row each, newest purchase first:
        // a later-made purchase dated a day earlier comes second.
        var older = await PurchaseAsync(_f, branchId, (serial, 1m, null, null));
        // The later purchase gets a date one day before the main purchase's date, so ordering is
        // shown to follow the purchase date, not creation order.
        await _f.DbAsync(async db =>
        {
            (await db.AccPurchases.SingleAsync(p => p.AccPurchaseId == older.AccPurchaseId)).PurchaseDate = new DateOnly(2026, 5, 3);
            return await db.SaveChangesAsync();
        });
        // Dropping the last character and lowercasing shows that a case-insensitive prefix is
        // enough.
        var found = await Labels(s => s.SearchByItemCodeAsync(serial.ItemCode[..^1].ToLower(), branchId));
        Assert.Equal(new[] { purchaseNo, older.PurchaseNo }, found.Select(r => r.DocNo));
        Assert.All(found, r => Assert.Equal((serial.ItemCode, serial.ItemName, "Serial"), (r.ItemCode, r.ItemName, r.Trackability)));
        // The code must start with the text; at most 20 rows come back.
        Assert.Empty(await Labels(s => s.SearchByItemCodeAsync(serial.ItemCode[2..], branchId)));
        // Adds 20 lines of the item on one purchase; with the 2 earlier lines there are 22
        // candidates, and only 20 come back.
        await PurchaseAsync(_f, branchId, Enumerable.Repeat((serial, 1m, (string?)null, (string?)null), 20).ToArray());
        Assert.Equal(20, (await Labels(s => s.SearchByItemCodeAsync(serial.ItemCode, branchId))).Count);

        // Nothing matches: each lookup gives null or an empty list.
        Assert.Null(await Labels(s => s.ResolveByTrackIdAsync("TRK-999999", branchId)));
        // B-77 exists, but only on the batch item, so pairing it with the serial item's code finds
        // nothing.
        Assert.Null(await Labels(s => s.ResolveByBatchNoAsync("B-77", serial.ItemCode, branchId)));
        Assert.Empty(await Labels(s => s.SearchByItemCodeAsync("NO-SUCH-CODE", branchId)));
    }

    [Fact]
    public async Task A_serial_consumed_in_production_and_returned_by_its_cancellation_traces_out_then_in()
    {
        var branchId = await BranchIdAsync(_f);
        var unit = await UnitAsync(_f, branchId);
        var godownId = await GodownAsync(_f, branchId);
        var board = await ItemAsync(_f, branchId, unit, serial: TrackingMode.Required);
        var bulb = await ItemAsync(_f, branchId, unit);
        var sn = NewCode("DRV-");
        var purchase = await PurchaseAsync(_f, branchId, (board, 1m, null, sn));
        Assert.True((await Labels(s => s.MaterializeAndBuildLabelsAsync(purchase.AccPurchaseId, branchId,
            new Dictionary<long, decimal> { [board.InvItemId] = 1m }, "admin"))).Success);
        await OpeningStockAsync(_f, branchId, board, godownId, 1m, 100m);
        await _f.DbAsync(async db =>
        {
            // Registers the serial in the godown and turns on serial tracking in the branch's
            // active feature settings row, before the production entry names that serial.
            db.InvItemSerials.Add(new InvItemSerial { BranchId = branchId, InvItemId = board.InvItemId, SerialNo = sn, InvGodownId = godownId, UserCreated = "test" });
            (await db.InvFeatureSettings.FirstAsync(x => x.BranchId == branchId && x.IsActive)).EnableSerialNumberTracking = true;
            return await db.SaveChangesAsync();
        });

        // The BOM makes one bulb from one board.
        var bom = await _f.RunAsync<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(new MfgBomEntryDto
        {
            FinishedItemId = bulb.InvItemId, Status = MfgBomStatus.Active,
            Details = { new MfgBomDetailEntryDto { ComponentItemId = board.InvItemId, Quantity = 1m, InvUnitId = unit } }
        }, branchId, "admin"));
        var entry = await _f.RunAsync<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(new MfgProductionEntryEntryDto
        {
            FinishedItemId = bulb.InvItemId, MfgBomId = bom.Id!.Value, ProductionQuantity = 1m, SourceGodownId = godownId, DestinationGodownId = godownId,
            Details = { new MfgProductionEntryDetailEntryDto { ComponentItemId = board.InvItemId, SerialNumbers = sn } }
        }, branchId, "admin", true));
        // Saving the production entry consumes the serial board.
        Assert.True(entry.Success, entry.Message);
        // Cancelling the entry brings the serial back.
        Assert.True((await _f.RunAsync<IMfgProductionEntryService, MfgSaveResultDto>(x => x.CancelAsync(entry.Id!.Value, branchId, "admin"))).Success);

        var trace = await Labels(s => s.ResolveBySerialAsync(sn, branchId));
        // History lists the purchase receipt, the consumption and the reversal, in that order.
        Assert.Equal(new[] { ("Purchase", "In"), ("ProductionConsume", "Out"), ("ProductionReversal", "In") },
            trace!.History.Select(h => (h.Type, h.Direction)));
    }
}
