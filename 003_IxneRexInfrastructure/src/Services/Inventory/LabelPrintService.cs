/*
 * Keeps one label-printing layout per branch, turns a purchase's lines into per-unit track records
 * with printable label lines, and resolves those records back into a trace with a movement
 * history. Printing runs in two steps: LoadPurchaseForPrintAsync works out what each purchase line
 * can still print, and MaterializeAndBuildLabelsAsync then creates one InvItemTrack per unit
 * through GenerateTrackRecordAsync and turns each into a LabelLine. Tracing goes through the four
 * Resolve methods, which load a track with WithDetail and pass it to ToTraceAsync and
 * BuildHistoryAsync. Every method works through the one injected ErpDbContext. Each track record
 * is saved as soon as it is built, so records created before a failure stay stored.
 */
using IxneRex.Core.DTOs.Inventory;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Inventory;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Inventory;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.Inventory;

/// <summary>
/// See <see cref="ILabelPrintService"/>.
/// </summary>
public class LabelPrintService : ILabelPrintService
{
    private readonly ErpDbContext _context;
    /// <summary>
    /// Supplies the TrackId of every new track record from the branch's "ITEM_TRACK" series, with
    /// the "TRK-" prefix.
    /// </summary>
    private readonly INumberSeriesService _numberSeries;

    public LabelPrintService(ErpDbContext context, INumberSeriesService numberSeries)
    {
        _context = context;
        _numberSeries = numberSeries;
    }

    // ==================== DIALOG TEMPLATE ====================

    public async Task<InvLabelConfigDto> GetConfigAsync(long branchId)
    {
        var cfg = await _context.InvLabelConfigs
            .FirstOrDefaultAsync(x => x.BranchId == branchId && !x.IsDeleted);

        // A branch with no saved row gets a fresh DTO with its default values, so callers never
        // receive null.
        return cfg == null ? new InvLabelConfigDto() : MapConfig(cfg);
    }

    /// <summary>
    /// Upserts the branch's single non-deleted config row. Out-of-range input is corrected rather
    /// than rejected, so the method always reports success; only an exception from SaveChangesAsync
    /// can stop it.
    /// </summary>
    public async Task<(bool Success, string Message)> SaveConfigAsync(InvLabelConfigDto dto, long branchId, string user)
    {
        var cfg = await _context.InvLabelConfigs
            .FirstOrDefaultAsync(x => x.BranchId == branchId && !x.IsDeleted);

        if (cfg == null)
        {
            // BranchId is set only on insert; an existing row keeps its branch and has its other
            // fields overwritten.
            cfg = new InvLabelConfig { BranchId = branchId };
            _context.InvLabelConfigs.Add(cfg);
        }

        cfg.PrinterName = dto.PrinterName;
        cfg.PrinterType = dto.PrinterType;
        cfg.PaperSize = dto.PaperSize;
        // A zero or negative size falls back to a 50 x 30 mm label.
        cfg.LabelWidthMm = dto.LabelWidthMm > 0 ? dto.LabelWidthMm : 50m;
        cfg.LabelHeightMm = dto.LabelHeightMm > 0 ? dto.LabelHeightMm : 30m;
        // Values outside 1 to 12 become 2, so 0 or 15 per row is stored as 2.
        cfg.LabelsPerRow = dto.LabelsPerRow is >= 1 and <= 12 ? dto.LabelsPerRow : 2;
        // Gaps and margins are clamped at zero, so -3 is stored as 0 while 4.5 is kept.
        cfg.HorizontalGapMm = Math.Max(0m, dto.HorizontalGapMm);
        cfg.VerticalGapMm = Math.Max(0m, dto.VerticalGapMm);
        cfg.LeftMarginMm = Math.Max(0m, dto.LeftMarginMm);
        cfg.RightMarginMm = Math.Max(0m, dto.RightMarginMm);
        cfg.TopMarginMm = Math.Max(0m, dto.TopMarginMm);
        cfg.BottomMarginMm = Math.Max(0m, dto.BottomMarginMm);
        cfg.Orientation = dto.Orientation;
        cfg.SymbolType = dto.SymbolType;
        cfg.PayloadIsTrackId = dto.PayloadIsTrackId;
        cfg.ShowProductName = dto.ShowProductName;
        cfg.ShowProductCode = dto.ShowProductCode;
        cfg.ShowPurchaseRef = dto.ShowPurchaseRef;
        cfg.ShowTrackId = dto.ShowTrackId;
        cfg.Remarks = dto.Remarks;
        cfg.UserModified = user;

        await _context.SaveChangesAsync();
        return (true, "Label printing configuration saved.");
    }

    // ==================== LABEL GENERATION ====================

    public async Task<PurchaseLabelPrintContext?> LoadPurchaseForPrintAsync(long purchaseId, long branchId)
    {
        var purchase = await _context.AccPurchases
            .AsNoTracking()
            .Include(x => x.SupplierLedger)
            .FirstOrDefaultAsync(x => x.AccPurchaseId == purchaseId && x.BranchId == branchId);
        // The branch filter means a purchase id from another branch is treated as not found.
        if (purchase == null) return null;

        // Lines without an inventory item are left out here and in the line query below, so they
        // never become printable.
        var itemIds = await _context.AccPurchaseItems.AsNoTracking()
            .Where(x => x.AccPurchaseId == purchaseId && x.InvItemId != null)
            .Select(x => x.InvItemId!.Value)
            .Distinct()
            .ToListAsync();
        // Items are keyed by id. A line whose item is not found still produces an entry, with
        // Normal tracking and the line description as its name.
        var items = await _context.InvItems.AsNoTracking()
            .Where(x => itemIds.Contains(x.InvItemId))
            .ToDictionaryAsync(x => x.InvItemId, x => x);
        // The purchase lines, resolved to item names + line-unit names for display.
        var purchaseItems = await _context.AccPurchaseItems.AsNoTracking()
            .Where(x => x.AccPurchaseId == purchaseId && x.InvItemId != null)
            .OrderBy(x => x.LineNo)
            .ToListAsync();
        // Units are keyed by id so each line's unit name, or its item's base-unit name when the
        // line has no unit, can be looked up per line below.
        var units = await _context.InvUnits.AsNoTracking()
            .Where(u => items.Values.Select(i => i.BaseUnitId).Contains(u.InvUnitId)
                || purchaseItems.Select(l => l.InvUnitId).Contains(u.InvUnitId))
            .ToDictionaryAsync(u => u.InvUnitId, u => u);
        // Labels already made for this purchase: they lower the printable quantity of their item,
        // and their serials are not offered again.
        var printed = await _context.InvItemTracks.AsNoTracking()
            .Where(t => t.AccPurchaseId == purchaseId)
            .Select(t => new { t.InvItemId, t.SerialNo })
            .ToListAsync();

        // Each line with a positive quantity yields one entry, in LineNo order.
        var printable = new List<PrintLabelItemDto>();
        foreach (var line in purchaseItems)
        {
            // Zero or negative quantities, such as return lines, are skipped.
            if (line.Quantity <= 0) continue;
            var item = items.GetValueOrDefault(line.InvItemId!.Value);
            var trackLevel = item == null ? ItemTrackLevel.Normal : TrackLevelOf(item);
            // The line's own unit wins, then the item's base unit. If neither resolves, the unit
            // name is empty.
            var unitId = line.InvUnitId ?? item?.BaseUnitId;
            // Labels are counted per item, not per line. A line of 5 whose item already has 2
            // tracks on this purchase shows a PrintableQty of 3.
            var itemPrinted = printed.Where(t => t.InvItemId == line.InvItemId).ToList();

            printable.Add(new PrintLabelItemDto
            {
                AccPurchaseItemId = line.AccPurchaseItemId,
                InvItemId = line.InvItemId,
                ItemName = item?.PrintName ?? item?.ItemName ?? line.Description,
                ItemCode = item?.ItemCode ?? string.Empty,
                UnitName = unitId != null && units.TryGetValue(unitId.Value, out var u) ? u.UnitName : string.Empty,
                PurchaseQty = line.Quantity,
                PrintableQty = line.Quantity - itemPrinted.Count,
                TrackLevel = trackLevel,
                BatchNo = line.BatchNo ?? string.Empty,
                Expiry = line.ExpiryDate?.ToString("dd-MMM-yyyy") ?? string.Empty,
                Serials = SplitSerials(line.SerialNumbers).Where(x => !itemPrinted.Any(t => t.SerialNo == x)).ToList()
            });
        }

        // The purchase number and date are carried here, so BuildLabelLine can add them when the
        // branch config asks for them.
        return new PurchaseLabelPrintContext
        {
            AccPurchaseId = purchaseId,
            PurchaseNo = purchase.PurchaseNo,
            PurchaseDate = purchase.PurchaseDate.ToString("dd-MMM-yyyy"),
            Items = printable
        };
    }

    /// <summary>
    /// Generates one track record per unit of the selected printable quantity
    /// of every item. Returns the labels ready for the print engine.
    /// </summary>
    public async Task<(bool Success, string? Message, List<LabelLine>? Labels)> MaterializeAndBuildLabelsAsync(
        long accPurchaseId, long branchId,
        IReadOnlyDictionary<long, decimal> printableByItemId, string user)
    {
        // An empty selection returns an empty list rather than null, unlike the not-found case
        // below.
        if (printableByItemId.Count == 0)
            return (false, "No printable items were selected.", new List<LabelLine>());

        // Reloads the print context so that printable quantities and unused serials reflect the
        // tracks already stored, not whatever the caller saw earlier.
        var contextData = await LoadPurchaseForPrintAsync(accPurchaseId, branchId);
        if (contextData == null) return (false, "Purchase document not found.", null);
        // The print context does not carry the godown, so the purchase is read again. It existed a
        // moment earlier, so FirstAsync is expected to find it.
        var purchase = await _context.AccPurchases.AsNoTracking()
            .FirstAsync(x => x.AccPurchaseId == accPurchaseId && x.BranchId == branchId);

        // Stock goes to the purchase's own godown, otherwise to the branch's non-deleted godown
        // with the lowest id. If neither exists, an exception is thrown instead of a failure
        // tuple.
        var godownId = purchase.InvGodownId ?? await _context.InvGodowns
            .Where(g => g.BranchId == branchId && !g.IsDeleted)
            .OrderBy(g => g.InvGodownId)
            .Select(g => (long?)g.InvGodownId)
            .FirstOrDefaultAsync()
            ?? throw new InvalidOperationException("No godown is available for the purchase.");

        // The branch's ShowPurchaseRef setting decides whether labels carry the purchase number and
        // date.
        var config = await GetConfigAsync(branchId);

        var labels = new List<LabelLine>();

        foreach (var dto in contextData.Items)
        {
            if (dto.InvItemId == null) continue;
            // The selection is keyed by item id, so items missing from it, or given zero or less,
            // print nothing.
            if (!printableByItemId.TryGetValue(dto.InvItemId.Value, out var qty) || qty <= 0) continue;
            // The requested quantity is capped at the line's printable quantity (the units not yet
            // labelled), so a request of 10 against a line of 4 with 1 labelled prints 3 labels.
            qty = Math.Min(qty, dto.PrintableQty); // safety: never exceed the unlabelled qty

            // Fractional quantities round half away from zero, so 2.5 gives 3 labels and 2.4 gives
            // 2. Anything below 0.5 rounds to 0 and is skipped.
            var unitsToGenerate = (int)Math.Round(qty, 0, MidpointRounding.AwayFromZero);
            if (unitsToGenerate < 1) continue;

            // Read once per printable entry and handed to each unit's track record.
            var item = await _context.InvItems.AsNoTracking()
                .FirstOrDefaultAsync(x => x.InvItemId == dto.InvItemId.Value);

            // The loop index picks the serial for each unit, so the first unit gets the first
            // unused serial, the second gets the next, and so on.
            for (var i = 0; i < unitsToGenerate; i++)
            {
                // Each call draws a new number and saves at once, so three units cost three number
                // draws and three saves.
                var track = await GenerateTrackRecordAsync(accPurchaseId, branchId, godownId,
                    dto, item, i, user);
                // Passing null leaves the purchase reference and date empty on the label.
                labels.Add(BuildLabelLine(dto, track, config.ShowPurchaseRef ? contextData : null));
            }
        }

        return (true, $"{labels.Count} label(s) generated.", labels);
    }

    private async Task<InvItemTrack> GenerateTrackRecordAsync(long accPurchaseId, long branchId, long godownId,
        PrintLabelItemDto dto, InvItem? item, int unitIndex, string user)
    {
        // Called once per unit, so every track record gets its own TrackId from the series.
        var trackId = await _numberSeries.GenerateOrCreateAsync(branchId, "INVENTORY",
            "ITEM_TRACK", "Item Track", 6, "TRK-");

        string? serialNo = null;
        // Only Serial-level entries take a serial, and only while unused serials remain. With 2
        // serials and 3 units, the third record has no serial.
        if (dto.TrackLevel == ItemTrackLevel.Serial && dto.Serials.Count > unitIndex)
            serialNo = dto.Serials[unitIndex];

        var track = new InvItemTrack
        {
            BranchId = branchId,
            TrackId = trackId,
            InvItemId = dto.InvItemId!.Value,
            TrackLevel = dto.TrackLevel,
            SerialNo = serialNo,
            BatchNo = string.IsNullOrWhiteSpace(dto.BatchNo) ? null : dto.BatchNo,
            ExpiryDate = ParseExpiry(dto.Expiry),
            InvGodownId = godownId,
            Status = SerialStockStatus.InStock,
            AccPurchaseId = accPurchaseId,
            // The label always carries the readable TrackId — that is the token
            // the single QR/Barcode symbol encodes.
            QrPayload = trackId,
            UserCreated = user
        };

        _context.InvItemTracks.Add(track);
        // Saving here lets the stored record count against PrintableQty on later loads. It also
        // means earlier units stay saved if a later unit fails.
        await _context.SaveChangesAsync();

        return track;
    }

    /// <summary>
    /// Purchase reference and date come from the print context; with no context (ShowPurchaseRef
    /// off) they are left empty on the printed label.
    /// </summary>
    private static LabelLine BuildLabelLine(PrintLabelItemDto dto, InvItemTrack track, PurchaseLabelPrintContext? purchase) => new()
    {
        ProductName = dto.ItemName,
        ProductCode = dto.ItemCode,
        PurchaseRef = purchase?.PurchaseNo ?? string.Empty,
        PurchaseDate = purchase?.PurchaseDate ?? string.Empty,
        TrackId = track.TrackId,
        BatchNo = track.BatchNo ?? string.Empty,
        Expiry = track.ExpiryDate?.ToString("dd-MMM-yyyy") ?? string.Empty,
        SerialNo = track.SerialNo ?? string.Empty,
        SymbolPayload = track.QrPayload ?? track.TrackId
    };

    // ==================== TRACEABILITY ====================

    public async Task<ItemTraceDto?> ResolveByTrackIdAsync(string trackId, long branchId)
    {
        // Blank input returns null without touching the database. The same holds for all four
        // Resolve methods.
        if (string.IsNullOrWhiteSpace(trackId)) return null;

        // TrackId is matched exactly, within the branch and among non-deleted records only.
        var track = await WithDetail(_context.InvItemTracks)
            .FirstOrDefaultAsync(x => x.BranchId == branchId && x.TrackId == trackId && !x.IsDeleted);

        return track == null ? null : await ToTraceAsync(track, branchId);
    }

    public async Task<ItemTraceDto?> ResolveBySerialAsync(string serial, long branchId)
    {
        if (string.IsNullOrWhiteSpace(serial)) return null;

        // Serials are compared case-insensitively. If several records share a serial, the newest
        // by id wins.
        var track = await WithDetail(_context.InvItemTracks)
            .Where(x => x.BranchId == branchId && !x.IsDeleted
                && x.SerialNo != null && x.SerialNo.ToLower() == serial.ToLower())
            .OrderByDescending(x => x.InvItemTrackId)
            .FirstOrDefaultAsync();

        return track == null ? null : await ToTraceAsync(track, branchId);
    }

    public async Task<ItemTraceDto?> ResolveByBatchNoAsync(string batch, string? itemCode, long branchId)
    {
        if (string.IsNullOrWhiteSpace(batch)) return null;

        // Same case-insensitive, newest-first rule as the serial lookup, applied to batch numbers.
        var query = WithDetail(_context.InvItemTracks)
            .Where(x => x.BranchId == branchId && !x.IsDeleted
                && x.BatchNo != null && x.BatchNo.ToLower() == batch.ToLower());

        // An item code, when given, narrows the match to one product's batch. It is an exact but
        // case-insensitive match.
        if (!string.IsNullOrWhiteSpace(itemCode))
            query = query.Where(x => x.Item != null && x.Item.ItemCode.ToLower() == itemCode.ToLower());

        var track = await query.OrderByDescending(x => x.InvItemTrackId).FirstOrDefaultAsync();
        return track == null ? null : await ToTraceAsync(track, branchId);
    }

    /// <summary>Resolves a decoded QR/Barcode payload by TrackId or by the stored payload.</summary>
    public async Task<ItemTraceDto?> ResolveByQrPayloadAsync(string payload, long branchId)
    {
        if (string.IsNullOrWhiteSpace(payload)) return null;
        // Trimming drops stray spaces or line endings that a scanner may add around the decoded
        // text.
        payload = payload.Trim();

        // Either column can match, so a record is found by its payload even if the payload text
        // differs from its TrackId.
        var track = await WithDetail(_context.InvItemTracks)
            .Where(x => x.BranchId == branchId && !x.IsDeleted
                && (x.TrackId == payload || (x.QrPayload != null && x.QrPayload == payload)))
            .OrderByDescending(x => x.InvItemTrackId)
            .FirstOrDefaultAsync();

        return track == null ? null : await ToTraceAsync(track, branchId);
    }

    public async Task<List<(string DocNo, string ItemCode, string ItemName, string Trackability)>> SearchByItemCodeAsync(
        string itemCode, long branchId)
    {
        var matches = new List<(string DocNo, string ItemCode, string ItemName, string Trackability)>();
        // Blank input returns an empty list rather than null.
        if (string.IsNullOrWhiteSpace(itemCode)) return matches;

        // The item code is matched as a case-insensitive prefix, e.g. "xa" finds "XAB-1".
        var ic = itemCode.Trim().ToLower();

        // One row per purchase line, newest purchase first.
        var rows = await _context.AccPurchaseItems.AsNoTracking()
            .Include(x => x.Purchase)
            .Include(x => x.Item)
            .Where(x => x.Purchase.BranchId == branchId && x.InvItemId != null
                && x.Item.ItemCode.ToLower().StartsWith(ic))
            .OrderByDescending(x => x.Purchase.PurchaseDate)
            .ThenByDescending(x => x.AccPurchaseId)
            .ThenBy(x => x.LineNo)
            .Take(20)
            .ToListAsync();

        foreach (var line in rows)
        {
            matches.Add((
                line.Purchase.PurchaseNo,
                line.Item.ItemCode,
                line.Item.ItemName,
                TrackLevelOf(line.Item).ToString()));
        }

        return matches;
    }

    /// <summary>
    /// Eager-loads the item, godown, purchase and supplier that ToTraceAsync and BuildHistoryAsync
    /// read. Otherwise those fields would come back empty.
    /// </summary>
    private static IQueryable<InvItemTrack> WithDetail(IQueryable<InvItemTrack> q) => q
        .Include(x => x.Item)
        .Include(x => x.Godown)
        .Include(x => x.Purchase)
            .ThenInclude(p => p!.SupplierLedger);

    private async Task<ItemTraceDto> ToTraceAsync(InvItemTrack track, long branchId)
    {
        var purchase = track.Purchase;
        var item = track.Item;

        var dto = new ItemTraceDto
        {
            TrackId = track.TrackId,
            ProductName = item?.PrintName ?? item?.ItemName ?? string.Empty,
            ItemCode = item?.ItemCode ?? string.Empty,
            SerialNo = track.SerialNo ?? string.Empty,
            BatchNo = track.BatchNo ?? string.Empty,
            Expiry = track.ExpiryDate?.ToString("dd-MMM-yyyy") ?? string.Empty,
            PurchaseRef = purchase?.PurchaseNo ?? string.Empty,
            PurchaseDate = purchase?.PurchaseDate.ToString("dd-MMM-yyyy") ?? string.Empty,
            Supplier = purchase?.SupplierLedger?.LedgerName ?? string.Empty,
            Status = track.Status.ToString(),
            Location = track.Godown?.GodownName ?? string.Empty,
            TrackLevel = track.TrackLevel
        };

        // The history is attached after the flat fields, and needs the purchase already loaded
        // through WithDetail.
        dto.History = await BuildHistoryAsync(track, purchase);
        return dto;
    }

    /// <summary>
    /// Movement trail for a track record: the origin purchase receipt, then
    /// every serial-ledger movement recorded against its serial number.
    /// </summary>
    private async Task<List<TraceEventDto>> BuildHistoryAsync(InvItemTrack track, Core.Entities.Accounts.AccPurchase? purchase)
    {
        var history = new List<TraceEventDto>();

        // The receipt event comes first whatever its date, because ledger movements are appended
        // after it and the list is not sorted again.
        if (purchase != null)
        {
            history.Add(new TraceEventDto
            {
                Date = purchase.PurchaseDate.ToDateTime(TimeOnly.MinValue),
                Type = "Purchase",
                Number = purchase.PurchaseNo,
                Party = purchase.SupplierLedger?.LedgerName ?? string.Empty,
                Direction = "In",
                Description = $"Item {track.SerialNo ?? track.BatchNo ?? track.TrackId} received into godown '{track.Godown?.GodownName}'."
            });
        }

        // Batch-only and normal records have no serial ledger, so their history is at most the
        // receipt event.
        if (!string.IsNullOrWhiteSpace(track.SerialNo))
        {
            // Takes the first non-deleted serial row in the branch that matches
            // case-insensitively, and reads its movements in date order.
            var serial = await _context.InvItemSerials.AsNoTracking()
                .FirstOrDefaultAsync(x => x.BranchId == track.BranchId
                    && x.SerialNo.ToLower() == track.SerialNo!.ToLower() && !x.IsDeleted);

            if (serial != null)
            {
                var moves = await _context.InvItemSerialTransactions.AsNoTracking()
                    .Where(t => t.InvItemSerialId == serial.InvItemSerialId)
                    .OrderBy(t => t.TransactionDate)
                    .ToListAsync();

                foreach (var t in moves)
                {
                    // Runs one ledger query per movement that has a party. An id with no ledger
                    // row gives an empty name.
                    var partyName = t.PartyLedgerId == null ? string.Empty :
                        await _context.AccLedgers.AsNoTracking()
                            .Where(l => l.AccLedgerId == t.PartyLedgerId.Value)
                            .Select(l => l.LedgerName)
                            .FirstOrDefaultAsync() ?? string.Empty;

                    history.Add(new TraceEventDto
                    {
                        Date = t.TransactionDate,
                        Type = t.TransactionType.ToString(),
                        Number = t.ReferenceNo ?? string.Empty,
                        Party = partyName,
                        Direction = t.TransactionType is SerialTransactionType.Purchase
                            or SerialTransactionType.SalesReturn
                            or SerialTransactionType.StockTransfer
                            or SerialTransactionType.Adjustment
                            or SerialTransactionType.ProductionReceipt
                            or SerialTransactionType.OpeningStock
                            // A reversal that puts the serial back into a godown is a return to stock.
                            || (t.TransactionType == SerialTransactionType.ProductionReversal && t.ToGodownId != null)
                            ? "In" : "Out",
                        Description = t.Remarks ?? string.Empty
                    });
                }
            }
        }

        return history;
    }

    // ==================== MAPPING / HELPERS ====================

    private static InvLabelConfigDto MapConfig(InvLabelConfig cfg) => new()
    {
        Id = cfg.InvLabelConfigId,
        PrinterName = cfg.PrinterName,
        PrinterType = cfg.PrinterType,
        PaperSize = cfg.PaperSize,
        LabelWidthMm = cfg.LabelWidthMm,
        LabelHeightMm = cfg.LabelHeightMm,
        LabelsPerRow = cfg.LabelsPerRow,
        HorizontalGapMm = cfg.HorizontalGapMm,
        VerticalGapMm = cfg.VerticalGapMm,
        LeftMarginMm = cfg.LeftMarginMm,
        RightMarginMm = cfg.RightMarginMm,
        TopMarginMm = cfg.TopMarginMm,
        BottomMarginMm = cfg.BottomMarginMm,
        Orientation = cfg.Orientation,
        SymbolType = cfg.SymbolType,
        PayloadIsTrackId = cfg.PayloadIsTrackId,
        ShowProductName = cfg.ShowProductName,
        ShowProductCode = cfg.ShowProductCode,
        ShowPurchaseRef = cfg.ShowPurchaseRef,
        ShowTrackId = cfg.ShowTrackId,
        Remarks = cfg.Remarks
    };

    private static ItemTrackLevel TrackLevelOf(InvItem item)
    {
        // Serial tracking takes precedence, so an item tracked by both serial and batch is treated
        // as Serial.
        if (item.SerialNumberTrackingMode != TrackingMode.Disabled)
            return ItemTrackLevel.Serial;
        if (item.BatchTrackingMode != TrackingMode.Disabled)
            return ItemTrackLevel.Batch;
        return ItemTrackLevel.Normal;
    }

    /// <summary>
    /// Serials are stored one per line. Trimming also removes a trailing '\r', so "A1\r\n\r\n B2 "
    /// gives ["A1", "B2"].
    /// </summary>
    private static List<string> SplitSerials(string? raw)
    {
        // Null or blank input gives an empty list, so callers can count and index it without
        // checks.
        if (string.IsNullOrWhiteSpace(raw)) return new List<string>();
        return raw
            .Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(x => x.Trim())
            .Where(x => x.Length > 0)
            .ToList();
    }

    private static DateOnly? ParseExpiry(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return null;
        // Uses the current culture's parsing; a time of day in the parsed value is dropped.
        return DateTime.TryParse(value, out var d) ? DateOnly.FromDateTime(d) : (DateOnly?)null;
    }
}
