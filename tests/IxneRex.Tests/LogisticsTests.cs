/*
 * Integration tests for the logistics services: settings, masters, inward, outward and import
 * cargo, containers, shipments, charges and tracking history. Each call resolves a service through
 * the shared ErpFactory with RunAsync<TService, TResult>, and results are checked either through
 * the services or directly through DbAsync. The private helpers build the records the tests need,
 * each saved in the HO branch as the same user. Tests that expect generated numbers first call
 * SettingsAsync with auto numbering on, because the numbering mode is read from the branch's
 * settings row. MasterAsync runs one fixed save, search, count, read and delete sequence for each
 * master service through delegates.
 */
using IxneRex.Core.DTOs.Logistics;
using IxneRex.Core.Entities.Logistics;
using IxneRex.Core.Enums.Logistics;
using IxneRex.Core.Interfaces.Logistics;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

public class LogisticsTests : IClassFixture<ErpFactory>
{
    /// <summary>
    /// Passed as the acting user to every save and status change.
    /// </summary>
    private const string User = "admin";
    private readonly ErpFactory _factory;

    public LogisticsTests(ErpFactory factory) => _factory = factory;

    /// <summary>
    /// Every test works in the seeded branch with code HO; FirstAsync throws if it is missing.
    /// </summary>
    private Task<long> BranchAsync() =>
        _factory.DbAsync(db => db.AdmBranches.Where(b => b.BranchCode == "HO").Select(b => b.BranchId).FirstAsync());

    // No logistics job creates ledgers: they go in through the DbContext.
    private Task<long> LedgerAsync(long branchId) => InventoryTestData.LedgerAsync(_factory, branchId);

    /// <summary>
    /// The save result is discarded; the tests only need the branch's numbering mode set.
    /// </summary>
    private Task SettingsAsync(long branchId, bool autoNumbers) =>
        _factory.RunAsync<ILogisticsConfigurationService, (bool, string)>(s =>
            s.SaveAsync(new LogisticsConfigurationDto { AutoGenerateNumbers = autoNumbers }, branchId, User));

    private async Task<long> InwardAsync(long branchId)
    {
        // " Tiles " has surrounding spaces so the read-back can show the description is trimmed.
        var dto = new LogisticsInwardCargoDto
        {
            CustomerLedgerId = await LedgerAsync(branchId), Destination = "Dubai", TransportMode = TransportMode.Sea,
            Details =
            {
                new LogisticsInwardCargoDetailDto { LineNo = 1, CargoDescription = " Tiles ", NumberOfPackages = 10 },
                new LogisticsInwardCargoDetailDto { LineNo = 2, CargoDescription = "Pipes", NumberOfPackages = 4 }
            }
        };
        // The service returns the saved id, which the other helpers and tests use to read the
        // record back.
        var saved = await _factory.RunAsync<ILogisticsInwardCargoService, (bool Success, string Message, long SavedId)>(s =>
            s.SaveAsync(dto, branchId, User));
        Assert.True(saved.Success);
        return saved.SavedId;
    }

    private async Task<long> ContainerAsync(long branchId)
    {
        // "CN" plus the first 9 hex digits of a new GUID gives a fresh number on each call, which
        // keeps clear of the per-branch duplicate refusal tested below.
        var number = "CN" + Guid.NewGuid().ToString("N")[..9];
        // The container save returns no id, so the id is looked up afterwards by the unique
        // number.
        await _factory.RunAsync<ILogisticsContainerService, (bool, string)>(s =>
            s.SaveAsync(new LogisticsContainerDto { ContainerNumber = number }, branchId, User));
        return await _factory.DbAsync(db =>
            db.LogisticsContainers.Where(c => c.ContainerNumber == number).Select(c => c.LogisticsContainerId).FirstAsync());
    }

    /// <summary>
    /// params allows zero containers, and several tests pass none; each seal number is "S" plus the
    /// container id.
    /// </summary>
    private Task<(bool Success, string Message, long SavedId)> ShipmentAsync(long branchId, string destination, params long[] containerIds) =>
        _factory.RunAsync<ILogisticsShipmentService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(new LogisticsShipmentDto
        {
            Destination = destination,
            Containers = containerIds.Select(id => new LogisticsShipmentContainerDto { LogisticsContainerId = id, SealNo = "S" + id }).ToList()
        }, branchId, User));

    private async Task<long> OutwardAsync(long branchId, string destination)
    {
        // An outward cargo with no detail lines, used only as a parent for charges and tracking.
        var dto = new LogisticsOutwardCargoDto { CustomerLedgerId = await LedgerAsync(branchId), Destination = destination };
        return (await _factory.RunAsync<ILogisticsOutwardCargoService, (bool Success, string Message, long SavedId)>(s =>
            s.SaveAsync(dto, branchId, User))).SavedId;
    }

    /// <summary>
    /// The number passed in is stored as typed only when auto numbering is off; with it on, "TYPED"
    /// still comes back as an IMC- number.
    /// </summary>
    private Task<(bool Success, string Message, long SavedId)> ImportAsync(long branchId, long ledgerId, string number) =>
        _factory.RunAsync<ILogisticsImportCargoService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(new LogisticsImportCargoDto
        {
            ImportCargoNo = number, ImporterLedgerId = ledgerId, Origin = "Shanghai", Destination = "Chennai",
            Details = { new LogisticsImportCargoDetailDto { LineNo = 1, CargoDescription = "Motors" } }
        }, branchId, User));

    [Fact]
    public async Task Settings_are_one_row_per_branch_and_an_inactive_row_is_reused()
    {
        var branchId = await BranchAsync();
        // Remarks " Port " is stored trimmed, as the read below shows.
        await _factory.RunAsync<ILogisticsConfigurationService, (bool, string)>(s => s.SaveAsync(
            new LogisticsConfigurationDto { AutoGenerateNumbers = false, RequireContainerForSea = true, Remarks = " Port " }, branchId, User));

        var read = await _factory.RunAsync<ILogisticsConfigurationService, LogisticsConfigurationDto?>(s => s.GetAsync(branchId));
        Assert.False(read!.AutoGenerateNumbers);
        Assert.True(read.RequireContainerForSea);
        Assert.Equal("Port", read.Remarks);

        // A row switched off reads as none; saving again turns the same row back on.
        await _factory.DbAsync(db => db.LogisticsConfigurations.ExecuteUpdateAsync(u => u.SetProperty(c => c.IsActive, false)));
        Assert.Null(await _factory.RunAsync<ILogisticsConfigurationService, LogisticsConfigurationDto?>(s => s.GetAsync(branchId)));
        // Saving with the row inactive reactivates it instead of adding a second row.
        await SettingsAsync(branchId, true);
        Assert.True((await _factory.RunAsync<ILogisticsConfigurationService, LogisticsConfigurationDto?>(s => s.GetAsync(branchId)))!.AutoGenerateNumbers);
        // One row for the branch shows the inactive row was reused.
        Assert.Equal(1, await _factory.DbAsync(db => db.LogisticsConfigurations.CountAsync(c => c.BranchId == branchId)));
    }

    /// <summary>
    /// A generic round trip: save, find exactly one match for the term, count 1, read by id,
    /// delete, fail a second delete, then read null and count 0. The term must match only the row
    /// just saved, and because the row is deleted at the end, a repeat run starts again from zero
    /// matches.
    /// </summary>
    private async Task MasterAsync<TService, TDto>(string term, Func<TDto, long> idOf,
        Func<TService, Task<(bool Success, string Message)>> save,
        Func<TService, string, Task<List<TDto>>> search, Func<TService, string, Task<int>> count,
        Func<TService, long, Task<TDto?>> get, Func<TService, long, Task<(bool Success, string Message)>> delete)
        where TService : notnull
    {
        // RunAsync infers the service and result types from the save delegate.
        Assert.True((await _factory.RunAsync(save)).Success);
        // Assert.Single fails if any other row in the branch also matches the term.
        var found = Assert.Single(await _factory.RunAsync<TService, List<TDto>>(s => search(s, term)));
        Assert.Equal(1, await _factory.RunAsync<TService, int>(s => count(s, term)));
        Assert.NotNull(await _factory.RunAsync<TService, TDto?>(s => get(s, idOf(found))));

        Assert.True((await _factory.RunAsync<TService, (bool Success, string Message)>(s => delete(s, idOf(found)))).Success);
        // A second delete of the same row finds nothing to delete.
        Assert.False((await _factory.RunAsync<TService, (bool Success, string Message)>(s => delete(s, idOf(found)))).Success);
        Assert.Null(await _factory.RunAsync<TService, TDto?>(s => get(s, idOf(found))));
        Assert.Equal(0, await _factory.RunAsync<TService, int>(s => count(s, term)));
    }

    [Fact]
    public async Task Masters_are_saved_searched_counted_read_and_deleted_once()
    {
        var b = await BranchAsync();
        // Each master search uses page 1 with a page size of 10.
        await MasterAsync<ILogisticsDestinationService, LogisticsDestinationDto>("Jebel", d => d.Id,
            s => s.SaveAsync(new() { DestinationCode = "JEA", DestinationName = " Jebel Ali " }, b, User),
            (s, t) => s.SearchAsync(b, t, 1, 10), (s, t) => s.CountAsync(b, t), (s, id) => s.GetAsync(id, b), (s, id) => s.DeleteAsync(id, b));
        await MasterAsync<ILogisticsVesselService, LogisticsVesselDto>("Ever", d => d.Id,
            s => s.SaveAsync(new() { VesselName = "Ever Given", ImoNumber = "9811000" }, b, User),
            (s, t) => s.SearchAsync(b, t, 1, 10), (s, t) => s.CountAsync(b, t), (s, id) => s.GetAsync(id, b), (s, id) => s.DeleteAsync(id, b));
        await MasterAsync<ILogisticsShippingLineService, LogisticsShippingLineDto>("MSK", d => d.Id,
            s => s.SaveAsync(new() { ShippingLineName = "Maritime Lines", ShippingLineCode = "MSK" }, b, User),
            (s, t) => s.SearchAsync(b, t, 1, 10), (s, t) => s.CountAsync(b, t), (s, id) => s.GetAsync(id, b), (s, id) => s.DeleteAsync(id, b));
        // A freight rate is found by its destination text.
        await MasterAsync<ILogisticsFreightRateService, LogisticsFreightRateDto>("Colombo", d => d.Id,
            s => s.SaveAsync(new() { Destination = "Colombo", Rate = 45m, Currency = "USD", EffectiveFrom = new DateOnly(2025, 4, 1) }, b, User),
            (s, t) => s.SearchAsync(b, t, 1, 10), (s, t) => s.CountAsync(b, t), (s, id) => s.GetAsync(id, b), (s, id) => s.DeleteAsync(id, b));
        await MasterAsync<ILogisticsContainerService, LogisticsContainerDto>("MSKU1234565", d => d.Id,
            s => s.SaveAsync(new() { ContainerNumber = "MSKU1234565", ContainerType = ContainerType.FortyFt }, b, User),
            (s, t) => s.SearchAsync(b, t, 1, 10), (s, t) => s.CountAsync(b, t), (s, id) => s.GetAsync(id, b), (s, id) => s.DeleteAsync(id, b));
    }

    [Fact]
    public async Task A_duplicate_container_number_in_a_branch_is_refused()
    {
        var b = await BranchAsync();
        // The same DTO is saved twice, so both saves carry the same number.
        var dto = new LogisticsContainerDto { ContainerNumber = "TGHU7654321" };
        await _factory.RunAsync<ILogisticsContainerService, (bool, string)>(s => s.SaveAsync(dto, b, User));
        // The second save is refused by the database's uniqueness check as a DbUpdateException,
        // not by a failure tuple from the service.
        await Assert.ThrowsAnyAsync<DbUpdateException>(() =>
            _factory.RunAsync<ILogisticsContainerService, (bool, string)>(s => s.SaveAsync(dto, b, User)));
        // Only the first save left a row.
        Assert.Equal(1, await _factory.DbAsync(db => db.LogisticsContainers.CountAsync(c => c.ContainerNumber == "TGHU7654321")));
    }

    [Fact]
    public async Task Inward_cargo_is_numbered_from_the_INC_series_and_a_status_change_is_tracked()
    {
        var b = await BranchAsync();
        // Auto numbering must be on before the save, or no INC- number is generated.
        await SettingsAsync(b, true);
        var id = await InwardAsync(b);

        var read = await _factory.RunAsync<ILogisticsInwardCargoService, LogisticsInwardCargoDto?>(s => s.GetAsync(id, b));
        Assert.Matches(@"^INC-\d{6}$", read!.InwardCargoNo);
        Assert.Equal(CargoStatus.Draft, read.Status);
        // Details are ordered by LineNo, and " Tiles " comes back trimmed.
        Assert.Equal(new[] { "Tiles", "Pipes" }, read.Details.OrderBy(d => d.LineNo).Select(d => d.CargoDescription));

        var updated = await _factory.RunAsync<ILogisticsInwardCargoService, (bool Success, string Message)>(s =>
            s.UpdateStatusAsync(id, CargoStatus.Received, b, User));
        Assert.True(updated.Success);
        Assert.Equal(CargoStatus.Received, (await _factory.RunAsync<ILogisticsInwardCargoService, LogisticsInwardCargoDto?>(s => s.GetAsync(id, b)))!.Status);
        // SingleAsync shows that creating the cargo wrote no tracking row and the status change
        // wrote exactly one.
        Assert.Equal("Received", await _factory.DbAsync(db =>
            db.LogisticsTrackingEvents.Where(t => t.LogisticsInwardCargoId == id).Select(t => t.Status).SingleAsync()));
    }

    [Fact]
    public async Task A_status_change_for_a_missing_inward_cargo_is_refused_and_not_tracked()
    {
        var b = await BranchAsync();
        // The table-wide count before and after shows that nothing was written anywhere.
        var before = await _factory.DbAsync(db => db.LogisticsTrackingEvents.CountAsync());
        var result = await _factory.RunAsync<ILogisticsInwardCargoService, (bool Success, string Message)>(s =>
            s.UpdateStatusAsync(987654, CargoStatus.Received, b, User));
        // Tuples compare element-wise, so both the flag and the exact message are checked.
        Assert.Equal((false, "Inward cargo not found."), result);
        Assert.Equal(before, await _factory.DbAsync(db => db.LogisticsTrackingEvents.CountAsync()));
    }

    [Fact]
    public async Task Outward_cargo_is_numbered_and_an_edit_keeps_its_number_and_status()
    {
        var b = await BranchAsync();
        await SettingsAsync(b, true);
        var dto = new LogisticsOutwardCargoDto
        {
            CustomerLedgerId = await LedgerAsync(b), Destination = "Jeddah",
            Details = { new LogisticsOutwardCargoDetailDto { LineNo = 5, CargoDescription = "Rice" } }
        };
        var saved = await _factory.RunAsync<ILogisticsOutwardCargoService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(dto, b, User));
        var read = await _factory.RunAsync<ILogisticsOutwardCargoService, LogisticsOutwardCargoDto?>(s => s.GetAsync(saved.SavedId, b));
        Assert.Matches(@"^OGC-\d{6}$", read!.OutwardCargoNo);

        // The edit tries to overwrite the number and the status and adds an unnumbered line.
        read.OutwardCargoNo = "TYPED";
        read.Status = CargoStatus.Dispatched;
        read.Details.Add(new LogisticsOutwardCargoDetailDto { CargoDescription = "Sugar" });
        await _factory.RunAsync<ILogisticsOutwardCargoService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(read, b, User));
        var edited = await _factory.RunAsync<ILogisticsOutwardCargoService, LogisticsOutwardCargoDto?>(s => s.GetAsync(saved.SavedId, b));
        // The typed "TYPED" is ignored and the generated number stays.
        Assert.Matches(@"^OGC-\d{6}$", edited!.OutwardCargoNo);
        // The status stays Draft; Dispatched sent through an edit is not applied.
        Assert.Equal(CargoStatus.Draft, edited.Status);
        // Lines are renumbered on save: the original LineNo 5 and the new line's 0 come back as 1
        // and 2.
        Assert.Equal(new[] { 1, 2 }, edited.Details.Select(d => d.LineNo).Order());

        // An edit of an outward cargo that doesn't exist is refused.
        read.Id = 987654;
        // Editing an unknown id throws instead of returning a failure tuple.
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            _factory.RunAsync<ILogisticsOutwardCargoService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(read, b, User)));
    }

    [Fact]
    public async Task Import_cargo_is_numbered_and_its_status_changes()
    {
        var b = await BranchAsync();
        await SettingsAsync(b, true);
        // The save still succeeds even though a number was typed while auto numbering is on.
        var saved = await ImportAsync(b, await LedgerAsync(b), "TYPED");
        Assert.True(saved.Success);

        var updated = await _factory.RunAsync<ILogisticsImportCargoService, (bool Success, string Message)>(s =>
            s.UpdateStatusAsync(saved.SavedId, ImportCargoStatus.Arrived, b, User));
        Assert.True(updated.Success);
        var read = await _factory.RunAsync<ILogisticsImportCargoService, LogisticsImportCargoDto?>(s => s.GetAsync(saved.SavedId, b));
        Assert.Matches(@"^IMC-\d{6}$", read!.ImportCargoNo);
        Assert.Equal(ImportCargoStatus.Arrived, read.Status);
        // The one detail line survives the status change.
        Assert.Single(read.Details);
    }

    [Fact]
    public async Task A_typed_import_cargo_number_already_used_is_refused()
    {
        var b = await BranchAsync();
        // Auto numbering off, so the typed numbers are kept.
        await SettingsAsync(b, false);
        var ledgerId = await LedgerAsync(b);
        // " IMP-77 " is stored trimmed, so the later "IMP-77" collides with it.
        Assert.True((await ImportAsync(b, ledgerId, " IMP-77 ")).Success);
        // The collision is refused by the database as a DbUpdateException.
        await Assert.ThrowsAnyAsync<DbUpdateException>(() => ImportAsync(b, ledgerId, "IMP-77"));
    }

    [Fact]
    public async Task A_shipment_carries_its_containers_and_changes_status()
    {
        var b = await BranchAsync();
        await SettingsAsync(b, true);
        // Two fresh containers, each with its own unique number.
        long first = await ContainerAsync(b), second = await ContainerAsync(b);
        var saved = await ShipmentAsync(b, "Rotterdam", first, second);

        var read = await _factory.RunAsync<ILogisticsShipmentService, LogisticsShipmentDto?>(s => s.GetAsync(saved.SavedId, b));
        Assert.Matches(@"^SHP-\d{6}$", read!.ShipmentNo);
        Assert.Equal(ShipmentStatus.Planning, read.Status);
        // Reading the shipment fills in each container's number from the container record.
        Assert.Equal(2, read.Containers.Count(c => c.ContainerNumber != null));

        // Removing a container from the DTO and saving again drops it from the shipment.
        read.Containers.RemoveAll(c => c.LogisticsContainerId == first);
        await _factory.RunAsync<ILogisticsShipmentService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(read, b, User));
        Assert.True((await _factory.RunAsync<ILogisticsShipmentService, (bool Success, string Message)>(s =>
            s.UpdateStatusAsync(saved.SavedId, ShipmentStatus.Confirmed, b, User))).Success);
        var edited = await _factory.RunAsync<ILogisticsShipmentService, LogisticsShipmentDto?>(s => s.GetAsync(saved.SavedId, b));
        // Only the second container is left after the edit.
        Assert.Equal(second, Assert.Single(edited!.Containers).LogisticsContainerId);
        Assert.Equal(ShipmentStatus.Confirmed, edited.Status);
    }

    [Fact]
    public async Task A_shipment_with_a_container_that_does_not_exist_is_not_written()
    {
        var b = await BranchAsync();
        await SettingsAsync(b, true);
        // Container id 987654 has no row, so the insert fails as a DbUpdateException.
        await Assert.ThrowsAnyAsync<DbUpdateException>(() => ShipmentAsync(b, "Nowhere", 987654));
        // No shipment row is left behind by the failed insert.
        Assert.False(await _factory.DbAsync(db => db.LogisticsShipments.AnyAsync(s => s.Destination == "Nowhere")));
    }

    [Fact]
    public async Task Charges_are_listed_against_their_shipment_or_outward_cargo_and_deleted_once()
    {
        var b = await BranchAsync();
        await SettingsAsync(b, true);
        // A shipment with no containers, used only as a charge and tracking parent.
        var shipmentId = (await ShipmentAsync(b, "Hamburg")).SavedId;
        var outwardId = await OutwardAsync(b, "Hamburg");

        // A local helper that saves one charge in the test branch.
        Task<(bool Success, string Message, long SavedId)> Charge(LogisticsChargeDto dto) =>
            _factory.RunAsync<ILogisticsChargeService, (bool Success, string Message, long SavedId)>(s => s.SaveAsync(dto, b, User));
        // " THC " is stored trimmed, and the charge is tied to the shipment only.
        var onShipment = await Charge(new() { ChargeType = ChargeType.PortCharges, ChargeName = " THC ", Amount = 120m, IsCost = true, LogisticsShipmentId = shipmentId });
        await Charge(new() { ChargeType = ChargeType.FreightRevenue, ChargeName = "Freight", Amount = 900m, IsRevenue = true, LogisticsOutwardCargoId = outwardId });

        // Each charge lists only under the parent it was saved against.
        Assert.Equal("THC", Assert.Single(await _factory.RunAsync<ILogisticsChargeService, List<LogisticsChargeDto>>(s => s.GetByShipmentAsync(shipmentId, b))).ChargeName);
        Assert.Equal(900m, Assert.Single(await _factory.RunAsync<ILogisticsChargeService, List<LogisticsChargeDto>>(s => s.GetByOutwardCargoAsync(outwardId, b))).Amount);

        // Deleting the shipment charge leaves its list empty.
        Assert.True((await _factory.RunAsync<ILogisticsChargeService, (bool Success, string Message)>(s => s.DeleteAsync(onShipment.SavedId, b))).Success);
        Assert.Empty(await _factory.RunAsync<ILogisticsChargeService, List<LogisticsChargeDto>>(s => s.GetByShipmentAsync(shipmentId, b)));
        // A charge already deleted is not found again.
        Assert.Equal((false, "Charge not found."), await _factory.RunAsync<ILogisticsChargeService, (bool Success, string Message)>(s => s.DeleteAsync(onShipment.SavedId, b)));
    }

    [Fact]
    public async Task Tracking_history_lists_each_records_status_changes_within_its_branch()
    {
        var b = await BranchAsync();
        await SettingsAsync(b, true);
        var inwardId = await InwardAsync(b);
        // An empty import number with auto numbering on still gets a generated number.
        var importId = (await ImportAsync(b, await LedgerAsync(b), "")).SavedId;
        var shipmentId = (await ShipmentAsync(b, "Singapore")).SavedId;
        var outwardId = await OutwardAsync(b, "Singapore");
        // No job writes outward cargo history: that row goes in through the DbContext.
        await _factory.DbAsync(db =>
        {
            // The row is tied to the outward cargo only, with a location the search below can
            // find.
            db.LogisticsTrackingEvents.Add(new LogisticsTracking
            {
                BranchId = b, EventDate = DateTime.UtcNow, Status = "Dispatched", Location = "Quay 7", LogisticsOutwardCargoId = outwardId
            });
            return db.SaveChangesAsync();
        });
        // Each status change writes one tracking row for its record.
        await _factory.RunAsync<ILogisticsInwardCargoService, (bool Success, string Message)>(s => s.UpdateStatusAsync(inwardId, CargoStatus.Received, b, User));
        await _factory.RunAsync<ILogisticsImportCargoService, (bool Success, string Message)>(s => s.UpdateStatusAsync(importId, ImportCargoStatus.Cleared, b, User));
        // Two shipment changes, Confirmed then InTransit, so the shipment gets two tracking rows.
        foreach (var status in new[] { ShipmentStatus.Confirmed, ShipmentStatus.InTransit })
            await _factory.RunAsync<ILogisticsShipmentService, (bool Success, string Message)>(s => s.UpdateStatusAsync(shipmentId, status, b, User));

        // A local helper that runs one job against the tracking service.
        var tracking = (Func<ILogisticsTrackingService, Task<List<LogisticsTrackingDto>>> job) => _factory.RunAsync(job);
        Assert.Equal("Received", Assert.Single(await tracking(s => s.GetByInwardCargoAsync(inwardId, b))).Status);
        Assert.Equal("Cleared", Assert.Single(await tracking(s => s.GetByImportCargoAsync(importId, b))).Status);
        // Shipment history lists the newest change first, so InTransit comes before Confirmed.
        Assert.Equal(new[] { "InTransit", "Confirmed" }, (await tracking(s => s.GetByShipmentAsync(shipmentId, b))).Select(t => t.Status));
        // The search matches on status text; Contains is used because rows from other tests may
        // match too.
        Assert.Contains(await tracking(s => s.SearchAsync(b, "InTransit", 1, 50)), t => t.LogisticsShipmentId == shipmentId);
        Assert.Equal("Quay 7", Assert.Single(await tracking(s => s.GetByOutwardCargoAsync(outwardId, b))).Location);
        // The search also matches the location text and finds the manually added outward row.
        Assert.Equal(outwardId, Assert.Single(await tracking(s => s.SearchAsync(b, "Quay 7", 1, 50))).LogisticsOutwardCargoId);

        // Another branch's id reads none of this branch's history.
        Assert.Empty(await tracking(s => s.GetByShipmentAsync(shipmentId, b + 1000)));
    }
}
