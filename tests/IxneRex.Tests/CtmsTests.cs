/*
 * Tests the CTMS services end to end against one shared ErpFactory, which xUnit creates once for
 * the class and hands to each test. Each test first builds its own branch data with
 * CtmsTestData.CreateAsync, passing its own key and a number of cylinders. It then drives the
 * services through _f.RunAsync, which takes a lambda over a service interface and returns its
 * result. It reads or changes rows directly through _f.DbAsync, which takes a lambda over the
 * database context. Later steps in a test depend on the state left by earlier ones, so the
 * statements within a test cannot be reordered freely.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Interfaces.CTMS;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>CTMS: settings, rates, vehicle loads, stock movements, production batches.</summary>
public class CtmsTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _f;

    public CtmsTests(ErpFactory f) => _f = f;

    [Fact]
    public async Task Settings_default_is_written_once_and_edited_in_place()
    {
        var w = await CtmsTestData.CreateAsync(_f, "S1", 0);
        // An active configuration already exists before anything is saved, with AllTransactions as
        // its tracking level.
        var active = (await _f.RunAsync<ICtmConfigurationService, CtmConfigurationDto?>(s => s.GetActiveAsync(w.BranchId)))!;
        Assert.Equal(CtmCylinderTrackingLevel.AllTransactions, active.CylinderTrackingLevel);

        // With the id reset to 0, the save is treated as a second configuration for the branch,
        // and the test expects it to be refused.
        active.CtmConfigurationId = 0;
        var duplicate = await _f.RunAsync<ICtmConfigurationService, CtmSaveResultDto>(s => s.SaveAsync(active, w.BranchId, "admin"));
        Assert.False(duplicate.Success);

        var edit = (await _f.RunAsync<ICtmConfigurationService, CtmConfigurationDto?>(s => s.GetActiveAsync(w.BranchId)))!;
        // A null tracking level makes the save fail; setting a level lets the same edit succeed.
        edit.CylinderTrackingLevel = null;
        Assert.False((await _f.RunAsync<ICtmConfigurationService, CtmSaveResultDto>(s => s.SaveAsync(edit, w.BranchId, "admin"))).Success);
        edit.CylinderTrackingLevel = CtmCylinderTrackingLevel.InOutOnly;
        edit.RentalEnabled = true;
        Assert.True((await _f.RunAsync<ICtmConfigurationService, CtmSaveResultDto>(s => s.SaveAsync(edit, w.BranchId, "admin"))).Success);

        // GetAllAsync returns a single row carrying RentalEnabled, so the successful save edited
        // the existing configuration rather than adding one.
        var all = await _f.RunAsync<ICtmConfigurationService, List<CtmConfigurationDto>>(s => s.GetAllAsync(w.BranchId));
        Assert.True(Assert.Single(all).RentalEnabled);
        Assert.True((await _f.RunAsync<ICtmConfigurationService, CtmSaveResultDto>(s => s.DeleteAsync(edit.CtmConfigurationId, w.BranchId))).Success);
        Assert.Empty(await _f.RunAsync<ICtmConfigurationService, List<CtmConfigurationDto>>(s => s.GetAllAsync(w.BranchId)));
    }

    [Fact]
    public async Task Party_rates_and_rentals_apply_from_their_effective_dates()
    {
        var w = await CtmsTestData.CreateAsync(_f, "R1", 0);
        // Rates of 100 from May 1 and 120 from May 11 are saved, with daily rentals of 10 and 12
        // (rate / 10) on the same dates.
        var day = new DateTime(2026, 5, 1);
        foreach (var (date, rate) in new[] { (day, 100m), (day.AddDays(10), 120m) })
        {
            var r = await _f.RunAsync<ICtmPartyRateService, CtmSaveResultDto>(s => s.SaveRateAsync(new CtmPartyItemRateDto
                { LedgerId = w.CustomerId, ItemId = w.ItemId, Rate = rate, EffectiveDate = date, IsActive = true }, w.BranchId, "admin"));
            Assert.True(r.Success, r.Message);
            var rent = await _f.RunAsync<ICtmRentalService, CtmSaveResultDto>(s => s.SaveAsync(new CtmPartyItemRentalDto
                { LedgerId = w.CustomerId, ItemId = w.ItemId, DailyRate = rate / 10, EffectiveDate = date, IsActive = true }, w.BranchId, "admin"));
            Assert.True(rent.Success, rent.Message);
        }
        // day+9 is May 10, still under the 100 rate; day+10 is May 11, where 120 starts; day-1
        // precedes every effective date and gives null.
        Assert.Equal(100m, await _f.RunAsync<ICtmPartyRateService, decimal?>(s => s.GetEffectiveRateAsync(w.BranchId, w.CustomerId, w.ItemId, day.AddDays(9))));
        Assert.Equal(120m, await _f.RunAsync<ICtmPartyRateService, decimal?>(s => s.GetEffectiveRateAsync(w.BranchId, w.CustomerId, w.ItemId, day.AddDays(10))));
        Assert.Null(await _f.RunAsync<ICtmPartyRateService, decimal?>(s => s.GetEffectiveRateAsync(w.BranchId, w.CustomerId, w.ItemId, day.AddDays(-1))));
        // On day+11 the rental from May 11 applies, giving 120 / 10 = 12.
        Assert.Equal(12m, await _f.RunAsync<ICtmRentalService, decimal?>(s => s.GetDailyRateAsync(w.BranchId, w.CustomerId, w.ItemId, day.AddDays(11))));

        // The same party, item and day twice is refused.
        var dup = await _f.RunAsync<ICtmPartyRateService, CtmSaveResultDto>(s => s.SaveRateAsync(new CtmPartyItemRateDto
            { LedgerId = w.CustomerId, ItemId = w.ItemId, Rate = 5, EffectiveDate = day, IsActive = true }, w.BranchId, "admin"));
        Assert.False(dup.Success);

        var rates = await _f.RunAsync<ICtmPartyRateService, List<CtmPartyItemRateDto>>(s => s.SearchAsync(w.BranchId, w.CustomerId, null));
        var rentals = await _f.RunAsync<ICtmRentalService, List<CtmPartyItemRentalDto>>(s => s.SearchAsync(w.BranchId, w.CustomerId, w.ItemId));
        // Search lists the later effective date first, so rates[0] is the 120 rate.
        Assert.Equal(new[] { 120m, 100m }, rates.Select(x => x.Rate));
        Assert.True((await _f.RunAsync<ICtmPartyRateService, CtmSaveResultDto>(s => s.DeleteRateAsync(rates[0].CtmPartyItemRateId, w.BranchId))).Success);
        Assert.True((await _f.RunAsync<ICtmRentalService, CtmSaveResultDto>(s => s.DeleteAsync(rentals[0].CtmPartyItemRentalId, w.BranchId))).Success);
        // With the 120 rate deleted, day+20 falls back to the May 1 rate of 100.
        Assert.Equal(100m, await _f.RunAsync<ICtmPartyRateService, decimal?>(s => s.GetEffectiveRateAsync(w.BranchId, w.CustomerId, w.ItemId, day.AddDays(20))));
    }

    [Fact]
    public async Task Vehicle_load_drafts_load_cancel_and_delete()
    {
        var w = await CtmsTestData.CreateAsync(_f, "V1", 3);
        var c = w.CylinderIds;
        // Builds a load entry with the given status and id and one detail line per cylinder; id 0
        // makes Save create a new load, and a draft's id makes it edit that load.
        CtmVehicleLoadEntryDto Entry(CtmVehicleLoadStatus status, long id, params long[] cyls) => new()
        {
            CtmVehicleLoadId = id, VehicleId = w.VehicleId, LoadDate = DateTime.Today, DriverUserId = w.DriverId, Status = status,
            Details = cyls.Select(x => new CtmVehicleLoadDetailDto { CylinderId = x }).ToList()
        };
        Task<CtmSaveResultDto> Save(CtmVehicleLoadEntryDto e) => _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.SaveAsync(e, w.BranchId, "admin"));

        var draft = await Save(Entry(CtmVehicleLoadStatus.Draft, 0, c[0]));
        Assert.True(draft.Success, draft.Message);
        // Editing the draft replaces its lines (the raw DELETE of the old lines).
        Assert.True((await Save(Entry(CtmVehicleLoadStatus.Draft, draft.Id!.Value, c[1], c[2]))).Success);
        // New loads get a VEHLOAD- reference, and the edit left only c[1] and c[2], so c[0] is no
        // longer on this load.
        var got = await _f.RunAsync<ICtmVehicleLoadService, CtmVehicleLoadDto?>(s => s.GetAsync(draft.Id!.Value, w.BranchId));
        Assert.StartsWith("VEHLOAD-", got!.RefNo);
        Assert.Equal(new long[] { c[1], c[2] }, got.Details.Select(x => x.CylinderId));
        Assert.Equal(w.DriverId, got.DriverUserId);
        // An edit refused for an unknown cylinder leaves the draft's lines as they were.
        Assert.False((await Save(Entry(CtmVehicleLoadStatus.Draft, draft.Id!.Value, c[0], 987654))).Success);
        // The refused edit still shows two lines, the ones saved before it.
        Assert.Equal(2, (await _f.RunAsync<ICtmVehicleLoadService, CtmVehicleLoadDto?>(s => s.GetAsync(draft.Id!.Value, w.BranchId)))!.Details.Count);

        var loaded = await Save(Entry(CtmVehicleLoadStatus.Loaded, draft.Id!.Value, c[1], c[2]));
        Assert.True(loaded.Success, loaded.Message);
        // Saving the draft as Loaded puts its two cylinders in transit; the count covers the whole
        // branch, and c[0] is not among them.
        Assert.Equal(2, await _f.DbAsync(db => db.CtmCylinders.CountAsync(x => x.BranchId == w.BranchId && x.Status == CtmCylinderStatus.InTransit)));

        // A cylinder already in transit cannot go on a second load; a loaded load cannot be deleted.
        var again = await Save(Entry(CtmVehicleLoadStatus.Loaded, 0, c[2]));
        Assert.False(again.Success);
        // The refusal message names the cylinder's InTransit status.
        Assert.Contains("InTransit", again.Message);
        // The lookup offers only cylinders at the store.
        Assert.Null(await _f.RunAsync<ICtmVehicleLoadService, CtmCylinderDto?>(s => s.FindLoadableCylinderAsync(w.BranchId, "QRV13")));
        // A load in Loaded status cannot be deleted, so it is cancelled instead.
        Assert.False((await _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.DeleteAsync(draft.Id!.Value, w.BranchId))).Success);

        Assert.True((await _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.CancelAsync(draft.Id!.Value, w.BranchId, "admin"))).Success);
        // Cancelling the load takes both cylinders out of InTransit, leaving none in the branch.
        Assert.Equal(0, await _f.DbAsync(db => db.CtmCylinders.CountAsync(x => x.BranchId == w.BranchId && x.Status == CtmCylinderStatus.InTransit)));

        var other = await Save(Entry(CtmVehicleLoadStatus.Draft, 0, c[0]));
        // A fresh draft, unlike the loaded one, can be deleted outright.
        Assert.True((await _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.DeleteAsync(other.Id!.Value, w.BranchId))).Success);
        var rows = await _f.RunAsync<ICtmVehicleLoadService, List<CtmVehicleLoadDto>>(s => s.SearchAsync(w.BranchId, 1, 50));
        // The cancelled load stays listed with Cancelled status; one page of 50 holds every row,
        // so its count matches CountAsync.
        Assert.Contains(rows, x => x.CtmVehicleLoadId == draft.Id && x.Status == CtmVehicleLoadStatus.Cancelled);
        Assert.Equal(rows.Count, await _f.RunAsync<ICtmVehicleLoadService, int>(s => s.CountAsync(w.BranchId)));
        // Surrounding spaces and lower case still find c[0], which was never loaded and is at the
        // store.
        var found = await _f.RunAsync<ICtmVehicleLoadService, CtmCylinderDto?>(s => s.FindLoadableCylinderAsync(w.BranchId, " qrv11 "));
        Assert.Equal(c[0], found!.CtmCylinderId);
    }

    [Fact]
    public async Task Movements_post_move_cylinders_and_cancel_reverses_them()
    {
        var w = await CtmsTestData.CreateAsync(_f, "M1", 2);
        var c = w.CylinderIds;
        // Every cylinder from the test data (two here) goes on its own line with quantity 1,
        // billing quantity 1 and rate 50; book is the optional BookRefNo.
        CtmTransactionEntryDto Entry(CtmMoveType type, long itemId, string? book = null) => new()
        {
            RefDate = DateTime.Today, MoveType = type, LedgerId = w.CustomerId, BookRefNo = book,
            Details = c.Select(x => new CtmTransactionDetailDto { CylinderId = x, ItemId = itemId, CylinderQty = 1, BillingQty = 1, Rate = 50 }).ToList()
        };
        Task<CtmTransactionResultDto> Run(Func<ICtmTransactionService, Task<CtmTransactionResultDto>> job) => _f.RunAsync(job);

        // A stock-in of another gas records the item change on posting.
        var stockIn = await Run(s => s.SaveAsync(Entry(CtmMoveType.StockIn, w.Item2Id, "B1"), w.BranchId, "admin"));
        Assert.True(stockIn.Success, stockIn.Message);
        Assert.StartsWith("STKIN-", stockIn.RefNo);
        // Posting succeeds once; posting the same transaction again is refused.
        Assert.True((await Run(s => s.PostAsync(stockIn.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        Assert.False((await Run(s => s.PostAsync(stockIn.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        // A second stock-in with the same book reference B1 and the same cylinders is refused.
        Assert.False((await Run(s => s.SaveAsync(Entry(CtmMoveType.StockIn, w.Item2Id, "B1"), w.BranchId, "admin"))).Success);
        // Posting wrote one item-change row per cylinder, both naming Item2 as the new item.
        Assert.Equal(2, await _f.DbAsync(db => db.CtmCylinderItemHistories.CountAsync(x => c.Contains(x.CtmCylinderId) && x.NewItemId == w.Item2Id)));
        // Item-change history pages: page 1 of size 1 holds one row, page 2 of the full size none.
        var changes = await _f.RunAsync<ICtmReportService, int>(s => s.ItemChangeHistoryCountAsync(w.BranchId));
        Assert.Single(await _f.RunAsync<ICtmReportService, List<IxneRex.Core.Entities.CTMS.CtmCylinderItemHistory>>(s => s.ItemChangeHistoryAsync(w.BranchId, 1, 1)));
        Assert.Empty(await _f.RunAsync<ICtmReportService, List<IxneRex.Core.Entities.CTMS.CtmCylinderItemHistory>>(s => s.ItemChangeHistoryAsync(w.BranchId, 2, changes)));

        var sale = await Run(s => s.SaveAsync(Entry(CtmMoveType.Sales, w.Item2Id), w.BranchId, "admin"));
        // The sale is reloaded and only its header is changed, so TruckNo can be checked later,
        // after the sale is cancelled.
        var header = (await _f.RunAsync<ICtmTransactionService, CtmTransactionEntryDto?>(s => s.GetAsync(sale.CtmTransactionId!.Value, w.BranchId)))!;
        header.TruckNo = "KL01X";
        Assert.True((await Run(s => s.SaveHeaderAsync(header, w.BranchId, "admin"))).Success);
        Assert.True((await Run(s => s.PostAsync(sale.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        var held = await _f.DbAsync(db => db.CtmCylinders.Where(x => c.Contains(x.CtmCylinderId)).ToListAsync());
        // After posting, each cylinder is with the customer: WithParty status, Sales movement and
        // the customer as its current ledger.
        Assert.All(held, x => Assert.Equal((CtmCylinderStatus.WithParty, CtmCylinderMovementStatus.Sales, (long?)w.CustomerId), (x.Status, x.MovementStatus, x.CurrentLedgerId)));
        // A posted transaction cannot be deleted, only cancelled.
        Assert.False((await Run(s => s.DeleteAsync(sale.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);

        // Cancel puts the cylinders back where the stock-in left them.
        Assert.True((await Run(s => s.CancelAsync(sale.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        // Cancelling an already cancelled transaction is refused.
        Assert.False((await Run(s => s.CancelAsync(sale.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        var back = await _f.DbAsync(db => db.CtmCylinders.Where(x => c.Contains(x.CtmCylinderId)).ToListAsync());
        // The cylinders return to AtStore with StockIn movement and no ledger, which is their
        // state after the stock-in posting.
        Assert.All(back, x => Assert.Equal((CtmCylinderStatus.AtStore, CtmCylinderMovementStatus.StockIn, (long?)null), (x.Status, x.MovementStatus, x.CurrentLedgerId)));

        var draft = await Run(s => s.SaveAsync(Entry(CtmMoveType.Scrap, w.Item2Id), w.BranchId, "admin"));
        // Saving the draft again replaces its lines.
        var redo = Entry(CtmMoveType.Scrap, w.Item2Id);
        (redo.CtmTransactionId, redo.Details) = (draft.CtmTransactionId!.Value, redo.Details.Take(1).ToList());
        Assert.True((await Run(s => s.SaveAsync(redo, w.BranchId, "admin"))).Success);
        Assert.Single((await _f.RunAsync<ICtmTransactionService, CtmTransactionEntryDto?>(s => s.GetAsync(redo.CtmTransactionId, w.BranchId)))!.Details);
        Assert.True((await Run(s => s.DeleteAsync(draft.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        var sales = await _f.RunAsync<ICtmTransactionService, List<CtmTransactionEntryDto>>(s => s.SearchAsync(w.BranchId, CtmMoveType.Sales, CtmTransactionStatus.Cancelled, 1, 10));
        Assert.Equal("KL01X", Assert.Single(sales, x => x.CtmTransactionId == sale.CtmTransactionId).TruckNo);
        // After the scrap draft is deleted, CountAsync with no status filter finds no scrap
        // transactions.
        Assert.Equal(0, await _f.RunAsync<ICtmTransactionService, int>(s => s.CountAsync(w.BranchId, CtmMoveType.Scrap, null)));
    }

    [Fact]
    public async Task Production_batch_takes_empties_and_closes_with_a_stock_in()
    {
        var w = await CtmsTestData.CreateAsync(_f, "P1", 3);
        var c = w.CylinderIds;
        // Two cylinders came back empty; the third is still filled stock.
        await _f.DbAsync(async db =>
        {
            // The two cylinders are marked EmptyReceipt directly through the context, without
            // going through any service.
            foreach (var cyl in await db.CtmCylinders.Where(x => x.CtmCylinderId == c[0] || x.CtmCylinderId == c[1]).ToListAsync())
                cyl.MovementStatus = CtmCylinderMovementStatus.EmptyReceipt;
            return await db.SaveChangesAsync();
        });
        var svc = (Func<ICtmProductionBatchService, Task<CtmSaveResultDto>> job) => _f.RunAsync(job);
        // The batch opens with a target of two cylinders.
        var batch = await svc(s => s.CreateAsync(new CtmProductionCreateDto { TargetQty = 2 }, w.BranchId, "admin"));
        Assert.True(batch.Success, batch.Message);
        var id = batch.Id!.Value;

        // Closing a batch that has no cylinders added is refused.
        Assert.False((await svc(s => s.CloseAsync(id, w.BranchId, "admin"))).Success);
        var filled = await _f.RunAsync<ICtmProductionBatchService, CtmProductionCountersDto>(s => s.AddCylinderAsync(id, "P1-3", w.BranchId, "admin"));
        // The test expects this add to be refused, because this cylinder is filled stock and not
        // an empty.
        Assert.False(filled.Success);
        foreach (var key in new[] { "p1-1", "QRP12" })
            Assert.True((await _f.RunAsync<ICtmProductionBatchService, CtmProductionCountersDto>(s => s.AddCylinderAsync(id, key, w.BranchId, "admin"))).Success);
        // A target of 1 is refused now that two cylinders are in the batch; raising it to 3 with
        // remarks is accepted.
        Assert.False((await svc(s => s.UpdateHeaderAsync(id, new CtmProductionHeaderUpdateDto { TargetQty = 1 }, w.BranchId, "admin"))).Success);
        Assert.True((await svc(s => s.UpdateHeaderAsync(id, new CtmProductionHeaderUpdateDto { TargetQty = 3, Remarks = "night" }, w.BranchId, "admin"))).Success);

        var dto = await _f.RunAsync<ICtmProductionBatchService, CtmProductionBatchDto?>(s => s.GetAsync(id, w.BranchId));
        // Each item's AddedOn is later than today's midnight, so it was stamped when the cylinder
        // was added.
        Assert.All(dto!.Items, x => Assert.True(x.AddedOn > DateTime.Today));
        var removed = await _f.RunAsync<ICtmProductionBatchService, CtmProductionCountersDto?>(s => s.RemoveItemAsync(id, dto.Items[1].Id, w.BranchId, "admin"));
        // Removing the second item leaves a completed quantity of 1.
        Assert.Equal(1, removed!.CompletedQty);

        var closed = await svc(s => s.CloseAsync(id, w.BranchId, "admin"));
        Assert.True(closed.Success, closed.Message);
        var after = await _f.RunAsync<ICtmProductionBatchService, CtmProductionBatchDto?>(s => s.GetAsync(id, w.BranchId));
        Assert.Equal(CtmProductionBatchStatus.Closed, after!.Status);
        // Closing the batch produces a stock-in with an STKIN- reference; c[0], still in the
        // batch, moves from EmptyReceipt to StockIn.
        Assert.StartsWith("STKIN-", after.StockInRefNo);
        Assert.Equal(CtmCylinderMovementStatus.StockIn, await _f.DbAsync(db => db.CtmCylinders.Where(x => x.CtmCylinderId == c[0]).Select(x => x.MovementStatus).SingleAsync()));
        // Searching closed batches with the text PROD finds only this batch; its reference appears
        // in the returned row and in the total count of 1.
        var (rows, total) = await _f.RunAsync<ICtmProductionBatchService, (List<CtmProductionBatchRowDto> Rows, int TotalCount)>(s => s.SearchAsync(w.BranchId, CtmProductionBatchStatus.Closed, "PROD", 1, 10));
        Assert.Equal(1, total);
        Assert.Equal(after.RefNo, rows[0].RefNo);
        Assert.Equal(1, await _f.RunAsync<ICtmProductionBatchService, int>(s => s.CountAsync(w.BranchId)));
    }
}
