/*
 * Builds one CTMS data set, pushes a vehicle load, posted cylinder transactions, sales rows, a
 * production batch and an extra user into it, then checks each figure the owner dashboard reports
 * for that branch. Some state is saved through services, and some is written straight through
 * DbAsync to match what the drivers' app leaves. A final call for branch -1 checks the dashboard
 * of a branch that does not exist.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.DTOs.Owner;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.Sales;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Enums.Sales;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Core.Interfaces.Owner;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>Owner dashboard over the CTMS state the other jobs leave.</summary>
public class OwnerDashboardTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _f;

    public OwnerDashboardTests(ErpFactory f) => _f = f;

    [Fact]
    public async Task Dashboard_counts_posted_sales_deliveries_cylinders_production_and_drivers()
    {
        // The result supplies the branch, vehicle, driver, customer, owner, item and cylinder ids
        // used below; the dashboard later counts 4 cylinders in all.
        var w = await CtmsTestData.CreateAsync(_f, "O1", 4);
        var c = w.CylinderIds;
        // Loads c[0] and c[2]; these two lines become the driver's 2 assigned orders.
        var load = await _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.SaveAsync(new CtmVehicleLoadEntryDto
        {
            VehicleId = w.VehicleId, LoadDate = DateTime.Today, DriverUserId = w.DriverId, Status = CtmVehicleLoadStatus.Loaded,
            Details = { new() { CylinderId = c[0] }, new() { CylinderId = c[2] } }
        }, w.BranchId, "admin"));
        // The drivers' app has the load on the road and one cylinder delivered.
        await _f.DbAsync(async db =>
        {
            (await db.CtmVehicleLoads.SingleAsync(x => x.CtmVehicleLoadId == load.Id)).Status = CtmVehicleLoadStatus.InTransit;
            // c[0] is delivered to the customer and its cylinder is marked as with that party,
            // while c[2] stays on the load as out for delivery.
            var line = await db.CtmVehicleLoadDetails.SingleAsync(x => x.CtmVehicleLoadId == load.Id && x.CylinderId == c[0]);
            (line.Status, line.DeliveredToLedgerId) = (CtmVehicleLoadDetailStatus.Delivered, w.CustomerId);
            var cyl = await db.CtmCylinders.SingleAsync(x => x.CtmCylinderId == c[0]);
            (cyl.Status, cyl.MovementStatus, cyl.CurrentLedgerId) = (CtmCylinderStatus.WithParty, CtmCylinderMovementStatus.Sales, w.CustomerId);
            return await db.SaveChangesAsync();
        });
        // A cylinder sold and returned empty goes into today's production batch.
        foreach (var move in new[] { CtmMoveType.Sales, CtmMoveType.EmptyCylinderReturn })
        {
            // Each move is saved and then posted, and both the sale and the empty return use c[1].
            var saved = await _f.RunAsync<ICtmTransactionService, CtmTransactionResultDto>(s => s.SaveAsync(new CtmTransactionEntryDto
            {
                RefDate = DateTime.Today, MoveType = move, LedgerId = w.CustomerId,
                Details = { new() { CylinderId = c[1], ItemId = w.ItemId, CylinderQty = 1, BillingQty = 1, Rate = 100 } }
            }, w.BranchId, "admin"));
            Assert.True((await _f.RunAsync<ICtmTransactionService, CtmTransactionResultDto>(s => s.PostAsync(saved.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        }
        // Posted sales beside unposted ones, today and 40 days ago, and an accountant with a mobile number.
        await _f.DbAsync(async db =>
        {
            var today = DateOnly.FromDateTime(DateTime.Today);
            // The sales rows need a financial year, and one running from a year back to today
            // holds both sale dates.
            var year = db.AccFinancialYears.Add(new AccFinancialYear { BranchId = w.BranchId, Code = "FYO1", Name = "O1", FromDate = today.AddYears(-1), ToDate = today }).Entity;
            // Only posted rows count. Today's sales are S1's 100, and outstanding is S1 + S3 =
            // 300, owed by one customer.
            foreach (var (no, date, status, ledgerId, amount) in new[] { ("S1", today, SalesStatus.Posted, w.CustomerId, 100m),
                ("S2", today, SalesStatus.Saved, w.OwnerId, 50m), ("S3", today.AddDays(-40), SalesStatus.Posted, w.CustomerId, 200m),
                ("S4", today.AddDays(-40), SalesStatus.Draft, w.OwnerId, 70m) })
                db.SalesTransactions.Add(new SalesTransaction { BranchId = w.BranchId, FinancialYear = year, SalesNo = no, SalesDate = date,
                    CustomerLedgerId = ledgerId, Status = status, NetAmount = amount, BalanceAmount = amount });
            // The accountant has the USER role and a mobile number, and still must not be listed
            // as a driver.
            db.AdmUsers.Add(new AdmUser { BranchId = w.BranchId, RoleId = (await db.AdmRoles.SingleAsync(x => x.RoleCode == "USER")).RoleId,
                UserCode = "ACCO1", LoginName = "accountO1", FullName = "Accountant O1", MobileNo = "9111O1" });
            return await db.SaveChangesAsync();
        });
        // A target of 2 with one cylinder added gives 1 completed against 2.
        var batch = await _f.RunAsync<ICtmProductionBatchService, CtmSaveResultDto>(s => s.CreateAsync(new CtmProductionCreateDto { TargetQty = 2 }, w.BranchId, "admin"));
        await _f.RunAsync<ICtmProductionBatchService, CtmProductionCountersDto>(s => s.AddCylinderAsync(batch.Id!.Value, "O1-2", w.BranchId, "admin"));

        var dto = await _f.RunAsync<IOwnerDashboardService, OwnerDashboardDto>(s => s.GetDashboardAsync(w.BranchId, "Owner"));
        Assert.Equal((100m, 1, 300m, 1), (dto.Kpis.SalesToday, dto.Kpis.SalesInvoicesToday, dto.Kpis.OutstandingTotal, dto.Kpis.OutstandingCustomers));
        Assert.Equal((1, 1, 0, 1), (dto.Deliveries.Total, dto.Deliveries.Pending, dto.Deliveries.Completed, dto.Deliveries.CylindersDelivered));
        // The loaded cylinder is out for delivery, not in store.
        var cyls = dto.Cylinders;
        Assert.Equal((4, 1, 1, 1, 1), (cyls.Total, cyls.FilledStockIn, cyls.EcrIn, cyls.WithParty, cyls.OutForDelivery));
        Assert.Equal((2, 1, 1, 1), (dto.Production.Target, dto.Production.Completed, dto.Production.ActiveBatches, dto.Production.PendingBatches));
        // Only the DRIVER user is a driver, not the accountant.
        var driver = Assert.Single(dto.Drivers);
        Assert.Equal((w.DriverId, "OnDelivery", 2, 1), (driver.UserId, driver.Status, driver.AssignedOrders, driver.DeliveredOrders));
        // Alerts come in a fixed order. Only S3, posted 40 days ago, counts as overdue, which
        // gives the "1 invoices" detail.
        Assert.Equal(new[] { "ProductionPending", "LowStock", "OverdueOutstanding" }, dto.Alerts.Select(x => x.Type));
        Assert.StartsWith("1 invoices", dto.Alerts[2].Detail);

        // An unknown branch gives an empty dashboard whose only alert is the empty store.
        var none = await _f.RunAsync<IOwnerDashboardService, OwnerDashboardDto>(s => s.GetDashboardAsync(-1, "Owner"));
        // An unknown branch has no name, so BranchName comes back empty.
        Assert.Equal(("", 0, 0), (none.BranchName, none.Cylinders.Total, none.Deliveries.Total));
        Assert.Equal("LowStock", Assert.Single(none.Alerts).Type);
    }
}
