/*
 * Exercises the account group, ledger additional-detail and ledger bank services against the
 * seeded database that ErpFactory provides. Each service call goes through the factory's RunAsync,
 * and direct lookups or checks go through DbAsync. Because of IClassFixture, one factory instance
 * is shared by all tests in the class, so groups and ledgers created by one test remain for the
 * others. The expected codes and counts therefore depend on the seeded groups and on what each
 * test adds.
 */
using IxneRex.Core.DTOs.Accounts;
using IxneRex.Core.DTOs.Common;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Accounts;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>
/// xUnit creates one ErpFactory and passes the same instance to every test in this class.
/// </summary>
public class AccountsTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _factory;

    public AccountsTests(ErpFactory factory) => _factory = factory;

    /// <summary>
    /// SingleAsync throws if no seeded group has the code, or if more than one does, so a missing
    /// seed fails the test here.
    /// </summary>
    private Task<long> GroupIdAsync(string code) =>
        _factory.DbAsync(db => db.AccGroups.Where(g => g.GroupCode == code).Select(g => g.AccGroupId).SingleAsync());

    private Task<long> BranchIdAsync() =>
        _factory.DbAsync(db => db.AdmBranches.Where(b => b.BranchCode == "HO").Select(b => b.BranchId).SingleAsync());

    /// <summary>
    /// Lets calls that return a plain Task go through RunAsync, which needs a result type; the true
    /// it returns is thrown away.
    /// </summary>
    private Task Do<T>(Func<T, Task> job) where T : notnull =>
        _factory.RunAsync<T, bool>(async s => { await job(s); return true; });

    /// <summary>A party ledger, put in through the DbContext.</summary>
    private async Task<long> LedgerAsync() => await InventoryTestData.LedgerAsync(_factory, await BranchIdAsync());

    /// <summary>
    /// Every account built here is active and not the default unless asked, with a fixed IFSC that
    /// the refusal cases override.
    /// </summary>
    private static AccLedgerBankCreateDto Bank(long ledgerId, string accountNo, string ifsc = "SBIN0000001", bool isDefault = false) => new()
    {
        AccLedgerId = ledgerId, BankName = "State Bank", AccountHolderName = "Party", AccountNo = accountNo,
        IfscCode = ifsc, IsDefault = isDefault, IsActive = true
    };

    [Fact]
    public async Task Account_group_is_created_under_a_parent_edited_listed_and_deleted()
    {
        var assets = await GroupIdAsync("A01");
        var branchId = await BranchIdAsync();
        Assert.True((await _factory.RunAsync<IAccGroupService, AccGroupEditDto>(s => s.GetCreateModelAsync())).IsActive);
        // A01's next child code is its own code plus a three-digit sequence, and the seeded
        // children leave 005 free.
        Assert.Equal("A01005", await _factory.RunAsync<IAccGroupService, string>(s => s.GenerateGroupCodeAsync(assets)));

        // The name has surrounding spaces on purpose; the assertion below expects the stored name
        // trimmed to "Bank Accounts".
        var id = await _factory.RunAsync<IAccGroupService, long>(s => s.CreateAsync(
            new AccGroupEditDto { GroupName = " Bank Accounts ", ParentGroupId = assets, IsActive = true }, branchId, "admin"));
        var edit = await _factory.RunAsync<IAccGroupService, AccGroupEditDto?>(s => s.GetEditByIdAsync(id));
        Assert.Equal(("A01005", "Bank Accounts"), (edit!.GroupCode, edit.GroupName));
        // Once the new group holds A01005, the sequence moves on to 006.
        Assert.Equal("A01006", await _factory.RunAsync<IAccGroupService, string>(s => s.GenerateGroupCodeAsync(assets)));

        edit.GroupName = "Bank Balances";
        await Do<IAccGroupService>(s => s.UpdateAsync(edit, "admin"));
        // PageSize 100 keeps the new group on the first page, where Assert.Single can find it.
        var list = await _factory.RunAsync<IAccGroupService, PagedResultDto<AccGroupDto>>(s => s.GetListAsync(new SearchFilterDto { PageSize = 100 }));
        var row = Assert.Single(list.Items, g => g.Id == id);
        Assert.Equal(("Bank Balances", "Assets", 1), (row.GroupName, row.ParentGroupName, row.Level));
        Assert.Contains(await _factory.RunAsync<IAccGroupService, List<IxneRex.Core.Models.Shared.LookupItem>>(s => s.GetLookupAsync()),
            l => l.Id == id && l.Text == "Bank Balances");

        // DeleteAsync reports true, and GetEditByIdAsync afterwards returns null for the deleted
        // id.
        Assert.True(await _factory.RunAsync<IAccGroupService, bool>(s => s.DeleteAsync(id)));
        Assert.Null(await _factory.RunAsync<IAccGroupService, AccGroupEditDto?>(s => s.GetEditByIdAsync(id)));
    }

    [Fact]
    public async Task Account_group_search_lists_hits_whose_parent_does_not_match()
    {
        var list = await _factory.RunAsync<IAccGroupService, PagedResultDto<AccGroupDto>>(s => s.GetListAsync(new SearchFilterDto { SearchText = "loans" }));
        // Both loan groups match on their own names and are listed with an empty parent name and
        // level 0.
        Assert.Equal(2, list.TotalCount);
        Assert.Equal(new[] { ("Secured Loans", "", 0), ("Unsecured Loans", "", 0) }, list.Items.Select(g => (g.GroupName, g.ParentGroupName, g.Level)));
    }

    [Fact]
    public async Task Account_group_code_skips_the_code_of_a_deleted_sibling()
    {
        var parent = await GroupIdAsync("A01001");
        var branchId = await BranchIdAsync();
        Task<long> CreateAsync(string name) => _factory.RunAsync<IAccGroupService, long>(s => s.CreateAsync(
            new AccGroupEditDto { GroupName = name, ParentGroupId = parent, IsActive = true }, branchId, "admin"));
        await CreateAsync("Cash in Hand");
        var deleted = await CreateAsync("Deposits");
        await _factory.RunAsync<IAccGroupService, bool>(s => s.DeleteAsync(deleted));

        // "Cash in Hand" took 001 and "Deposits" took 002, and Deposits was then deleted. The
        // expected 003 shows that the deleted code still counts and is not handed out again.
        Assert.Equal("A01001003", await _factory.RunAsync<IAccGroupService, string>(s => s.GenerateGroupCodeAsync(parent)));
        var id = await CreateAsync("Bank Accounts");
        Assert.Equal("A01001003", (await _factory.RunAsync<IAccGroupService, AccGroupEditDto?>(s => s.GetEditByIdAsync(id)))!.GroupCode);
    }

    [Theory]
    [InlineData(999999L, "Parent group not found.")]
    [InlineData(null, "Root group creation is not allowed.")]
    public async Task Account_group_needs_an_existing_parent(long? parentId, string message)
    {
        var branchId = await BranchIdAsync();
        // Assert.ThrowsAsync matches the exact type, so the service must throw a plain Exception,
        // not a subclass.
        var ex = await Assert.ThrowsAsync<Exception>(() => _factory.RunAsync<IAccGroupService, long>(s => s.CreateAsync(
            new AccGroupEditDto { GroupName = "Orphan", ParentGroupId = parentId, IsActive = true }, branchId, "admin")));
        Assert.Equal(message, ex.Message);
        // A rejected create must leave no "Orphan" row in the database.
        Assert.False(await _factory.DbAsync(db => db.AccGroups.AnyAsync(g => g.GroupName == "Orphan")));
    }

    [Fact]
    public async Task Seeded_system_group_cannot_be_deleted()
    {
        var sales = await GroupIdAsync("I01003");
        // I01003 is a seeded group, and deleting it fails with a message that the assertion checks
        // word for word.
        var ex = await Assert.ThrowsAsync<Exception>(() => _factory.RunAsync<IAccGroupService, bool>(s => s.DeleteAsync(sales)));
        Assert.Equal("System Account Group cannot be deleted.", ex.Message);
    }

    [Fact]
    public async Task Ledger_additional_details_are_kept_once_per_ledger()
    {
        var ledgerId = await LedgerAsync();
        var id = await _factory.RunAsync<IAccLedgerAddlService, long>(s => s.CreateAsync(new AccLedgerAddlCreateDto
        {
            AccLedgerId = ledgerId, ShortName = "Acme", DLNo20B = "DL-20B", DLNo21B = "DL-21B", DLNo20 = "DL-20",
            DLNo21BExpiry = new DateOnly(2027, 3, 31), FssaiNo = "FSSAI1", IsActive = true
        }));
        var detail = await _factory.RunAsync<IAccLedgerAddlService, AccLedgerAddlDetailDto?>(s => s.GetByLedgerIdAsync(ledgerId));
        Assert.Equal((id, "DL-20B", "DL-21B", "DL-20", new DateOnly(2027, 3, 31)),
            (detail!.AccLedgerAddlId, detail.DLNo20B, detail.DLNo21B, detail.DLNo20, detail.DLNo21BExpiry));

        // A second live set for the same ledger is refused.
        await Assert.ThrowsAsync<InvalidOperationException>(() => _factory.RunAsync<IAccLedgerAddlService, long>(
            s => s.CreateAsync(new AccLedgerAddlCreateDto { AccLedgerId = ledgerId, ShortName = "Again" })));

        await Do<IAccLedgerAddlService>(s => s.UpdateAsync(new AccLedgerAddlUpdateDto
        {
            AccLedgerAddlId = id, AccLedgerId = ledgerId, ShortName = "Acme Ltd", DLNo20B = "DL-20B", IsActive = true
        }));
        detail = await _factory.RunAsync<IAccLedgerAddlService, AccLedgerAddlDetailDto?>(s => s.GetByLedgerIdAsync(ledgerId));
        // The update left DLNo21B unset and it now reads null, so an update replaces every field
        // instead of merging with the stored values.
        Assert.Equal(("Acme Ltd", null), (detail!.ShortName, detail.DLNo21B));

        // Delete, like Exists and GetByLedgerId, is keyed by the ledger id, not by the detail
        // row's id.
        await Do<IAccLedgerAddlService>(s => s.DeleteAsync(ledgerId));
        Assert.False(await _factory.RunAsync<IAccLedgerAddlService, bool>(s => s.ExistsAsync(ledgerId)));
        Assert.Null(await _factory.RunAsync<IAccLedgerAddlService, AccLedgerAddlDetailDto?>(s => s.GetByLedgerIdAsync(ledgerId)));
    }

    [Fact]
    public async Task Ledger_bank_accounts_prefer_the_default_and_are_updated()
    {
        var ledgerId = await LedgerAsync();
        var first = await _factory.RunAsync<IAccLedgerBankService, long>(s => s.CreateAsync(Bank(ledgerId, "111")));
        // The second account is marked default, and its number has surrounding spaces.
        var second = await _factory.RunAsync<IAccLedgerBankService, long>(s => s.CreateAsync(Bank(ledgerId, " 222 ", isDefault: true)));

        var preferred = await _factory.RunAsync<IAccLedgerBankService, AccLedgerBankDetailDto?>(s => s.GetAsync(ledgerId));
        // With no account id given, GetAsync returns the default account even though it was added
        // later, and its number comes back trimmed.
        Assert.Equal((second, "222"), (preferred!.AccLedgerBankId, preferred.AccountNo));

        // Saving an unchanged account number is not a duplicate of itself.
        await Do<IAccLedgerBankService>(s => s.UpdateAsync(new AccLedgerBankUpdateDto
        {
            AccLedgerBankId = first, AccLedgerId = ledgerId, BankName = "Union Bank", AccountHolderName = "Party",
            AccountNo = "111", IfscCode = "UBIN0000001", IsActive = true
        }));
        // Passing an account id fetches that particular account rather than the default one.
        var updated = await _factory.RunAsync<IAccLedgerBankService, AccLedgerBankDetailDto?>(s => s.GetAsync(ledgerId, first));
        Assert.Equal(("Union Bank", "UBIN0000001"), (updated!.BankName, updated.IfscCode));
    }

    [Theory]
    [InlineData(false, "DUP-1", "SBIN0000001", typeof(InvalidOperationException))] // number already on the ledger
    [InlineData(false, "NEW-1", " ", typeof(InvalidOperationException))]           // IFSC missing
    [InlineData(true, "NEW-2", "SBIN0000001", typeof(DbUpdateException))]           // no such ledger
    public async Task Ledger_bank_account_mistakes_are_refused(bool missingLedger, string accountNo, string ifsc, Type expected)
    {
        // 999999 is taken to be a ledger id that does not exist; that case fails in the database
        // as a DbUpdateException rather than in the service's own checks.
        var ledgerId = missingLedger ? 999999L : await LedgerAsync();
        if (accountNo.StartsWith("DUP"))
        {
            await _factory.RunAsync<IAccLedgerBankService, long>(s => s.CreateAsync(Bank(ledgerId, accountNo)));
        }

        // The duplicate case already holds one account with the same number on the same ledger, so
        // this second create must be refused.
        await Assert.ThrowsAsync(expected, () => _factory.RunAsync<IAccLedgerBankService, long>(s => s.CreateAsync(Bank(ledgerId, accountNo, ifsc))));
        // A refused create adds no row: only the earlier duplicate account remains, and the other
        // cases leave none.
        Assert.Equal(accountNo.StartsWith("DUP") ? 1 : 0,
            await _factory.DbAsync(db => db.Set<AccLedgerBank>().CountAsync(b => b.AccountNo == accountNo)));
    }
}
