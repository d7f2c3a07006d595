/*
 * End-to-end tests of the CTMS services against the shared ErpFactory database. Each test builds
 * its own data set through CtmsTestData.CreateAsync, with its own prefix and cylinder count. The
 * first test takes one load through delivery, the dispatch register, a delivery challan, a rate
 * repost, invoicing with a voucher, an empty-cylinder receipt that raises an exception row, and a
 * refill with a second item. It then checks each report against that history. The second test
 * covers the life of empty-receive drafts. Delivery by the drivers' app is simulated by writing
 * statuses through DbAsync, and every later step depends on the ones before it.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Interfaces.CTMS;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>CTMS flow: from a loaded vehicle to a billed invoice and the empties back, and the reports.</summary>
public class CtmsFlowTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _f;

    public CtmsFlowTests(ErpFactory f) => _f = f;

    [Fact]
    public async Task Delivered_load_is_billed_the_empties_come_back_and_the_reports_show_it()
    {
        // Prefix F1 with three cylinders: c[0] and c[1] are delivered below, and c[2] stays on the
        // vehicle.
        var w = await CtmsTestData.CreateAsync(_f, "F1", 3);
        var c = w.CylinderIds;
        var today = DateTime.Today;
        // A rate of 100 with an earlier effective date is saved first, so the later repost can
        // show the rate of 110 from today replacing it.
        await _f.RunAsync<ICtmPartyRateService, CtmSaveResultDto>(s => s.SaveRateAsync(new CtmPartyItemRateDto
            { LedgerId = w.CustomerId, ItemId = w.ItemId, Rate = 100, EffectiveDate = new DateTime(2026, 4, 1), IsActive = true }, w.BranchId, "admin"));
        // All three cylinders go onto one load in Loaded status; the returned Id is the load that
        // dispatch, the challan and the repost refer to.
        var load = await _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.SaveAsync(new CtmVehicleLoadEntryDto
        {
            VehicleId = w.VehicleId, LoadDate = today, DriverUserId = w.DriverId, Status = CtmVehicleLoadStatus.Loaded,
            Details = c.Select(x => new CtmVehicleLoadDetailDto { CylinderId = x }).ToList()
        }, w.BranchId, "admin"));
        var loadId = load.Id!.Value;

        // The drivers' app delivers two cylinders to the customer.
        await _f.DbAsync(async db =>
        {
            // Every load line except c[2] is marked as delivered to the customer, and the same two
            // cylinders are moved to the customer with a Sales movement.
            foreach (var d in await db.CtmVehicleLoadDetails.Where(x => x.CtmVehicleLoadId == loadId && x.CylinderId != c[2]).ToListAsync())
                (d.Status, d.DeliveredToLedgerId) = (CtmVehicleLoadDetailStatus.Delivered, w.CustomerId);
            foreach (var cyl in await db.CtmCylinders.Where(x => x.CtmCylinderId != c[2] && c.Contains(x.CtmCylinderId)).ToListAsync())
                (cyl.Status, cyl.MovementStatus, cyl.CurrentLedgerId) = (CtmCylinderStatus.WithParty, CtmCylinderMovementStatus.Sales, w.CustomerId);
            return await db.SaveChangesAsync();
        });

        // Dispatch register and DC.
        var group = Assert.Single(await _f.RunAsync<ICtmDispatchService, List<CtmDispatchGroupDto>>(s => s.GetDispatchGroupsAsync(w.BranchId, new CtmDispatchSearchDto())));
        // The single dispatch group counts the two delivered cylinders and has no DC yet.
        Assert.Equal((2, (long?)null), (group.CylinderCount, group.DcId));
        var dc = await _f.RunAsync<ICtmDispatchService, CtmDispatchDcResultDto>(s => s.CreateDcAsync(w.BranchId, loadId, w.CustomerId, "admin"));
        Assert.True(dc.Success, dc.Message);
        // A second DC for the same load and customer is refused.
        Assert.False((await _f.RunAsync<ICtmDispatchService, CtmDispatchDcResultDto>(s => s.CreateDcAsync(w.BranchId, loadId, w.CustomerId, "admin"))).Success);
        var summary = Assert.Single(await _f.RunAsync<ICtmDispatchService, List<CtmVehicleSummaryDto>>(s => s.GetVehicleSummariesAsync(w.BranchId)));
        // Loaded 3 and delivered 2 leave 3 - 2 = 1 remaining; no DC is pending because one was
        // just created, and 2 cylinders await billing.
        Assert.Equal((3, 2, 1, 0, 2), (summary.Loaded, summary.Delivered, summary.Remaining, summary.PendingDc, summary.PendingBilling));

        // A new rate from today is reposted onto the DC; a rate date in the future is refused.
        await _f.RunAsync<ICtmPartyRateService, CtmSaveResultDto>(s => s.SaveRateAsync(new CtmPartyItemRateDto
            { LedgerId = w.CustomerId, ItemId = w.ItemId, Rate = 110, EffectiveDate = today, IsActive = true }, w.BranchId, "admin"));
        // A repost dated tomorrow is refused, while the one dated today succeeds and picks up the
        // rate of 110.
        Assert.False((await _f.RunAsync<ICtmDispatchService, CtmDispatchDcResultDto>(s => s.RepostDcAsync(w.BranchId, loadId, w.CustomerId, today.AddDays(1), "new rate", "admin"))).Success);
        var repost = await _f.RunAsync<ICtmDispatchService, CtmDispatchDcResultDto>(s => s.RepostDcAsync(w.BranchId, loadId, w.CustomerId, today, "new rate", "admin"));
        Assert.True(repost.Success, repost.Message);

        // Billing: the DC is unbilled, then invoiced with its voucher.
        var unbilled = Assert.Single(await _f.RunAsync<ICtmBillingService, List<CtmInvoiceDcDto>>(s => s.GetUnbilledDcsAsync(w.BranchId)));
        // The grand total of 220 is 2 delivered cylinders at the reposted rate of 110, not 2 × 100
        // = 200, and there is no preparation error.
        Assert.Equal((dc.CtmTransactionId!.Value, 220m, (string?)null), (unbilled.CtmTransactionId, unbilled.GrandTotal, unbilled.PreparationError));
        // A default DateTime as the invoice date is refused.
        Assert.False((await _f.RunAsync<ICtmBillingService, CtmSaveResultDto>(s => s.GenerateInvoiceAsync(unbilled.CtmTransactionId, default, w.BranchId, "admin"))).Success);
        var invoice = await _f.RunAsync<ICtmBillingService, CtmSaveResultDto>(s => s.GenerateInvoiceAsync(unbilled.CtmTransactionId, today, w.BranchId, "admin"));
        Assert.True(invoice.Success, invoice.Message);
        var sale = await _f.DbAsync(db => db.SalesTransactions.Include(x => x.Items).Include(x => x.Voucher).SingleAsync(x => x.DeliveryChallanNo == dc.RefNo));
        // CGST and SGST are each 9% of 220, which is 19.8. That gives 19.8 + 19.8 = 39.6 of tax
        // and a net of 259.6, and the items add up to a quantity of 2.
        Assert.Equal((220m, 19.8m, 19.8m, 259.6m, 2), (sale.TaxableAmount, sale.CgstAmount, sale.SgstAmount, sale.NetAmount, (int)sale.Items.Sum(x => x.Quantity)));
        Assert.Equal((259.6m, 259.6m), (sale.Voucher!.TotalDebit, sale.Voucher.TotalCredit));
        Assert.Empty(await _f.RunAsync<ICtmBillingService, List<CtmInvoiceDcDto>>(s => s.GetUnbilledDcsAsync(w.BranchId)));
        var link = Assert.Single(await _f.RunAsync<ICtmBillingService, List<CtmInvoiceDcLinkDto>>(s => s.GetLinksAsync(w.BranchId)));
        Assert.Equal(sale.SalesTransactionId, link.SalesTransactionId);
        // After invoicing, the link can be neither voided nor restored, and the same DC cannot be
        // invoiced again.
        Assert.False((await _f.RunAsync<ICtmBillingService, CtmSaveResultDto>(s => s.VoidLinkAsync(link.CtmInvoiceDcLinkId, w.BranchId))).Success);
        Assert.False((await _f.RunAsync<ICtmBillingService, CtmSaveResultDto>(s => s.RestoreLinkAsync(link.CtmInvoiceDcLinkId, w.BranchId, "admin"))).Success);
        Assert.False((await _f.RunAsync<ICtmBillingService, CtmSaveResultDto>(s => s.GenerateInvoiceAsync(unbilled.CtmTransactionId, today, w.BranchId, "admin"))).Success);

        // Empty receive: one held cylinder comes back, one unknown number is raised for the office.
        Assert.Equal(2, (await _f.RunAsync<ICtmEmptyReceiveService, List<CtmEmptyHoldingDto>>(s => s.GetPartyHoldingAsync(w.BranchId, w.CustomerId))).Count);
        // The request mixes a held cylinder typed in lower case, a number not in the holding and a
        // blank key. The result counts one accepted and one not in list, so matching ignores case
        // and the blank key is counted in neither.
        CtmEmptyReceiveRequestDto Request(long ledgerId) => new()
            { LedgerId = ledgerId, Cylinders = new() { new() { Key = "f1-1" }, new() { Key = "ZZ-9" }, new() { Key = " " } } };
        var salesLedgerId = await _f.DbAsync(db => db.AccLedgers.Where(x => x.LedgerName == "Gas Sales F1").Select(x => x.AccLedgerId).SingleAsync());
        // Submitting the same keys against the gas sales ledger instead of the customer is
        // refused.
        Assert.False((await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptyReceiveResultDto>(s => s.SubmitAsync(Request(salesLedgerId), w.BranchId, w.DriverId, w.DriverName))).Success);
        var received = await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptyReceiveResultDto>(s => s.SubmitAsync(Request(w.CustomerId), w.BranchId, w.DriverId, w.DriverName));
        Assert.True(received.Success, received.Message);
        Assert.Equal((1, 1), (received.Accepted, received.NotInList));
        Assert.StartsWith("ECRIN-", received.RefNo);
        var c0 = await _f.DbAsync(db => db.CtmCylinders.SingleAsync(x => x.CtmCylinderId == c[0]));
        // c[0] is back at the store with an EmptyReceipt movement and no current ledger.
        Assert.Equal((CtmCylinderStatus.AtStore, CtmCylinderMovementStatus.EmptyReceipt, (long?)null), (c0.Status, c0.MovementStatus, c0.CurrentLedgerId));

        // The unknown number ZZ-9 is logged as an exception pending verification, and searching
        // for ZZ finds exactly that row, tied to this receipt's reference.
        var (exceptions, total) = await _f.RunAsync<ICtmEmptyReceiveService, (List<CtmEmptyExceptionRowDto> Rows, int TotalCount)>(s =>
            s.SearchExceptionsAsync(w.BranchId, CtmEmptyReceiveExceptionStatus.PendingVerification, "ZZ", 1, 10));
        Assert.Equal((1, received.RefNo), (total, exceptions[0].EcrinRefNo));
        // Rejecting the exception succeeds; moving the rejected exception on to Registered is then
        // refused.
        Assert.True((await _f.RunAsync<ICtmEmptyReceiveService, CtmSaveResultDto>(s => s.SetExceptionStatusAsync(exceptions[0].Id, w.BranchId, CtmEmptyReceiveExceptionStatus.Rejected, "admin", "not ours"))).Success);
        Assert.False((await _f.RunAsync<ICtmEmptyReceiveService, CtmSaveResultDto>(s => s.SetExceptionStatusAsync(exceptions[0].Id, w.BranchId, CtmEmptyReceiveExceptionStatus.Registered, "admin", ""))).Success);

        var ecrinId = await _f.DbAsync(db => db.CtmTransactions.Where(x => x.RefNo == received.RefNo).Select(x => x.CtmTransactionId).SingleAsync());
        var receipt = await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptyReceiptDetailDto?>(s => s.GetReceiptDetailAsync(ecrinId, w.BranchId));
        // The receipt detail lists only the accepted cylinder, under its stored name F1-1 although
        // it was keyed as f1-1.
        Assert.Equal(("Posted", $"KL01F1", "F1-1"), (receipt!.StatusName, receipt.TruckNo, Assert.Single(receipt.Lines).CylinderName));
        // The driver's summary for today counts one posted receipt.
        var day = await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptySummaryDto>(s => s.GetDriverSummaryAsync(w.BranchId, w.DriverId, w.DriverName, today, false));
        Assert.Equal(1, Assert.Single(day.Rows, x => x.Kind == "posted").Count);

        // The cylinder is refilled with another gas.
        var refill = await _f.RunAsync<ICtmTransactionService, CtmTransactionResultDto>(s => s.SaveAsync(new CtmTransactionEntryDto
        {
            RefDate = today, MoveType = CtmMoveType.StockIn, LedgerId = w.OwnerId,
            Details = { new CtmTransactionDetailDto { CylinderId = c[0], ItemId = w.Item2Id, CylinderQty = 1, BillingQty = 1 } }
        }, w.BranchId, "admin"));
        // The stock-in of c[0] with the second item is saved as a draft transaction and then
        // posted; the item change and the nitrogen balance checked below follow from this posting.
        await _f.RunAsync<ICtmTransactionService, CtmTransactionResultDto>(s => s.PostAsync(refill.CtmTransactionId!.Value, w.BranchId, "admin"));

        // Reports.
        var history = await _f.RunAsync<ICtmReportService, List<CtmCylinderHistoryDto>>(s => s.CylinderHistoryAsync(w.BranchId, c[0]));
        // The move types are sorted before comparing, so the report's own order does not matter:
        // c[0] has its refill, its sale and its return.
        Assert.Equal(new[] { CtmMoveType.StockIn, CtmMoveType.Sales, CtmMoveType.EmptyCylinderReturn }, history.Select(x => x.MoveType).OrderBy(x => x));
        // A window of one day holds the return posted later that day.
        var register = await _f.RunAsync<ICtmReportService, List<CtmMovementDto>>(s => s.MovementRegisterAsync(w.BranchId, today, today, CtmMoveType.EmptyCylinderReturn));
        Assert.Equal(received.RefNo, Assert.Single(register).RefNo);
        var reconciliation = await _f.RunAsync<ICtmReportService, List<CtmReconciliationDto>>(s => s.ReconciliationAsync(w.BranchId));
        var oxygen = Assert.Single(reconciliation, x => x.ItemId == w.ItemId);
        // Oxygen went out in 2 cylinders and 1 came back.
        Assert.Equal((2m, 1m), (oxygen.Outward, oxygen.Inward));
        // The refilled cylinder is the one nitrogen cylinder at the store.
        var nitrogen = Assert.Single(reconciliation, x => x.ItemId == w.Item2Id);
        Assert.Equal((1m, 1m), (nitrogen.Balance, nitrogen.OutstandingPerCylinder));
        var status = await _f.RunAsync<ICtmReportService, List<CtmCylinderDto>>(s => s.CurrentStatusAsync(w.BranchId, null, w.OwnerId));
        // The rows follow c[0], c[1], c[2]: refilled at the store, still with the customer, and
        // still on the vehicle.
        Assert.Equal(new[] { CtmCylinderStatus.AtStore, CtmCylinderStatus.WithParty, CtmCylinderStatus.InTransit }, status.Select(x => x.Status));
        Assert.Equal((CtmCylinderMovementStatus.Sales, (long?)w.CustomerId), (status[1].MovementStatus, status[1].CurrentLedgerId));
        // Filtering by the F1 prefix and the second item finds only c[0].
        var stocks = await _f.RunAsync<ICtmReportService, List<CtmCylinderDto>>(s => s.CylinderStocksAsync(w.BranchId, "F1", w.Item2Id));
        Assert.Equal(c[0], Assert.Single(stocks).CtmCylinderId);
        // Counting by owner leaves out cylinders from other data sets in the shared database; all
        // three of this owner's cylinders are listed.
        Assert.Equal(3, (await _f.RunAsync<ICtmReportService, List<CtmCylinderDto>>(s => s.TestDueAsync(w.BranchId, 0))).Count(x => x.OwnerLedgerId == w.OwnerId));
        var changes = await _f.RunAsync<ICtmReportService, List<IxneRex.Core.Entities.CTMS.CtmCylinderItemHistory>>(s => s.ItemChangeHistoryAsync(w.BranchId));
        // The one item change, from the first item to the second, comes from the refill of c[0],
        // and the count method agrees with it.
        Assert.Equal((w.ItemId, w.Item2Id), (Assert.Single(changes).OldItemId, changes[0].NewItemId));
        Assert.Equal(1, await _f.RunAsync<ICtmReportService, int>(s => s.ItemChangeHistoryCountAsync(w.BranchId)));
    }

    [Fact]
    public async Task Empty_receive_drafts_are_saved_listed_and_discarded()
    {
        // Prefix D1 with a single cylinder.
        var w = await CtmsTestData.CreateAsync(_f, "D1", 1);
        // save wraps SaveDraftAsync for this branch and driver, so each call below differs only in
        // its draft DTO.
        var save = (CtmEmptyDraftSaveDto dto) => _f.RunAsync<ICtmEmptyReceiveService, CtmSaveResultDto>(s => s.SaveDraftAsync(dto, w.BranchId, w.DriverId, w.DriverName));
        // A draft whose only line has a blank key is refused.
        Assert.False((await save(new CtmEmptyDraftSaveDto { LedgerId = w.CustomerId, Lines = { new() { Key = "  " } } })).Success);
        // D1-1 and d1-1 collapse into one line, as LineCount 1 below shows, so duplicate keys are
        // compared without regard to case.
        var draft = await save(new CtmEmptyDraftSaveDto { LedgerId = w.CustomerId, Lines = { new() { Key = "D1-1" }, new() { Key = "d1-1" } } });
        Assert.True(draft.Success, draft.Message);

        var mine = Assert.Single(await _f.RunAsync<ICtmEmptyReceiveService, List<CtmEmptyDraftRowDto>>(s => s.GetMyDraftsAsync(w.BranchId, w.DriverId, DateTime.Today)));
        Assert.Equal((draft.Id!.Value, 1, "Open"), (mine.DraftId, mine.LineCount, mine.StatusName));
        // Saving with a DraftId rewrites that draft's lines, so the detail then shows D1-1 and X7,
        // the key flagged NotInList.
        Assert.True((await save(new CtmEmptyDraftSaveDto { DraftId = mine.DraftId, LedgerId = w.CustomerId, Lines = { new() { Key = "D1-1" }, new() { Key = "X7", NotInList = true } } })).Success);
        var detail = await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptyDraftDetailDto?>(s => s.GetDraftAsync(mine.DraftId, w.BranchId, w.DriverId));
        Assert.Equal(new[] { "D1-1", "X7" }, detail!.Lines.Select(x => x.Key));

        // Deleting succeeds once, and a second delete of the same draft fails.
        Assert.True((await _f.RunAsync<ICtmEmptyReceiveService, CtmSaveResultDto>(s => s.DeleteDraftAsync(mine.DraftId, w.BranchId, w.DriverId))).Success);
        Assert.False((await _f.RunAsync<ICtmEmptyReceiveService, CtmSaveResultDto>(s => s.DeleteDraftAsync(mine.DraftId, w.BranchId, w.DriverId))).Success);
        // A submitted draft cannot be reopened.
        var next = (await save(new CtmEmptyDraftSaveDto { LedgerId = w.CustomerId, Lines = { new() { Key = "X8", NotInList = true } } })).Id!.Value;
        // Submitting with a DraftId consumes the draft: it can no longer be loaded, and the
        // driver's list with a null date is empty.
        Assert.True((await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptyReceiveResultDto>(s => s.SubmitAsync(
            new CtmEmptyReceiveRequestDto { DraftId = next, LedgerId = w.CustomerId, Cylinders = { new() { Key = "X8" } } }, w.BranchId, w.DriverId, w.DriverName))).Success);
        Assert.Null(await _f.RunAsync<ICtmEmptyReceiveService, CtmEmptyDraftDetailDto?>(s => s.GetDraftAsync(next, w.BranchId, w.DriverId)));
        Assert.Empty(await _f.RunAsync<ICtmEmptyReceiveService, List<CtmEmptyDraftRowDto>>(s => s.GetMyDraftsAsync(w.BranchId, w.DriverId, null)));
    }
}
