/*
 * Drives the manufacturing services end to end against the shared ErpFactory: bills of materials,
 * production plans with shortage purchasing, production entries that post and reverse stock and
 * serials, and the reports. Every test first builds its own shop through ShopAsync, then calls
 * services only through Mfg, which hands the job to the factory's RunAsync and awaits it. Direct
 * reads through DbAsync check the rows the services leave behind, such as soft-deleted BOM
 * details, stock movements and serials. Every worked quantity traces back to the opening stock of
 * 10 A at 5 and 10 B at 8 in the source godown.
 */
using IxneRex.Core.DTOs.Manufacturing;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.Inventory;
using IxneRex.Core.Enums.Manufacturing;
using IxneRex.Core.Interfaces.Manufacturing;
using Microsoft.EntityFrameworkCore;
using static IxneRex.Tests.InventoryTestData;

namespace IxneRex.Tests;

/// <summary>
/// One ErpFactory instance is shared by all tests in the class through the xUnit class fixture, so
/// lookups filter by the test's own item name or ids rather than expecting an empty database.
/// </summary>
public class ManufacturingTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _f;

    public ManufacturingTests(ErpFactory factory) => _f = factory;

    /// <summary>Components A and B (10 of each in stock at 5 and 8), finished item F, two godowns.</summary>
    private record Shop(long BranchId, long Src, long Dst, InvItem A, InvItem B, InvItem F);

    /// <summary>
    /// Builds a shop on the branch given by BranchIdAsync. A and B share one unit and one purchase
    /// ledger, while F gets no purchase ledger and takes its serial mode from finishedSerial.
    /// Opening stock goes into Src only, so Dst starts empty and every availability figure below is
    /// read from Src.
    /// </summary>
    private async Task<Shop> ShopAsync(TrackingMode finishedSerial = TrackingMode.Disabled)
    {
        var branchId = await BranchIdAsync(_f);
        var unit = await UnitAsync(_f, branchId);
        var ledger = await LedgerAsync(_f, branchId);
        var shop = new Shop(branchId, await GodownAsync(_f, branchId), await GodownAsync(_f, branchId),
            await ItemAsync(_f, branchId, unit, purchaseLedgerId: ledger), await ItemAsync(_f, branchId, unit, purchaseLedgerId: ledger),
            await ItemAsync(_f, branchId, unit, serial: finishedSerial));
        // Opening values are 10 x 5 = 50 for A and 10 x 8 = 80 for B; these rates are the ones
        // consumption is valued at in the posting tests.
        await OpeningStockAsync(_f, branchId, shop.A, shop.Src, 10m, 5m);
        await OpeningStockAsync(_f, branchId, shop.B, shop.Src, 10m, 8m);
        return shop;
    }

    /// <summary>
    /// Naming both type arguments lets each call pick the service and its result type with no cast.
    /// </summary>
    private Task<T> Mfg<TService, T>(Func<TService, Task<T>> job) where TService : notnull => _f.RunAsync(job);

    /// <summary>
    /// Id 0 makes SaveAsync create a BOM, and a real id edits that BOM. Every BOM built here is
    /// Active, so a second save for F takes over as the active version, and each line uses its
    /// component's base unit.
    /// </summary>
    private static MfgBomEntryDto BomDto(Shop s, long id, params (InvItem Item, decimal Qty, decimal Scrap)[] lines) => new()
    {
        MfgBomId = id, FinishedItemId = s.F.InvItemId, Status = MfgBomStatus.Active,
        Details = lines.Select(l => new MfgBomDetailEntryDto { ComponentItemId = l.Item.InvItemId, Quantity = l.Qty, ScrapPercent = l.Scrap, InvUnitId = l.Item.BaseUnitId }).ToList()
    };

    /// <summary>Saves a BOM, then edits it once with the same lines, so its first detail rows are replaced.</summary>
    private async Task<long> EditedBomAsync(Shop s, params (InvItem Item, decimal Qty, decimal Scrap)[] lines)
    {
        var created = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(BomDto(s, 0, lines), s.BranchId, "admin"));
        Assert.True(created.Success, created.Message);
        var edited = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(BomDto(s, created.Id!.Value, lines), s.BranchId, "admin"));
        // The exact message shows that the second save took the update path and did not create
        // another BOM.
        Assert.Equal((true, "BOM updated."), (edited.Success, edited.Message));
        // The edit keeps the id, so the id from the first save is the one callers use.
        return created.Id!.Value;
    }

    /// <summary>
    /// Every entry moves stock from Src to Dst, carries labour of 10 and uses one fixed date, which
    /// the register test queries by. serials is a comma-separated list, and only the serial test
    /// fills it.
    /// </summary>
    private static MfgProductionEntryEntryDto EntryDto(Shop s, long bomId, decimal qty, string? serials = null) => new()
    {
        FinishedItemId = s.F.InvItemId, MfgBomId = bomId, ProductionQuantity = qty, SourceGodownId = s.Src, DestinationGodownId = s.Dst,
        LabourCost = 10m, FinishedGoodsSerialNumbers = serials, ProductionDate = new DateOnly(2026, 6, 10)
    };

    /// <summary>
    /// Ordering by id keeps insertion order, so the posting tests can expect the component lines
    /// first and the finished good last.
    /// </summary>
    private Task<List<InvStockMovement>> MovementsAsync(string productionNo) =>
        _f.DbAsync(db => db.InvStockMovements.Where(m => m.TransactionNo == productionNo).OrderBy(m => m.InvStockMovementId).ToListAsync());

    [Fact]
    public async Task Bom_is_saved_edited_versioned_listed_and_deleted()
    {
        var s = await ShopAsync();
        // Creates the first BOM with A x2 and B x1.
        var first = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(BomDto(s, 0, (s.A, 2m, 0m), (s.B, 1m, 0m)), s.BranchId, "admin"));
        Assert.True(first.Success, first.Message);
        var id = first.Id!.Value;
        // The edit replaces both lines with A x3 and B x1 at 5% scrap.
        var edit = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(BomDto(s, id, (s.A, 3m, 0m), (s.B, 1m, 5m)), s.BranchId, "admin"));
        Assert.True(edit.Success, edit.Message);

        // The replaced rows are soft-deleted and hidden: the BOM shows its two new lines only.
        var bom = await Mfg<IMfgBomService, MfgBomEntryDto?>(x => x.GetAsync(id, s.BranchId));
        Assert.Equal(new[] { (3m, 0m), (1m, 5m) }, bom!.Details.Select(d => (d.Quantity, d.ScrapPercent)));
        Assert.StartsWith("BOM-", bom.BomCode);
        // IgnoreQueryFilters lifts the soft-delete filter: the 2 original rows plus the 2 new rows
        // give 4, and the 2 originals are flagged deleted.
        Assert.Equal((4, 2), await _f.DbAsync(async db => (await db.MfgBomDetails.IgnoreQueryFilters().CountAsync(d => d.MfgBomId == id),
            await db.MfgBomDetails.IgnoreQueryFilters().CountAsync(d => d.MfgBomId == id && d.IsDeleted))));
        // Search by the finished item's name finds only this BOM. ComponentCount counts only the
        // live lines (2, not 4), and the edit left the version at 1.
        var listed = Assert.Single(await Mfg<IMfgBomService, List<MfgBomDto>>(x => x.SearchAsync(s.BranchId, null, s.F.ItemName, 1, 10)));
        Assert.Equal((id, 2, 1, "Nos"), (listed.MfgBomId, listed.ComponentCount, listed.Version, listed.FinishedItemUnitName));

        // A second Active BOM for the item is version 2 and puts the first out of use.
        var second = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(BomDto(s, 0, (s.A, 1m, 0m)), s.BranchId, "admin"));
        var active = Assert.Single(await Mfg<IMfgBomService, List<MfgBomDto>>(x => x.ActiveBomsForItemAsync(s.BranchId, s.F.InvItemId)));
        Assert.Equal((second.Id, 2), (active.MfgBomId, active.Version));
        // Being out of use means status Inactive, and exactly one of F's BOMs has it.
        Assert.Equal(1, await Mfg<IMfgBomService, int>(x => x.CountAsync(s.BranchId, MfgBomStatus.Inactive, s.F.ItemName)));

        // Deleting the first BOM hides it from GetAsync and from counts, so only the second
        // remains when no status filter is given.
        Assert.True((await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.DeleteAsync(id, s.BranchId))).Success);
        Assert.Null(await Mfg<IMfgBomService, MfgBomEntryDto?>(x => x.GetAsync(id, s.BranchId)));
        Assert.Equal(1, await Mfg<IMfgBomService, int>(x => x.CountAsync(s.BranchId, null, s.F.ItemName)));

        // With v1 deleted, the next BOM is v3: versions never repeat.
        var third = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(BomDto(s, 0, (s.B, 1m, 0m)), s.BranchId, "admin"));
        active = Assert.Single(await Mfg<IMfgBomService, List<MfgBomDto>>(x => x.ActiveBomsForItemAsync(s.BranchId, s.F.InvItemId)));
        Assert.Equal((third.Id, 3), (active.MfgBomId, active.Version));
    }

    [Theory]
    [InlineData("own", "The finished item cannot be used as its own component.")]
    [InlineData("twice", "Duplicate components are not allowed in the same BOM.")]
    [InlineData("zero", "Component quantity must be greater than zero.")]
    public async Task Bom_with_a_wrong_component_line_is_refused(string mistake, string message)
    {
        var s = await ShopAsync();
        // Each case breaks one rule: F listed as its own component, A listed twice, or a zero
        // quantity.
        var dto = mistake switch
        {
            "own" => BomDto(s, 0, (s.A, 1m, 0m), (s.F, 1m, 0m)),
            "twice" => BomDto(s, 0, (s.A, 1m, 0m), (s.A, 2m, 0m)),
            _ => BomDto(s, 0, (s.A, 0m, 0m)),
        };
        var result = await Mfg<IMfgBomService, MfgSaveResultDto>(x => x.SaveAsync(dto, s.BranchId, "admin"));
        Assert.Equal((false, message), (result.Success, result.Message));
        // A refused save leaves no BOM for F behind.
        Assert.Equal(0, await Mfg<IMfgBomService, int>(x => x.CountAsync(s.BranchId, null, s.F.ItemName)));
    }

    [Fact]
    public async Task Plan_calculates_requirement_is_saved_and_buys_the_shortage()
    {
        var s = await ShopAsync();
        // A carries 10% scrap. Because EditedBomAsync leaves soft-deleted detail rows, the
        // requirement must be built from the live lines only.
        var bomId = await EditedBomAsync(s, (s.A, 2m, 10m), (s.B, 1m, 0m));

        // A: 2 x 10 x 1.10 = 22 needed, 10 in stock, 12 short. B: 10 needed, 10 in stock.
        var req = await Mfg<IMfgProductionPlanService, MfgShortageResultDto>(x => x.CalculateRequirementAsync(s.BranchId, s.F.InvItemId, bomId, 10m, s.Src));
        Assert.True(req.Success, req.Message);
        // Shortage is required minus available: 22 - 10 = 12 for A and 10 - 10 = 0 for B.
        Assert.Equal(new[] { (s.A.InvItemId, 22m, 10m, 12m), (s.B.InvItemId, 10m, 10m, 0m) },
            req.Lines.Select(l => (l.ComponentItemId, l.RequiredQuantity, l.AvailableQuantity, l.ShortageQuantity)));

        var dto = new MfgProductionPlanEntryDto { FinishedItemId = s.F.InvItemId, MfgBomId = bomId, PlanQuantity = 10m, SourceGodownId = s.Src, DestinationGodownId = s.Dst };
        // The plan stores the calculated lines passed in alongside its header.
        var saved = await Mfg<IMfgProductionPlanService, MfgSaveResultDto>(x => x.SaveAsync(dto, req.Lines, s.BranchId, "admin"));
        Assert.True(saved.Success, saved.Message);
        // Copying the new id into the dto makes the next save an update.
        dto.MfgProductionPlanId = saved.Id!.Value;
        Assert.Equal("Production plan updated.", (await Mfg<IMfgProductionPlanService, MfgSaveResultDto>(x => x.SaveAsync(dto, req.Lines, s.BranchId, "admin"))).Message);

        var plan = await Mfg<IMfgProductionPlanService, MfgProductionPlanDto?>(x => x.GetAsync(dto.MfgProductionPlanId, s.BranchId));
        Assert.StartsWith("PLAN-", plan!.PlanNo);
        // Details keep BOM order, A then B, with A at its scrap-inflated 22.
        Assert.Equal(new[] { 22m, 10m }, plan.Details.Select(d => d.RequiredQuantity));
        // A new plan starts as Draft, and a search on the item name finds it.
        Assert.Equal(plan.PlanNo, Assert.Single(await Mfg<IMfgProductionPlanService, List<MfgProductionPlanDto>>(x => x.SearchAsync(s.BranchId, MfgProductionPlanStatus.Draft, s.F.ItemName, 1, 10))).PlanNo);
        // The search text also matches the plan number.
        Assert.Equal(1, await Mfg<IMfgProductionPlanService, int>(x => x.CountAsync(s.BranchId, null, plan.PlanNo)));

        // B is selected too but has no shortage: the draft purchase has A's 12 only.
        var ids = new List<long> { s.A.InvItemId, s.B.InvItemId };
        // The purchase rows are booked against A's purchase ledger.
        var bought = await Mfg<IMfgProductionPlanService, MfgSaveResultDto>(x => x.CreateShortagePurchaseAsync(dto.MfgProductionPlanId, ids, s.A.PurchaseLedgerId!.Value, s.BranchId, "admin"));
        Assert.True(bought.Success, bought.Message);
        var purchase = await _f.DbAsync(db => db.AccPurchases.Include(p => p.Items).SingleAsync(p => p.AccPurchaseId == bought.Id));
        // The purchase stays Draft and carries MFG- followed by the plan number as its supplier
        // invoice number.
        Assert.Equal((PurchaseStatus.Draft, "MFG-" + plan.PlanNo), (purchase.Status, purchase.SupplierInvoiceNo));
        Assert.Equal((s.A.InvItemId, 12m), (Assert.Single(purchase.Items).InvItemId, purchase.Items.First().Quantity));

        // The open purchase now covers A's shortage.
        var again = await Mfg<IMfgProductionPlanService, MfgShortageResultDto>(x => x.CalculateRequirementAsync(s.BranchId, s.F.InvItemId, bomId, 10m, s.Src));
        // Shortage now also subtracts open purchases: 22 - 10 - 12 = 0.
        Assert.Equal((12m, 0m), (again.Lines[0].OpenPurchaseQuantity, again.Lines[0].ShortageQuantity));

        Assert.True((await Mfg<IMfgProductionPlanService, MfgSaveResultDto>(x => x.DeleteAsync(dto.MfgProductionPlanId, s.BranchId))).Success);
        Assert.Null(await Mfg<IMfgProductionPlanService, MfgProductionPlanDto?>(x => x.GetAsync(dto.MfgProductionPlanId, s.BranchId)));
    }

    [Fact]
    public async Task Plan_for_no_quantity_and_a_purchase_with_no_shortage_are_refused()
    {
        var s = await ShopAsync();
        var bomId = await EditedBomAsync(s, (s.A, 1m, 0m));
        var req = await Mfg<IMfgProductionPlanService, MfgShortageResultDto>(x => x.CalculateRequirementAsync(s.BranchId, s.F.InvItemId, bomId, 0m, s.Src));
        // A zero production quantity fails the requirement check itself.
        Assert.Equal((false, "Production quantity must be greater than zero."), (req.Success, req.Message));

        // 5 units of a BOM needing 1 A each require 5 against 10 in stock, so no line is short.
        req = await Mfg<IMfgProductionPlanService, MfgShortageResultDto>(x => x.CalculateRequirementAsync(s.BranchId, s.F.InvItemId, bomId, 5m, s.Src));
        // Source and destination are the same godown here, and the plan still saves.
        var dto = new MfgProductionPlanEntryDto { FinishedItemId = s.F.InvItemId, MfgBomId = bomId, PlanQuantity = 5m, SourceGodownId = s.Src, DestinationGodownId = s.Src };
        var planId = (await Mfg<IMfgProductionPlanService, MfgSaveResultDto>(x => x.SaveAsync(dto, req.Lines, s.BranchId, "admin"))).Id!.Value;
        // The selected line has a shortage of 0, so there is nothing to buy and the purchase is
        // refused.
        var bought = await Mfg<IMfgProductionPlanService, MfgSaveResultDto>(x => x.CreateShortagePurchaseAsync(planId, new List<long> { s.A.InvItemId }, s.A.PurchaseLedgerId!.Value, s.BranchId, "admin"));
        Assert.Equal((false, "The selected lines have no shortage quantity to purchase."), (bought.Success, bought.Message));
    }

    [Fact]
    public async Task Production_entry_posts_stock_and_serials_and_cancelling_reverses_them()
    {
        var s = await ShopAsync(finishedSerial: TrackingMode.Required);
        // Turns serial tracking on in the branch's active feature settings, directly in the
        // database, to go with the Required mode on F.
        await _f.DbAsync(async db =>
        {
            (await db.InvFeatureSettings.FirstAsync(x => x.BranchId == s.BranchId && x.IsActive)).EnableSerialNumberTracking = true;
            return await db.SaveChangesAsync();
        });
        var bomId = await EditedBomAsync(s, (s.A, 2m, 0m), (s.B, 1m, 0m));
        // One serial for each of the 2 units produced.
        var serials = new[] { NewCode("FG-"), NewCode("FG-") };

        // The final true posts the entry at once instead of leaving it as a draft.
        var posted = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(EntryDto(s, bomId, 2m, string.Join(", ", serials)), s.BranchId, "admin", true));
        Assert.True(posted.Success, posted.Message);
        var entry = Assert.Single(await Mfg<IMfgProductionEntryService, List<MfgProductionEntryDto>>(x => x.SearchAsync(s.BranchId, MfgProductionStatus.Posted, s.F.ItemName, 1, 10)));
        Assert.Equal($"Production entry {entry.ProductionNo} posted.", posted.Message);
        // Material 4 x 5 + 2 x 8 = 36, labour 10: 46 for 2 units.
        Assert.Equal((36m, 46m), (entry.MaterialCost, entry.TotalCost));
        var lines = (await Mfg<IMfgProductionEntryService, MfgProductionEntryEntryDto?>(x => x.GetAsync(entry.MfgProductionEntryId, s.BranchId)))!.Details;
        // For 2 units: A is 2 x 2 = 4 and B is 2 x 1 = 2.
        Assert.Equal(new[] { 4m, 2m }, lines.Select(d => d.ConsumedQuantity));

        // Components go out of the source godown once per BOM line, valued at rate x quantity and
        // pointing at their lines; the finished good comes in at 23 each.
        var lineIds = await _f.DbAsync(db => db.MfgProductionEntryDetails.Where(d => d.MfgProductionEntryId == entry.MfgProductionEntryId)
            .OrderBy(d => d.Sequence).Select(d => (long?)d.MfgProductionEntryDetailId).ToListAsync());
        // The finished rate is total cost over quantity, 46 / 2 = 23, so labour is carried into
        // the finished good's value.
        Assert.Equal(new[] { (s.A.InvItemId, s.Src, 0m, 4m, 5m, 20m, lineIds[0]), (s.B.InvItemId, s.Src, 0m, 2m, 8m, 16m, lineIds[1]), (s.F.InvItemId, s.Dst, 2m, 0m, 23m, 46m, null) },
            (await MovementsAsync(entry.ProductionNo)).Select(m => (m.InvItemId, m.InvGodownId, m.InwardQuantity, m.OutwardQuantity, m.Rate, m.StockValue, m.SourceDocumentLineId)));
        // Posting creates one serial row per listed number, all in stock at the destination
        // godown.
        var made = await _f.DbAsync(db => db.InvItemSerials.Where(x => x.InvItemId == s.F.InvItemId).ToListAsync());
        Assert.Equal(serials.Order(), made.Select(x => x.SerialNo).Order());
        Assert.All(made, x => Assert.Equal((SerialStockStatus.InStock, s.Dst), (x.Status, x.InvGodownId!.Value)));

        var cancelled = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.CancelAsync(entry.MfgProductionEntryId, s.BranchId, "admin"));
        Assert.True(cancelled.Success, cancelled.Message);
        var moves = await MovementsAsync(entry.ProductionNo);
        // Cancelling adds one reversal for each of the 3 movements and keeps the originals, so
        // inward minus outward nets to zero for every item.
        Assert.Equal(3, moves.Count(m => m.IsReversal));
        Assert.All(moves.GroupBy(m => m.InvItemId), g => Assert.Equal(0m, g.Sum(m => m.InwardQuantity - m.OutwardQuantity)));
        // The produced serials are scrapped and made inactive, not removed.
        Assert.All(await _f.DbAsync(db => db.InvItemSerials.Where(x => x.InvItemId == s.F.InvItemId).ToListAsync()),
            x => Assert.Equal((SerialStockStatus.Scrapped, false), (x.Status, x.IsActive)));
        // There is one ProductionReversal serial transaction per serial, filed under the
        // production number.
        Assert.Equal(2, await _f.DbAsync(db => db.InvItemSerialTransactions.CountAsync(t => t.ReferenceNo == entry.ProductionNo && t.TransactionType == SerialTransactionType.ProductionReversal)));

        // A cancelled entry can be neither cancelled again nor deleted; a draft can be deleted.
        Assert.Equal("Only a Posted production entry can be cancelled.", (await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.CancelAsync(entry.MfgProductionEntryId, s.BranchId, "admin"))).Message);
        Assert.False((await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.DeleteAsync(entry.MfgProductionEntryId, s.BranchId))).Success);
        // Saving with false leaves the entry as a Draft, which the count below confirms.
        var draft = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(EntryDto(s, bomId, 1m), s.BranchId, "admin", false));
        Assert.Equal(1, await Mfg<IMfgProductionEntryService, int>(x => x.CountAsync(s.BranchId, MfgProductionStatus.Draft, s.F.ItemName)));
        Assert.True((await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.DeleteAsync(draft.Id!.Value, s.BranchId))).Success);
        Assert.Null(await Mfg<IMfgProductionEntryService, MfgProductionEntryEntryDto?>(x => x.GetAsync(draft.Id!.Value, s.BranchId)));
    }

    [Fact]
    public async Task Editing_a_draft_production_entry_explodes_the_new_bom_for_the_new_quantity()
    {
        var s = await ShopAsync();
        var firstBom = await EditedBomAsync(s, (s.A, 2m, 0m), (s.B, 1m, 0m));
        // The draft is saved for 1 unit of the first BOM.
        var draft = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(EntryDto(s, firstBom, 1m), s.BranchId, "admin", false));
        Assert.True(draft.Success, draft.Message);

        // 6 of the new BOM need 6 x 1 x 1.05 = 6.3 of B and 12 of A, more than the 10 in stock: refused.
        var newBom = await EditedBomAsync(s, (s.B, 1m, 5m), (s.A, 2m, 0m));
        var edit = EntryDto(s, newBom, 6m);
        edit.MfgProductionEntryId = draft.Id!.Value;
        // Posting the edited draft re-explodes it from the new BOM: 12 of A against 10 in stock is
        // short, while B's 6.3 would fit, so the message names A.
        var refused = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(edit, s.BranchId, "admin", true));
        Assert.StartsWith($"Insufficient stock for component '{s.A.ItemName}'", refused.Message);

        // 2 units need B at 2 x 1 x 1.05 = 2.1 and A at 4, both within stock.
        edit.ProductionQuantity = 2m;
        var posted = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(edit, s.BranchId, "admin", true));
        Assert.True(posted.Success, posted.Message);
        var lines = (await Mfg<IMfgProductionEntryService, MfgProductionEntryEntryDto?>(x => x.GetAsync(draft.Id!.Value, s.BranchId)))!.Details;
        // The detail lines follow the new BOM's order, and none of the draft's old lines remain.
        Assert.Equal(new[] { (s.B.InvItemId, 2.1m), (s.A.InvItemId, 4m) }, lines.Select(d => (d.ComponentItemId, d.ConsumedQuantity)));
        var productionNo = (await Mfg<IMfgProductionEntryService, List<MfgProductionEntryDto>>(x => x.SearchAsync(s.BranchId, null, s.F.ItemName, 1, 10))).Single().ProductionNo;
        // Only three movements exist for this number, so neither the draft nor the refused post
        // wrote stock; F's row is the inward one, so its outward quantity is 0.
        Assert.Equal(new[] { (s.B.InvItemId, 2.1m), (s.A.InvItemId, 4m), (s.F.InvItemId, 0m) },
            (await MovementsAsync(productionNo)).Select(m => (m.InvItemId, m.OutwardQuantity)));
    }

    [Theory]
    [InlineData(0, "Production quantity must be greater than zero.")]
    [InlineData(6, "Insufficient stock for component")]
    public async Task Production_entry_with_no_quantity_or_too_little_stock_posts_nothing(int qty, string message)
    {
        var s = await ShopAsync();
        var bomId = await EditedBomAsync(s, (s.A, 2m, 0m));
        // Case 6 needs 6 x 2 = 12 of A against 10 in stock.
        var result = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(EntryDto(s, bomId, qty), s.BranchId, "admin", true));
        Assert.False(result.Success);
        Assert.StartsWith(message, result.Message);
        // A refused post saves no entry at all, not even as a draft.
        Assert.Equal(0, await Mfg<IMfgProductionEntryService, int>(x => x.CountAsync(s.BranchId, null, s.F.ItemName)));
        // Any stock movement for A fails this check, so the refusal must write none.
        Assert.False(await _f.DbAsync(db => db.InvStockMovements.AnyAsync(m => m.InvItemId == s.A.InvItemId)));
    }

    [Fact]
    public async Task Reports_list_boms_and_the_production_register_by_date()
    {
        var s = await ShopAsync();
        var bomId = await EditedBomAsync(s, (s.A, 1m, 0m), (s.B, 1m, 0m));
        // For 3 units, material is 3 x 5 + 3 x 8 = 39, and adding labour of 10 gives 49.
        var posted = await Mfg<IMfgProductionEntryService, MfgSaveResultDto>(x => x.SaveAsync(EntryDto(s, bomId, 3m), s.BranchId, "admin", true));
        Assert.True(posted.Success, posted.Message);

        // The list covers the branch's BOMs, so this one is picked out by id.
        var bom = Assert.Single(await Mfg<IMfgReportService, List<MfgBomDto>>(x => x.BomListAsync(s.BranchId)), b => b.MfgBomId == bomId);
        Assert.Equal((s.F.ItemName, 2, MfgBomStatus.Active), (bom.FinishedItemName, bom.ComponentCount, bom.Status));

        var day = new DateOnly(2026, 6, 10);
        // Using the same day as both from and to still finds the entry dated that day, so the
        // range includes its ends.
        var row = Assert.Single(await Mfg<IMfgReportService, List<MfgProductionEntryDto>>(x => x.ProductionRegisterAsync(s.BranchId, day, day)), e => e.MfgProductionEntryId == posted.Id);
        Assert.Equal((bom.BomCode, 3m, MfgProductionStatus.Posted, 49m), (row.BomCode, row.ProductionQuantity, row.Status, row.TotalCost));
        Assert.NotNull(row.SourceGodownName);

        // Dates given the wrong way round find nothing.
        Assert.Empty(await Mfg<IMfgReportService, List<MfgProductionEntryDto>>(x => x.ProductionRegisterAsync(s.BranchId, day, day.AddDays(-1))));
    }
}
