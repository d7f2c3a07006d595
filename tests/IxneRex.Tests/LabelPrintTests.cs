using IxneRex.Core.DTOs.Inventory;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Inventory;
using IxneRex.Core.Interfaces.Inventory;
using Microsoft.EntityFrameworkCore;
using static IxneRex.Tests.InventoryTestData;

namespace IxneRex.Tests;

public class LabelPrintTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _f;

    public LabelPrintTests(ErpFactory factory) => _f = factory;

    private Task<T> Labels<T>(Func<ILabelPrintService, Task<T>> job) => _f.RunAsync(job);

    /// <summary>A purchase of 2 serialized and 3 batched units; labels are printed for all of them.</summary>
    private async Task<(InvItem Serial, InvItem Batch, long PurchaseId, List<LabelLine> Labels)> PrintedPurchaseAsync(long branchId)
    {
        var unit = await UnitAsync(_f, branchId);
        var serial = await ItemAsync(_f, branchId, unit, serial: TrackingMode.Required);
        var batch = await ItemAsync(_f, branchId, unit, batch: TrackingMode.Optional);
        var purchase = await PurchaseAsync(_f, branchId, (serial, 2m, null, "SN-A1\nSN-A2\n"), (batch, 3m, "B-77", null));
        var result = await Labels(s => s.MaterializeAndBuildLabelsAsync(purchase.AccPurchaseId, branchId,
            new Dictionary<long, decimal> { [serial.InvItemId] = 2m, [batch.InvItemId] = 10m }, "admin"));
        Assert.True(result.Success, result.Message);
        return (serial, batch, purchase.AccPurchaseId, result.Labels!);
    }

    [Fact]
    public async Task Label_settings_default_until_saved_and_out_of_range_values_fall_back()
    {
        var branchId = await BranchIdAsync(_f);
        var defaults = await Labels(s => s.GetConfigAsync(branchId));
        Assert.Equal((0L, 50m, 30m, 2, true), (defaults.Id, defaults.LabelWidthMm, defaults.LabelHeightMm, defaults.LabelsPerRow, defaults.PayloadIsTrackId));

        // 20 labels per row and a zero width are out of range: the saved row keeps 2 and 50 mm.
        var saved = await Labels(s => s.SaveConfigAsync(new InvLabelConfigDto
        {
            PrinterName = "Zebra", LabelWidthMm = 0, LabelHeightMm = 25, LabelsPerRow = 20, LeftMarginMm = -1, ShowPurchaseRef = false
        }, branchId, "admin"));
        Assert.True(saved.Success);

        var cfg = await Labels(s => s.GetConfigAsync(branchId));
        Assert.True(cfg.Id > 0);
        Assert.Equal(("Zebra", 50m, 25m, 2, 0m, false), (cfg.PrinterName, cfg.LabelWidthMm, cfg.LabelHeightMm, cfg.LabelsPerRow, cfg.LeftMarginMm, cfg.ShowPurchaseRef));
    }

    [Fact]
    public async Task Labels_for_a_purchase_make_one_track_per_unit_from_the_ITEM_TRACK_series()
    {
        var branchId = await BranchIdAsync(_f);
        var unit = await UnitAsync(_f, branchId);
        var plain = await ItemAsync(_f, branchId, unit);
        var ctxPurchase = await PurchaseAsync(_f, branchId, (plain, 4m, null, null));
        var context = await Labels(s => s.LoadPurchaseForPrintAsync(ctxPurchase.AccPurchaseId, branchId));
        var line = Assert.Single(context!.Items);
        Assert.Equal((ctxPurchase.PurchaseNo, plain.ItemCode, "Numbers", 4m, ItemTrackLevel.Normal), (context.PurchaseNo, line.ItemCode, line.UnitName, line.PurchaseQty, line.TrackLevel));

        var (serial, batch, purchaseId, labels) = await PrintedPurchaseAsync(branchId);

        // 2 serial labels, and 3 batch labels: the 10 asked for are capped at the purchased 3.
        Assert.Equal(5, labels.Count);
        Assert.Equal(new[] { "SN-A1", "SN-A2", "", "", "" }, labels.Select(l => l.SerialNo));
        Assert.Equal(new[] { "", "", "B-77", "B-77", "B-77" }, labels.Select(l => l.BatchNo));
        Assert.All(labels, l => Assert.Equal(l.TrackId, l.SymbolPayload));
        Assert.Equal(5, labels.Select(l => l.TrackId).Distinct().Count(id => id.StartsWith("TRK-") && id.Length == 10));

        var (tracks, series) = await _f.DbAsync(async db => (
            await db.InvItemTracks.Where(t => t.AccPurchaseId == purchaseId).ToListAsync(),
            await db.AdmNumberSeries.SingleAsync(x => x.BranchId == branchId && x.TransactionCode == "ITEM_TRACK")));
        Assert.Equal(5, tracks.Count);
        Assert.Equal(2, tracks.Count(t => t.InvItemId == serial.InvItemId && t.TrackLevel == ItemTrackLevel.Serial));
        Assert.Equal(3, tracks.Count(t => t.InvItemId == batch.InvItemId && t.TrackLevel == ItemTrackLevel.Batch));
        Assert.True(series.CurrentNo >= 5);
    }

    [Fact]
    public async Task Labels_for_no_selection_or_a_purchase_that_does_not_exist_are_refused()
    {
        var branchId = await BranchIdAsync(_f);
        var none = await Labels(s => s.MaterializeAndBuildLabelsAsync(1, branchId, new Dictionary<long, decimal>(), "admin"));
        Assert.Equal((false, "No printable items were selected."), (none.Success, none.Message));

        var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => Labels(s =>
            s.MaterializeAndBuildLabelsAsync(999999, branchId, new Dictionary<long, decimal> { [1] = 1m }, "admin")));
        Assert.Equal("Purchase document not found.", ex.Message);
        Assert.False(await _f.DbAsync(db => db.InvItemTracks.AnyAsync(t => t.AccPurchaseId == 999999)));
    }

    [Fact]
    public async Task A_unit_is_traced_by_track_id_serial_batch_payload_and_item_code()
    {
        var branchId = await BranchIdAsync(_f);
        var (serial, batch, purchaseId, labels) = await PrintedPurchaseAsync(branchId);
        var purchaseNo = await _f.DbAsync(db => db.AccPurchases.Where(p => p.AccPurchaseId == purchaseId).Select(p => p.PurchaseNo).FirstAsync());

        var byTrack = await Labels(s => s.ResolveByTrackIdAsync(labels[0].TrackId, branchId));
        Assert.Equal((serial.ItemCode, "SN-A1", purchaseNo, "InStock", ItemTrackLevel.Serial), (byTrack!.ItemCode, byTrack.SerialNo, byTrack.PurchaseRef, byTrack.Status, byTrack.TrackLevel));
        Assert.Equal(("Purchase", purchaseNo, "In"), (byTrack.History[0].Type, byTrack.History[0].Number, byTrack.History[0].Direction));

        // Serial and batch are matched whatever their case; a scanned payload is trimmed.
        Assert.Equal(labels[1].TrackId, (await Labels(s => s.ResolveBySerialAsync("sn-a2", branchId)))!.TrackId);
        Assert.Equal(batch.ItemCode, (await Labels(s => s.ResolveByBatchNoAsync("b-77", batch.ItemCode, branchId)))!.ItemCode);
        Assert.Equal(labels[4].TrackId, (await Labels(s => s.ResolveByQrPayloadAsync(" " + labels[4].TrackId + "\r\n", branchId)))!.TrackId);

        var found = await Labels(s => s.SearchByItemCodeAsync(serial.ItemCode[2..], branchId));
        Assert.Equal(2, found.Count);
        Assert.All(found, r => Assert.Equal((purchaseNo, serial.ItemCode, serial.ItemName, "Serial"), (r.DocNo, r.ItemCode, r.ItemName, r.Trackability)));

        // Nothing matches: each lookup gives null or an empty list.
        Assert.Null(await Labels(s => s.ResolveByTrackIdAsync("TRK-999999", branchId)));
        Assert.Null(await Labels(s => s.ResolveByBatchNoAsync("B-77", serial.ItemCode, branchId)));
        Assert.Empty(await Labels(s => s.SearchByItemCodeAsync("NO-SUCH-CODE", branchId)));
    }
}
