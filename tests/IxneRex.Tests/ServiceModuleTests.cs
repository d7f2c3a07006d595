/*
 * Exercises the service-repair module through its services from the program's container, against
 * one SQLite database that every test in this class shares through the ErpFactory fixture. Each
 * call goes through RunAsync, so each save or read runs in a new scope with its own DbContext and
 * sees only what earlier calls have already saved. SetupAsync adds the accounts and inventory rows
 * the module depends on the first time it runs and only looks up their ids after that. The tests
 * then chain intake, job card, approval, billing and delivery, and check results, messages, and
 * dashboard and report figures. Rows left by other tests stay in the shared database, so tests
 * compare figures read before a step or search by names and serials no other test uses.
 */
using IxneRex.Core.Constants.Service;
using IxneRex.Core.DTOs.Service;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Service;
using IxneRex.Core.Interfaces.Service;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>
/// Service module (after-sales repair): masters, assets and AMC, intake, job card, billing, delivery and reports.
/// </summary>
public class ServiceModuleTests : IClassFixture<ErpFactory>
{
    /// <summary>
    /// Acting user name passed to most saves; the approval test passes two other user names so it
    /// can tell which one each approval records.
    /// </summary>
    private const string User = "admin";
    /// <summary>
    /// One factory, and so one database file, serves all tests of this class through IClassFixture,
    /// so rows written by one test are still there for the others.
    /// </summary>
    private readonly ErpFactory _factory;

    /// <summary>
    /// xUnit passes in the shared fixture instance.
    /// </summary>
    public ServiceModuleTests(ErpFactory factory) => _factory = factory;

    /// <summary>
    /// Branch HO with a Sundry Debtors ledger, a ledger outside that group and a spare part; the accounts and
    /// inventory masters come in through the DbContext, as no job of this module creates them.
    /// </summary>
    private Task<(long Branch, long Debtor, long Other, long Item)> SetupAsync() => _factory.DbAsync(async db =>
    {
        // FirstAsync throws when no branch has code HO, so every test needs that branch in the
        // database before it starts.
        var branch = await db.AdmBranches.Where(b => b.BranchCode == "HO").Select(b => b.BranchId).FirstAsync();
        // The SRVCUST ledger shows that setup has already run in this shared database; when it is
        // found, the insert block is skipped and the same ids are returned to every test.
        var debtor = await db.AccLedgers.FirstOrDefaultAsync(l => l.LedgerCode == "SRVCUST");
        if (debtor == null)
        {
            // Intake accepts only ledgers under debtors or creditors, so the customer ledger goes
            // under this Sundry Debtors group.
            var debtors = new AccGroup { BranchId = branch, GroupCode = "A01001001", GroupName = "Sundry Debtors" };
            var unit = new InvUnit { BranchId = branch, UnitCode = "NOS", UnitName = "Numbers", Symbol = "Nos" };
            db.AddRange(debtors, unit);
            // This save runs first so the group and unit get their generated ids, which the ledger
            // and item built next refer to.
            await db.SaveChangesAsync();
            // The tests expect this ledger's name and mobile number to come back as the customer
            // name and contact on inwards, job cards and contracts.
            debtor = new AccLedger { BranchId = branch, LedgerCode = "SRVCUST", LedgerName = "Ravi Traders", AccGroupId = debtors.AccGroupId, MobileNo = "9800000001", City = "Chennai" };
            db.AccLedgers.Add(debtor);
            // The expense ledger is placed under the group coded E01 rather than under debtors, so
            // intake can be shown to refuse it; FirstAsync throws if that group is missing.
            db.AccLedgers.Add(new AccLedger { BranchId = branch, LedgerCode = "SRVEXP", LedgerName = "Repairs Expense", AccGroupId = await db.AccGroups.Where(g => g.GroupCode == "E01").Select(g => g.AccGroupId).FirstAsync() });
            // Spare part at 18 percent GST, in the first item group the query returns, with the
            // NOS unit saved above as its base unit.
            db.InvItems.Add(new InvItem { BranchId = branch, ItemCode = "SPR001", ItemName = "Laptop Battery", InvItemGroupId = await db.InvItemGroups.Select(g => g.InvItemGroupId).FirstAsync(), BaseUnitId = unit.InvUnitId, GstRate = 18 });
            // The second save stores the two ledgers and the item once their foreign keys are
            // known.
            await db.SaveChangesAsync();
        }
        // The ids are found by code rather than taken from the block above, so a first call and a
        // later call reach the return through the same lookups.
        var other = await db.AccLedgers.Where(l => l.LedgerCode == "SRVEXP").Select(l => l.AccLedgerId).FirstAsync();
        var item = await db.InvItems.Where(i => i.ItemCode == "SPR001").Select(i => i.InvItemId).FirstAsync();
        return (branch, debtor.AccLedgerId, other, item);
    });

    /// <summary>
    /// Saves an inward on the given branch as User, in its own scope.
    /// </summary>
    private Task<SrvSaveResultDto> SaveInwardAsync(long branch, SrvServiceInwardEntryDto dto) =>
        _factory.RunAsync<ISrvServiceInwardService, SrvSaveResultDto>(s => s.SaveAsync(dto, branch, User));

    /// <summary>
    /// Saves a job card on the given branch as User, in its own scope.
    /// </summary>
    private Task<SrvSaveResultDto> SaveJobAsync(long branch, SrvServiceJobEntryDto dto) =>
        _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.SaveAsync(dto, branch, User));

    [Fact]
    public async Task Masters_are_saved_found_counted_and_deleted()
    {
        // Only the branch id is needed for the masters.
        var (branch, _, _, _) = await SetupAsync();

        var tech = await _factory.RunAsync<ISrvTechnicianService, SrvSaveResultDto>(s => s.SaveAsync(new SrvTechnicianEntryDto { TechnicianName = "Kumar", Specialization = "Laptops" }, branch, User));
        Assert.True(tech.Success, tech.Message);
        // The partial name must match exactly one technician, since Single throws on zero or on
        // several.
        Assert.Equal("Kumar", (await _factory.RunAsync<ISrvTechnicianService, List<SrvTechnicianDto>>(s => s.SearchAsync(branch, "Kum", 1, 10))).Single().TechnicianName);

        // Accessories and complaints are saved without remarks.
        var acc = await _factory.RunAsync<ISrvAccessoryService, SrvSaveResultDto>(s => s.SaveAsync(new SrvAccessoryEntryDto { AccessoryName = "Charger" }, branch, User));
        Assert.True(acc.Success, acc.Message);
        // The entry gives no code, so the code read back must be a generated one starting with
        // ACC; Id!.Value relies on a successful save returning the new id.
        Assert.StartsWith("ACC", (await _factory.RunAsync<ISrvAccessoryService, SrvAccessoryDto?>(s => s.GetAsync(acc.Id!.Value, branch)))!.AccessoryCode);
        // The count before any complaint is added is kept, because other tests in the class also
        // add complaints.
        var complaints = await _factory.RunAsync<ISrvComplaintService, int>(s => s.CountAsync(branch, null));
        var complaint = await _factory.RunAsync<ISrvComplaintService, SrvSaveResultDto>(s => s.SaveAsync(new SrvComplaintEntryDto { ComplaintName = "No display" }, branch, User));
        Assert.True(complaint.Success, complaint.Message);

        var defaults = await _factory.RunAsync<ISrvComplaintService, SrvSaveResultDto>(s => s.ApplyDefaultsAsync(SrvComplaintCatalog.Printer, branch, User));
        Assert.True(defaults.Success, defaults.Message);
        // Expected count is the earlier count, plus the catalogue's printer names, plus one for
        // the complaint saved just before; for example 3 earlier complaints and 5 names give 9.
        Assert.Equal(complaints + SrvComplaintCatalog.Names(SrvComplaintCatalog.Printer)!.Count + 1,
            await _factory.RunAsync<ISrvComplaintService, int>(s => s.CountAsync(branch, null)));
        // Applying the same category again adds nothing and answers with an 'already exist'
        // message.
        Assert.Contains("already exist", (await _factory.RunAsync<ISrvComplaintService, SrvSaveResultDto>(s => s.ApplyDefaultsAsync(SrvComplaintCatalog.Printer, branch, User))).Message);

        // A service customer profile is saved only with a contact number, so one is given here.
        var customer = await _factory.RunAsync<ISrvServiceCustomerService, SrvSaveResultDto>(s => s.SaveAsync(new SrvServiceCustomerEntryDto { CustomerName = "Anand", ContactNo = "9811111111" }, branch, User));
        Assert.True(customer.Success, customer.Message);
        // The search term is expected to match only this customer.
        Assert.Equal(1, await _factory.RunAsync<ISrvServiceCustomerService, int>(s => s.CountAsync(branch, "Anand")));
        Assert.True((await _factory.RunAsync<ISrvServiceCustomerService, SrvSaveResultDto>(s => s.DeleteAsync(customer.Id!.Value, branch))).Success);
        // After the delete, GetAsync returns null for the same id.
        Assert.Null(await _factory.RunAsync<ISrvServiceCustomerService, SrvServiceCustomerDto?>(s => s.GetAsync(customer.Id!.Value, branch)));
        Assert.True((await _factory.RunAsync<ISrvAccessoryService, SrvSaveResultDto>(s => s.DeleteAsync(acc.Id!.Value, branch))).Success);
        // Zero is expected here because no other test in the class saves an accessory with this
        // name.
        Assert.Equal(0, await _factory.RunAsync<ISrvAccessoryService, int>(s => s.CountAsync(branch, "Charger")));
    }

    [Fact]
    public async Task Masters_refuse_a_repeated_name_an_unknown_category_and_a_customer_without_contact()
    {
        var (branch, _, _, _) = await SetupAsync();
        // The first save of the name is not checked; the repeated save below tests the duplicate
        // rule.
        await _factory.RunAsync<ISrvTechnicianService, SrvSaveResultDto>(s => s.SaveAsync(new SrvTechnicianEntryDto { TechnicianName = "Selvam" }, branch, User));

        // The padded upper-case form of the same name is refused as a repeat, so names are
        // compared trimmed and without case; the message quotes the name trimmed but keeps the
        // case as entered.
        var again = await _factory.RunAsync<ISrvTechnicianService, SrvSaveResultDto>(s => s.SaveAsync(new SrvTechnicianEntryDto { TechnicianName = " SELVAM " }, branch, User));
        // The lower-case category name is expected to be refused as unknown.
        var category = await _factory.RunAsync<ISrvComplaintService, SrvSaveResultDto>(s => s.ApplyDefaultsAsync("printer", branch, User));
        // The customer entry carries only a name and no contact number.
        var customer = await _factory.RunAsync<ISrvServiceCustomerService, SrvSaveResultDto>(s => s.SaveAsync(new SrvServiceCustomerEntryDto { CustomerName = "Walk-in" }, branch, User));

        Assert.Equal("Technician name 'SELVAM' already exists.", again.Message);
        Assert.Equal("Select a valid complaint category.", category.Message);
        Assert.Equal("Contact number is required.", customer.Message);
        // None of the three saves may succeed.
        Assert.False(again.Success || category.Success || customer.Success);
    }

    [Fact]
    public async Task Generated_codes_do_not_repeat_a_live_one_after_a_delete()
    {
        // Setup runs first so AMC contracts have a debtor ledger to point at.
        var (branch, debtor, _, _) = await SetupAsync();
        // Saves two rows with generated codes, deletes the first, saves the second again with a blank code and saves
        // a third: the codes of the second and third.
        async Task<(string?, string?)> CodesAsync<T>(Func<T, string, long, Task<SrvSaveResultDto>> save, Func<T, long, Task<SrvSaveResultDto>> delete, Func<T, long, Task<string?>> code) where T : notnull
        {
            // Id 0 in the entry means a new row; the second save passes the second row's id so it
            // edits that row.
            var first = await _factory.RunAsync<T, SrvSaveResultDto>(s => save(s, "Gen A", 0));
            var second = await _factory.RunAsync<T, SrvSaveResultDto>(s => save(s, "Gen B", 0));
            // Deleting the first row leaves a gap; if codes came from a row count, two rows less
            // one deleted would give the third row the second row's number again.
            await _factory.RunAsync<T, SrvSaveResultDto>(s => delete(s, first.Id!.Value));
            // The second row is saved again without a code, which sends it through code assignment
            // once more.
            await _factory.RunAsync<T, SrvSaveResultDto>(s => save(s, "Gen B", second.Id!.Value));
            var third = await _factory.RunAsync<T, SrvSaveResultDto>(s => save(s, "Gen C", 0));
            // Both codes are read back in new scopes after all the saves.
            return (await _factory.RunAsync<T, string?>(s => code(s, second.Id!.Value)), await _factory.RunAsync<T, string?>(s => code(s, third.Id!.Value)));
        }

        // Four masters go through the same steps; contracts use the plan as their name and need a
        // ledger and an end date after the start.
        var codes = new[]
        {
            await CodesAsync<ISrvTechnicianService>((s, n, id) => s.SaveAsync(new SrvTechnicianEntryDto { SrvTechnicianId = id, TechnicianName = n }, branch, User), (s, id) => s.DeleteAsync(id, branch), async (s, id) => (await s.GetAsync(id, branch))?.TechnicianCode),
            await CodesAsync<ISrvAccessoryService>((s, n, id) => s.SaveAsync(new SrvAccessoryEntryDto { SrvAccessoryId = id, AccessoryName = n }, branch, User), (s, id) => s.DeleteAsync(id, branch), async (s, id) => (await s.GetAsync(id, branch))?.AccessoryCode),
            await CodesAsync<ISrvComplaintService>((s, n, id) => s.SaveAsync(new SrvComplaintEntryDto { SrvComplaintId = id, ComplaintName = n }, branch, User), (s, id) => s.DeleteAsync(id, branch), async (s, id) => (await s.GetAsync(id, branch))?.ComplaintCode),
            await CodesAsync<ISrvAMCContractService>((s, n, id) => s.SaveAsync(new SrvAMCContractEntryDto { SrvAMCContractId = id, LedgerId = debtor, Plan = n, StartDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) }, branch, User), (s, id) => s.DeleteAsync(id, branch), async (s, id) => (await s.GetAsync(id, branch))?.AMCNumber),
        };
        // For each master the second and third rows must have different codes.
        Assert.All(codes, c => Assert.NotEqual(c.Item1, c.Item2));

        // The complaint catalogue's defaults are numbered the same way, after the deleted complaint above.
        await _factory.RunAsync<ISrvComplaintService, SrvSaveResultDto>(s => s.ApplyDefaultsAsync(SrvComplaintCatalog.XeroxCopier, branch, User));
        // Read straight from the DbContext, this list holds every complaint code of the branch,
        // including defaults added by any test so far.
        var complaintCodes = await _factory.DbAsync(db => db.SrvComplaints.Where(c => c.BranchId == branch).Select(c => c.ComplaintCode).ToListAsync());
        // Any repeated code makes the distinct count smaller than the total count.
        Assert.Equal(complaintCodes.Count, complaintCodes.Distinct().Count());
    }

    [Fact]
    public async Task Counts_take_the_same_search_as_their_pages()
    {
        // Setup ids give the inward a debtor and the new asset an item.
        var (branch, debtor, _, item) = await SetupAsync();
        await _factory.RunAsync<ISrvTechnicianService, SrvSaveResultDto>(s => s.SaveAsync(new SrvTechnicianEntryDto { TechnicianName = "Counted", MobileNo = "9877700001" }, branch, User));
        // IsNewAsset registers a customer asset with the given serial while the inward is saved.
        var inwardId = (await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor, CustomerName = "Count Customer", IsNewAsset = true, ItemId = item, SerialNumber = "SN-COUNT-1" })).Id!.Value;
        // The asset id comes from the saved inward, so the AMC contract below can point to that
        // asset.
        var assetId = (await _factory.RunAsync<ISrvServiceInwardService, SrvServiceInwardDto?>(s => s.GetAsync(inwardId, branch)))!.AssetId;
        // The job is created ready for delivery so it can be billed at once, giving the billing
        // search a row.
        var jobId = (await SaveJobAsync(branch, new SrvServiceJobEntryDto { SrvServiceInwardId = inwardId, Status = SrvJobStatus.ReadyForDelivery, Labour = { new() { Amount = 300 } } })).Id!.Value;
        Assert.True((await _factory.RunAsync<ISrvServiceBillingService, SrvSaveResultDto>(s => s.SaveAsync(new SrvServiceBillingEntryDto { SrvServiceJobId = jobId }, branch, User))).Success);
        // In each pair below, the page length at page size 50 and the count must both be 1; a
        // count that skipped the field the term matches would give 0.
        await _factory.RunAsync<ISrvAMCContractService, SrvSaveResultDto>(s => s.SaveAsync(new SrvAMCContractEntryDto { LedgerId = debtor, AssetId = assetId, StartDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) }, branch, User));

        // Each search term is matched only by the field its count left out: mobile number, serial, customer name, customer name, asset serial.
        Assert.Equal(new[] { (1, 1), (1, 1), (1, 1), (1, 1), (1, 1) }, new[]
        {
            ((await _factory.RunAsync<ISrvTechnicianService, List<SrvTechnicianDto>>(s => s.SearchAsync(branch, "98777", 1, 50))).Count, await _factory.RunAsync<ISrvTechnicianService, int>(s => s.CountAsync(branch, "98777"))),
            ((await _factory.RunAsync<ISrvServiceInwardService, List<SrvServiceInwardDto>>(s => s.SearchAsync(branch, null, "SN-COUNT", 1, 50))).Count, await _factory.RunAsync<ISrvServiceInwardService, int>(s => s.CountAsync(branch, null, "SN-COUNT"))),
            ((await _factory.RunAsync<ISrvServiceJobService, List<SrvServiceJobDto>>(s => s.SearchAsync(branch, null, "Count Customer", 1, 50))).Count, await _factory.RunAsync<ISrvServiceJobService, int>(s => s.CountAsync(branch, null, "Count Customer"))),
            ((await _factory.RunAsync<ISrvServiceBillingService, List<SrvServiceBillingDto>>(s => s.SearchAsync(branch, "Count Customer", 1, 50))).Count, await _factory.RunAsync<ISrvServiceBillingService, int>(s => s.CountAsync(branch, "Count Customer"))),
            ((await _factory.RunAsync<ISrvAMCContractService, List<SrvAMCContractDto>>(s => s.SearchAsync(branch, "SN-COUNT", 1, 50))).Count, await _factory.RunAsync<ISrvAMCContractService, int>(s => s.CountAsync(branch, "SN-COUNT"))),
        });
    }

    [Fact]
    public async Task Customer_assets_and_AMC_contracts_are_kept_per_ledger()
    {
        var (branch, debtor, _, item) = await SetupAsync();

        // The serial is given with a trailing space; the contract below shows it back without it,
        // so serials are trimmed on save.
        var asset = await _factory.RunAsync<ISrvCustomerAssetService, SrvSaveResultDto>(s => s.SaveAsync(new SrvCustomerAssetEntryDto { LedgerId = debtor, ItemId = item, SerialNumber = "SN-AMC-1 ", Model = "X1" }, branch, User));
        Assert.True(asset.Success, asset.Message);
        // Assets for the ledger come back with the item name and the ledger name joined in.
        var owned = await _factory.RunAsync<ISrvCustomerAssetService, List<SrvCustomerAssetDto>>(s => s.ForLedgerAsync(branch, debtor));
        Assert.Contains(owned, a => a.SrvCustomerAssetId == asset.Id && a.ItemName == "Laptop Battery" && a.CustomerName == "Ravi Traders");

        // The same serial with spaces on both sides is refused as a duplicate.
        var duplicate = await _factory.RunAsync<ISrvCustomerAssetService, SrvSaveResultDto>(s => s.SaveAsync(new SrvCustomerAssetEntryDto { LedgerId = debtor, ItemId = item, SerialNumber = " SN-AMC-1 " }, branch, User));
        Assert.False(duplicate.Success);

        // The contract ends in 10 days, so it should count as expiring in the expiry report and on
        // the dashboard.
        var amc = new SrvAMCContractEntryDto { LedgerId = debtor, AssetId = asset.Id, Plan = "Gold", StartDate = DateTime.Today.AddDays(-355), EndDate = DateTime.Today.AddDays(10), Charges = 5000, Status = SrvContractStatus.Active };
        var saved = await _factory.RunAsync<ISrvAMCContractService, SrvSaveResultDto>(s => s.SaveAsync(amc, branch, User));
        Assert.True(saved.Success, saved.Message);
        var contract = await _factory.RunAsync<ISrvAMCContractService, SrvAMCContractDto?>(s => s.GetAsync(saved.Id!.Value, branch));
        // Customer name and contact come from the ledger, not from the contract entry.
        Assert.Equal(("Ravi Traders", "9800000001", "SN-AMC-1"), (contract!.CustomerName, contract.ContactNo, contract.AssetSerial));
        Assert.StartsWith("AMC", contract.AMCNumber);

        // With an empty filter the expiry report still lists the contract that ends in 10 days.
        var expiring = await _factory.RunAsync<ISrvReportService, List<SrvAmcExpiryRowDto>>(s => s.AmcExpiryAsync(branch, new SrvServiceReportFilterDto()));
        Assert.Contains(expiring, r => r.SrvAMCContractId == saved.Id && r.AssetSerial == "SN-AMC-1");
        var dashboard = await _factory.RunAsync<ISrvReportService, SrvDashboardDto>(s => s.GetDashboardAsync(branch));
        Assert.Contains(dashboard.UpcomingAmc, r => r.SrvAMCContractId == saved.Id && r.AssetSerial == "SN-AMC-1");
        // At least one and not exactly one, since other tests may leave contracts that also expire
        // soon.
        Assert.True(dashboard.ExpiringAmcContracts >= 1);

        // Moving the end date a day before the start makes the same entry fail validation.
        amc.EndDate = amc.StartDate.AddDays(-1);
        Assert.Equal("End date must be after the start date.", (await _factory.RunAsync<ISrvAMCContractService, SrvSaveResultDto>(s => s.SaveAsync(amc, branch, User))).Message);
    }

    [Fact]
    public async Task Intake_numbers_the_inward_registers_the_asset_and_keeps_its_accessories()
    {
        var (branch, debtor, _, item) = await SetupAsync();
        // The id of the saved accessory is used for both accessory lines below.
        var charger = (await _factory.RunAsync<ISrvAccessoryService, SrvSaveResultDto>(s => s.SaveAsync(new SrvAccessoryEntryDto { AccessoryName = "Adapter" }, branch, User))).Id!.Value;

        // Of the two accessory lines, the one with quantity 0 is dropped, so only one accessory is
        // kept.
        var first = await SaveInwardAsync(branch, new SrvServiceInwardEntryDto
        {
            LedgerId = debtor, IsNewAsset = true, ItemId = item, SerialNumber = "SN-IN-1", ComplaintDescription = "Does not charge",
            Accessories = { new() { AccessoryId = charger, Quantity = 1, Condition = "Good" }, new() { AccessoryId = charger, Quantity = 0 } }
        });
        Assert.True(first.Success, first.Message);
        // The inward is read back in a new scope to check what was stored.
        var inward = (await _factory.RunAsync<ISrvServiceInwardService, SrvServiceInwardDto?>(s => s.GetAsync(first.Id!.Value, branch)))!;
        // Service and asset numbers are generated with the SRV- and AST- prefixes.
        Assert.StartsWith("SRV-", inward.ServiceNumber);
        Assert.StartsWith("AST-", inward.AssetNumber);
        // With no customer name in the entry, the name and mobile come from the ledger, and a new
        // inward starts as Received.
        Assert.Equal(("Ravi Traders", "9800000001", SrvInwardStatus.Received), (inward.CustomerName, inward.MobileNo, inward.Status));
        Assert.Equal("Adapter", Assert.Single(inward.Accessories).AccessoryName);
        // The first inward gives no coverage type and the new asset has no warranty date, and the
        // warranty flag stays null.
        Assert.Null(inward.IsWarrantyValid);

        // Two more visits for the registered asset, whose warranty runs to next month and whose AMC ended 60 days ago.
        await _factory.RunAsync<ISrvCustomerAssetService, SrvSaveResultDto>(s => s.SaveAsync(new SrvCustomerAssetEntryDto { SrvCustomerAssetId = inward.AssetId!.Value, LedgerId = debtor, ItemId = item, SerialNumber = "SN-IN-1", WarrantyTo = DateTime.Today.AddMonths(1), AMCFrom = DateTime.Today.AddYears(-1), AMCTo = DateTime.Today.AddDays(-60) }, branch, User));
        // The asset has just been saved again with its warranty to next month and its AMC ended 60
        // days ago; this inward gives only the asset id and warranty coverage.
        var second = await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor, AssetId = inward.AssetId, CoverageType = SrvCoverageType.Warranty });
        var again = (await _factory.RunAsync<ISrvServiceInwardService, SrvServiceInwardDto?>(s => s.GetAsync(second.Id!.Value, branch)))!;
        // Serial and item are copied from the asset, and a warranty that runs to next month counts
        // as valid.
        Assert.Equal(("SN-IN-1", item, true), (again.SerialNumber, again.ItemId, again.IsWarrantyValid));
        // With AMC coverage, a contract that ended 60 days ago counts as not active.
        var third = await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor, AssetId = inward.AssetId, CoverageType = SrvCoverageType.AMC });
        Assert.False((await _factory.RunAsync<ISrvServiceInwardService, SrvServiceInwardDto?>(s => s.GetAsync(third.Id!.Value, branch)))!.IsAMCActive);
        // Searching by serial finds the first inward, because its serial was set when the asset
        // was registered.
        Assert.Contains(await _factory.RunAsync<ISrvServiceInwardService, List<SrvServiceInwardDto>>(s => s.SearchAsync(branch, null, "SN-IN-1", 1, 10)), x => x.SrvServiceInwardId == first.Id);
    }

    [Fact]
    public async Task Intake_refuses_a_ledger_outside_debtors_and_an_unknown_asset()
    {
        // The expense ledger from setup is the one outside debtors.
        var (branch, debtor, other, _) = await SetupAsync();

        // The ledger is refused because its group is neither debtors nor creditors.
        Assert.Equal("Select a ledger from Sundry Debtors or Sundry Creditors.", (await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = other })).Message);
        // The id is meant to point to no asset, so the save is refused.
        Assert.Equal("Please select a valid Customer Asset before saving the Inward.", (await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor, AssetId = 987654 })).Message);
    }

    [Fact]
    public async Task One_repair_goes_from_intake_to_delivery_and_the_reports_show_it()
    {
        // Setup gives the debtor and the spare part used on the job card.
        var (branch, debtor, _, item) = await SetupAsync();
        // A new technician is made, so the technician filters below match only this test's job.
        var tech = (await _factory.RunAsync<ISrvTechnicianService, SrvSaveResultDto>(s => s.SaveAsync(new SrvTechnicianEntryDto { TechnicianName = "Murugan" }, branch, User))).Id!.Value;
        // Dashboard figures before the flow; later checks compare against them because the
        // database is shared.
        var before = await _factory.RunAsync<ISrvReportService, SrvDashboardDto>(s => s.GetDashboardAsync(branch));

        // Intake: the inward has no service customer profile.
        var inwardId = (await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor, IsNewAsset = true, ItemId = item, SerialNumber = "SN-FLOW-1", ExpectedDeliveryDate = DateTime.Today.AddDays(2) })).Id!.Value;

        // Job card: a battery, a labour line without a description, and an estimate waiting for the customer.
        var job = await SaveJobAsync(branch, new SrvServiceJobEntryDto
        {
            SrvServiceInwardId = inwardId, TechnicianId = tech, Status = SrvJobStatus.WaitingForApproval, Diagnosis = "Battery dead",
            Parts = { new() { ItemId = item, Quantity = 1, Rate = 1000, GstRate = 18, Amount = 1000 } },
            Labour = { new() { Amount = 500 } },
            Approvals = { new() { EstimatedLabour = 500, EstimatedParts = 1000, OtherCharges = 100, GstAmount = 180, TotalEstimate = 1780 } }
        });
        // Parts, labour and the estimate are saved with the job card.
        Assert.True(job.Success, job.Message);
        var jobId = job.Id!.Value;
        // ForInwardAsync must return exactly one job card for this inward.
        var card = Assert.Single(await _factory.RunAsync<ISrvServiceJobService, List<SrvServiceJobDto>>(s => s.ForInwardAsync(branch, inwardId)));
        Assert.StartsWith("JC-", card.JobCardNumber);
        // Customer and contact come from the ledger and the technician name from the technician
        // master.
        Assert.Equal(("Ravi Traders", "9800000001", "Murugan", 1, 1), (card.CustomerName, card.ContactNo, card.TechnicianName, card.Parts.Count, card.Labour.Count));
        var quoted = await _factory.RunAsync<ISrvReportService, SrvDashboardDto>(s => s.GetDashboardAsync(branch));
        // Each figure rises by one: this inward was received today and its estimate is waiting.
        Assert.Equal((before.InwardToday + 1, before.PendingApprovals + 1), (quoted.InwardToday, quoted.PendingApprovals));

        // Approval moves the job from waiting for approval to repair.
        var approved = await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.ApproveAsync(card.Approvals.Single().SrvServiceApprovalId, SrvApprovalStatus.Approved, branch, User));
        // Approving the estimate must succeed before the repair checks below.
        Assert.True(approved.Success, approved.Message);
        var mid = await _factory.RunAsync<ISrvReportService, SrvDashboardDto>(s => s.GetDashboardAsync(branch));
        // Once approved, the job counts as active.
        Assert.Equal(before.ActiveJobs + 1, mid.ActiveJobs);
        // The pending row carries the asset's serial and shows the job moved to under repair.
        Assert.Equal(("SN-FLOW-1", SrvJobStatus.UnderRepair), mid.PendingJobs.Where(r => r.SrvServiceJobId == jobId).Select(r => (r.SerialNumber, r.Status)).Single());
        // This technician has only this job, so its load is 1.
        Assert.Equal(1, mid.TechnicianLoad.Single(t => t.TechnicianId == tech).JobCount);
        // At this point month revenue is expected to rise by exactly 1000, not by the labour 500
        // or the 1780 estimate.
        Assert.Equal(before.MonthRevenue + 1000, mid.MonthRevenue);

        // The job is ready; the inward follows it.
        Assert.True((await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.ChangeStatusAsync(jobId, SrvJobStatus.ReadyForDelivery, branch, User))).Success);
        // The inward is read again to see that its status followed the job.
        var ready = (await _factory.RunAsync<ISrvServiceInwardService, SrvServiceInwardDto?>(s => s.GetAsync(inwardId, branch)))!;
        Assert.Equal((SrvInwardStatus.ReadyForDelivery, SrvJobStatus.ReadyForDelivery), (ready.Status, ready.Jobs.Single().Status));

        // Billing takes its amounts from the job card: labour 500 + parts 1000 + other 100, GST 180 from the approved estimate.
        var bill = await _factory.RunAsync<ISrvServiceBillingService, SrvSaveResultDto>(s => s.SaveAsync(new SrvServiceBillingEntryDto { SrvServiceJobId = jobId }, branch, User));
        // The bill entry names only the job; every amount is taken from it.
        Assert.True(bill.Success, bill.Message);
        var billed = (await _factory.RunAsync<ISrvServiceBillingService, SrvServiceBillingDto?>(s => s.GetAsync(bill.Id!.Value, branch)))!;
        // 1600 is 500 labour + 1000 parts + 100 other, with the estimate's 180 GST giving 1780; a
        // new bill starts as Draft.
        Assert.Equal((1600m, 180m, 1780m, SrvBillingStatus.Draft), (billed.TaxableAmount, billed.GstAmount, billed.TotalAmount, billed.Status));
        // Billing numbers are generated with the SB- prefix.
        Assert.StartsWith("SB-", billed.BillingNo);

        // Delivery closes the inward and the job.
        var delivery = await _factory.RunAsync<ISrvServiceDeliveryService, SrvSaveResultDto>(s => s.SaveAsync(new SrvServiceDeliveryEntryDto { SrvServiceInwardId = inwardId, SrvServiceJobId = jobId, DeliveredTo = "Ravi" }, branch, User));
        // The delivery names both the inward and the job it closes.
        Assert.True(delivery.Success, delivery.Message);
        var closed = (await _factory.RunAsync<ISrvServiceInwardService, SrvServiceInwardDto?>(s => s.GetAsync(inwardId, branch)))!;
        // Delivery sets the inward and its only job to delivered together.
        Assert.Equal((SrvInwardStatus.Delivered, SrvJobStatus.Delivered), (closed.Status, closed.Jobs.Single().Status));
        // A delivered inward cannot be deleted, and the refusal comes back as a message.
        Assert.Equal("A delivered inward cannot be deleted.", (await _factory.RunAsync<ISrvServiceInwardService, SrvSaveResultDto>(s => s.DeleteAsync(inwardId, branch))).Message);

        // Reports. Posting the bill to accounts is not a job of this module: it is marked billed through the DbContext.
        await _factory.DbAsync(async db => await db.SrvServiceBillings.Where(b => b.SrvServiceBillingId == bill.Id).ExecuteUpdateAsync(u => u.SetProperty(b => b.Status, SrvBillingStatus.Billed)));
        var after = await _factory.RunAsync<ISrvReportService, SrvDashboardDto>(s => s.GetDashboardAsync(branch));
        // Closed jobs rise by one while active jobs and open inwards are back to their earlier
        // values.
        Assert.Equal((before.ClosedJobCount + 1, before.ActiveJobs, before.OpenInwards), (after.ClosedJobCount, after.ActiveJobs, after.OpenInwards));
        // The date filter covers only today, the day this inward and job were saved.
        var filter = new SrvServiceReportFilterDto { FromDate = DateTime.Today, ToDate = DateTime.Today };
        // Filtering by this test's technician leaves a single row.
        var row = (await _factory.RunAsync<ISrvReportService, List<SrvJobStatusRowDto>>(s => s.JobStatusAsync(branch, new() { TechnicianId = tech }))).Single();
        Assert.Equal((card.JobCardNumber, "Ravi Traders", "SN-FLOW-1", SrvJobStatus.Delivered), (row.JobCardNumber, row.CustomerName, row.SerialNumber, row.Status));
        // Other inwards saved today may be listed as well, so this one is picked by id.
        var register = (await _factory.RunAsync<ISrvReportService, List<SrvInwardRegisterRowDto>>(s => s.InwardRegisterAsync(branch, filter))).Single(r => r.SrvServiceInwardId == inwardId);
        // The register shows the final delivered status and the one job.
        Assert.Equal((SrvInwardStatus.Delivered, 1), (register.Status, register.JobCount));
        // At least 1000, since other tests' parts on the same item on the same day may add to the
        // total.
        Assert.Contains(await _factory.RunAsync<ISrvReportService, List<SrvPartsUsageRowDto>>(s => s.PartsUsageAsync(branch, filter)), p => p.ItemId == item && p.Amount >= 1000);
        // Other tests also bill jobs for this ledger but leave those bills as Draft; only this
        // bill was set to Billed above.
        var revenue = (await _factory.RunAsync<ISrvReportService, List<SrvServiceRevenueRowDto>>(s => s.ServiceRevenueAsync(branch, new() { LedgerId = debtor }))).Single();
        // The revenue row carries the inward's service number beside the bill total.
        Assert.Equal((billed.BillingNo, ready.ServiceNumber, 1780m), (revenue.BillingNo, revenue.ServiceNumber, revenue.TotalAmount));
    }

    [Fact]
    public async Task Job_card_save_keeps_a_recorded_approval_and_a_job_created_ready_is_completed()
    {
        // No item is needed; the job has only an estimate.
        var (branch, debtor, _, _) = await SetupAsync();
        // An inward with only a ledger is enough to hang a job card on.
        var inwardId = (await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor })).Id!.Value;
        // This entry is reused below to save the same job again.
        var entry = new SrvServiceJobEntryDto { SrvServiceInwardId = inwardId, Status = SrvJobStatus.WaitingForApproval, Approvals = { new() { TotalEstimate = 500 } } };
        var jobId = (await SaveJobAsync(branch, entry)).Id!.Value;
        // The estimate saved with the job card is read back to get its approval id.
        var estimate = (await _factory.RunAsync<ISrvServiceJobService, SrvServiceJobDto?>(s => s.GetAsync(jobId, branch)))!.Approvals.Single();
        // The approval is made under another user name, which should be recorded as the approver.
        await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.ApproveAsync(estimate.SrvServiceApprovalId, SrvApprovalStatus.Approved, branch, "mgr.ravi"));
        // Approver and approval date are read back as recorded.
        var recorded = (await _factory.RunAsync<ISrvServiceJobService, SrvServiceJobDto?>(s => s.GetAsync(jobId, branch)))!.Approvals.Single();

        // The technician saves the work with the approved estimate and a second estimate approved now.
        entry.SrvServiceJobId = jobId;
        // The id and the under-repair status turn the reused entry into an edit of the job just
        // saved.
        entry.Status = SrvJobStatus.UnderRepair;
        // The list keeps the recorded estimate by its id and adds a new 200 estimate, both marked
        // approved.
        entry.Approvals = [new() { SrvServiceApprovalId = recorded.SrvServiceApprovalId, TotalEstimate = 500, ApprovalStatus = SrvApprovalStatus.Approved }, new() { TotalEstimate = 200, ApprovalStatus = SrvApprovalStatus.Approved }];
        // Saved under a third user name, so it shows which approver each estimate keeps.
        Assert.True((await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.SaveAsync(entry, branch, "tech.bhavani"))).Success);
        // Sorting by estimate puts the 500 estimate first and the new 200 one second.
        var approvals = (await _factory.RunAsync<ISrvServiceJobService, SrvServiceJobDto?>(s => s.GetAsync(jobId, branch)))!.Approvals.OrderByDescending(a => a.TotalEstimate).ToList();
        // The earlier approval keeps its approver and date; saving the job does not overwrite
        // them.
        Assert.Equal(("mgr.ravi", recorded.ApprovalDate), (approvals[0].ApprovedBy, approvals[0].ApprovalDate));
        // The new approval records the user who saved the job card.
        Assert.Equal("tech.bhavani", approvals[1].ApprovedBy);

        // A second job card created directly as ready for delivery.
        var ready = (await SaveJobAsync(branch, new SrvServiceJobEntryDto { SrvServiceInwardId = inwardId, Status = SrvJobStatus.ReadyForDelivery })).Id!.Value;
        // A job saved ready for delivery gets a completion date.
        Assert.NotNull((await _factory.RunAsync<ISrvServiceJobService, SrvServiceJobDto?>(s => s.GetAsync(ready, branch)))!.CompletedOn);
    }

    [Fact]
    public async Task Job_card_refuses_an_inward_that_does_not_exist_and_a_missing_job()
    {
        // Only the branch id is needed for these refusals.
        var (branch, _, _, _) = await SetupAsync();

        // The inward id is meant to point to no inward, so the save is refused with a message.
        Assert.Equal("Service inward not found.", (await SaveJobAsync(branch, new SrvServiceJobEntryDto { SrvServiceInwardId = 987654 })).Message);
        // A status change for an unknown job id returns a message instead of throwing.
        Assert.Equal("Job not found.", (await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.ChangeStatusAsync(987654, SrvJobStatus.Testing, branch, User))).Message);
    }

    [Fact]
    public async Task Billing_refuses_a_job_not_ready_and_a_second_bill()
    {
        // Setup gives the debtor and the part for the job card.
        var (branch, debtor, _, item) = await SetupAsync();
        var inwardId = (await SaveInwardAsync(branch, new SrvServiceInwardEntryDto { LedgerId = debtor })).Id!.Value;
        // The job is saved under repair with one part of 200 at 18 percent GST.
        var jobId = (await SaveJobAsync(branch, new SrvServiceJobEntryDto { SrvServiceInwardId = inwardId, Status = SrvJobStatus.UnderRepair, Parts = { new() { ItemId = item, Quantity = 1, Rate = 200, GstRate = 18, Amount = 200 } } })).Id!.Value;
        // Each call bills the same job in a new scope.
        Task<SrvSaveResultDto> BillAsync() => _factory.RunAsync<ISrvServiceBillingService, SrvSaveResultDto>(s => s.SaveAsync(new SrvServiceBillingEntryDto { SrvServiceJobId = jobId }, branch, User));

        // Billing is refused while the job is still under repair.
        Assert.Equal("Only a job card that is ready for delivery can be billed.", (await BillAsync()).Message);
        // Once the job is ready, it can be billed.
        await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.ChangeStatusAsync(jobId, SrvJobStatus.ReadyForDelivery, branch, User));
        var first = await BillAsync();
        Assert.True(first.Success, first.Message);
        // 236 is the 200 part plus 36, which is 18 percent of it.
        Assert.Equal(236m, (await _factory.RunAsync<ISrvServiceBillingService, SrvServiceBillingDto?>(s => s.GetAsync(first.Id!.Value, branch)))!.TotalAmount);
        // The first bill is still Draft, and a second bill for the job is refused.
        Assert.Equal("An active bill already exists for this job card.", (await BillAsync()).Message);
        // After billing, the job card cannot be deleted.
        Assert.Equal("This job card is already billed and cannot be deleted.", (await _factory.RunAsync<ISrvServiceJobService, SrvSaveResultDto>(s => s.DeleteAsync(jobId, branch))).Message);
    }
}
