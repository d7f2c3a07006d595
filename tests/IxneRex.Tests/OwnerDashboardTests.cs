using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.DTOs.Owner;
using IxneRex.Core.Enums.CTMS;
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
    public async Task Dashboard_counts_deliveries_cylinders_production_and_drivers()
    {
        var w = await CtmsTestData.CreateAsync(_f, "O1", 4);
        var c = w.CylinderIds;
        var load = await _f.RunAsync<ICtmVehicleLoadService, CtmSaveResultDto>(s => s.SaveAsync(new CtmVehicleLoadEntryDto
        {
            VehicleId = w.VehicleId, LoadDate = DateTime.Today, DriverUserId = w.DriverId, Status = CtmVehicleLoadStatus.Loaded,
            Details = { new() { CylinderId = c[0] }, new() { CylinderId = c[2] } }
        }, w.BranchId, "admin"));
        // The drivers' app has the load on the road and one cylinder delivered.
        await _f.DbAsync(async db =>
        {
            (await db.CtmVehicleLoads.SingleAsync(x => x.CtmVehicleLoadId == load.Id)).Status = CtmVehicleLoadStatus.InTransit;
            var line = await db.CtmVehicleLoadDetails.SingleAsync(x => x.CtmVehicleLoadId == load.Id && x.CylinderId == c[0]);
            (line.Status, line.DeliveredToLedgerId) = (CtmVehicleLoadDetailStatus.Delivered, w.CustomerId);
            var cyl = await db.CtmCylinders.SingleAsync(x => x.CtmCylinderId == c[0]);
            (cyl.Status, cyl.MovementStatus, cyl.CurrentLedgerId) = (CtmCylinderStatus.WithParty, CtmCylinderMovementStatus.Sales, w.CustomerId);
            return await db.SaveChangesAsync();
        });
        // A cylinder sold and returned empty goes into today's production batch.
        foreach (var move in new[] { CtmMoveType.Sales, CtmMoveType.EmptyCylinderReturn })
        {
            var saved = await _f.RunAsync<ICtmTransactionService, CtmTransactionResultDto>(s => s.SaveAsync(new CtmTransactionEntryDto
            {
                RefDate = DateTime.Today, MoveType = move, LedgerId = w.CustomerId,
                Details = { new() { CylinderId = c[1], ItemId = w.ItemId, CylinderQty = 1, BillingQty = 1, Rate = 100 } }
            }, w.BranchId, "admin"));
            Assert.True((await _f.RunAsync<ICtmTransactionService, CtmTransactionResultDto>(s => s.PostAsync(saved.CtmTransactionId!.Value, w.BranchId, "admin"))).Success);
        }
        var batch = await _f.RunAsync<ICtmProductionBatchService, CtmSaveResultDto>(s => s.CreateAsync(new CtmProductionCreateDto { TargetQty = 2 }, w.BranchId, "admin"));
        await _f.RunAsync<ICtmProductionBatchService, CtmProductionCountersDto>(s => s.AddCylinderAsync(batch.Id!.Value, "O1-2", w.BranchId, "admin"));

        var dto = await _f.RunAsync<IOwnerDashboardService, OwnerDashboardDto>(s => s.GetDashboardAsync(w.BranchId, "Owner"));
        Assert.Equal((1, 1, 0, 1), (dto.Deliveries.Total, dto.Deliveries.Pending, dto.Deliveries.Completed, dto.Deliveries.CylindersDelivered));
        var cyls = dto.Cylinders;
        Assert.Equal((4, 2, 1, 1, 1), (cyls.Total, cyls.FilledStockIn, cyls.EcrIn, cyls.WithParty, cyls.OutForDelivery));
        Assert.Equal((2, 1, 1, 1), (dto.Production.Target, dto.Production.Completed, dto.Production.ActiveBatches, dto.Production.PendingBatches));
        var driver = Assert.Single(dto.Drivers, x => x.UserId == w.DriverId);
        Assert.Equal(("OnDelivery", 2, 1), (driver.Status, driver.AssignedOrders, driver.DeliveredOrders));
        Assert.Equal(new[] { "ProductionPending", "LowStock" }, dto.Alerts.Select(x => x.Type));

        // An unknown branch gives an empty dashboard whose only alert is the empty store.
        var none = await _f.RunAsync<IOwnerDashboardService, OwnerDashboardDto>(s => s.GetDashboardAsync(-1, "Owner"));
        Assert.Equal(("", 0, 0), (none.BranchName, none.Cylinders.Total, none.Deliveries.Total));
        Assert.Equal("LowStock", Assert.Single(none.Alerts).Type);
    }
}
