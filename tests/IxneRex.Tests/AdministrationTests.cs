/*
 * Integration tests for the administration services, run against the database and service
 * container of the ErpFactory fixture. The tests cover branch login, role menus gated by module
 * licensing and business-type switches, number series, company settings with the Tally history
 * log, audit stamping with soft delete, and the generic repository and unit-of-work types. Each
 * test reads seeded rows, such as the HO branch and the ADMIN and DRIVER roles, through the two
 * private helpers. It then calls services through RunAsync and checks stored state through
 * DbAsync. xUnit gives every test in the class the same ErpFactory instance, so the tests work
 * with their own codes (AUDIT, ROLLBACK, COMMIT, TEST/NEW).
 */
using IxneRex.Core.DTOs.Administration;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.Administration;
using IxneRex.Core.Services;
using IxneRex.Core.Specifications;
using IxneRex.Infrastructure.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace IxneRex.Tests;

/// <summary>
/// IClassFixture makes xUnit build one ErpFactory for the whole class and pass it to the
/// constructor for each test, so saved changes such as the deactivated developer user are shared by
/// the tests.
/// </summary>
public class AdministrationTests : IClassFixture<ErpFactory>
{
    private readonly ErpFactory _factory;

    public AdministrationTests(ErpFactory factory) => _factory = factory;

    /// <summary>
    /// Loads the head-office branch by its code together with its Company, because later tests read
    /// Company.BusinessType and CompanyId from it; SingleAsync throws if the code is missing or
    /// duplicated.
    /// </summary>
    private Task<AdmBranch> HoAsync() => _factory.DbAsync(db => db.AdmBranches.Include(b => b.Company).SingleAsync(b => b.BranchCode == "HO"));

    /// <summary>
    /// Maps a role code to its id, throwing unless exactly one role has that code.
    /// </summary>
    private Task<long> RoleIdAsync(string code) =>
        _factory.DbAsync(db => db.AdmRoles.Where(r => r.RoleCode == code).Select(r => r.RoleId).SingleAsync());

    /// <summary>
    /// Login trims the login name, since the padded " admin " succeeds. It is tied to a branch, and
    /// it refuses a wrong password, a branch id the user does not belong to and an inactive user.
    /// </summary>
    [Fact]
    public async Task Seeded_admin_logs_in_against_its_branch_only()
    {
        var ho = await HoAsync();
        var user = await _factory.RunAsync<IUserAuthenticationService, AdmUser?>(s => s.LoginAsync(" admin ", "<ADMIN_PASSWORD>", ho.BranchId));
        Assert.NotNull(user);
        Assert.Equal("ADMIN", user!.Role.RoleCode);
        Assert.Contains(await _factory.RunAsync<IUserAuthenticationService, List<AdmBranch>>(s => s.GetActiveBranchesAsync()),
            b => b.BranchId == ho.BranchId);

        Assert.Null(await _factory.RunAsync<IUserAuthenticationService, AdmUser?>(s => s.LoginAsync("admin", "wrong", ho.BranchId)));
        // Adding 99 to the real branch id gives an id the admin is not linked to, so the login
        // must fail even with the right password.
        Assert.Null(await _factory.RunAsync<IUserAuthenticationService, AdmUser?>(s => s.LoginAsync("admin", "<ADMIN_PASSWORD>", ho.BranchId + 99)));

        // The developer user is deactivated directly in the database and saved, so it stays
        // inactive for the rest of this fixture's tests.
        await _factory.DbAsync(async db =>
        {
            var developer = await db.AdmUsers.SingleAsync(u => u.LoginName == "developer");
            developer.IsActive = false;
            return await db.SaveChangesAsync();
        });
        Assert.Null(await _factory.RunAsync<IUserAuthenticationService, AdmUser?>(s => s.LoginAsync("developer", "<DEVELOPER_PASSWORD>", ho.BranchId)));
    }

    [Fact]
    public async Task Role_menus_include_licensed_module_menus_and_honour_business_type_switches()
    {
        var ho = await HoAsync();
        var adminRoleId = await RoleIdAsync("ADMIN");
        var driverRoleId = await RoleIdAsync("DRIVER");

        var menus = await _factory.RunAsync<IMenuService, List<AdmMenu>>(s => s.GetMenusAsync(adminRoleId));
        // Takes the first admin menu that is tied to a business module and whose Url is not "#",
        // so the checks below run on a menu owned by a module.
        var moduleMenu = menus.First(m => m.BusinessModuleId != null && m.Url != "#");
        Assert.True(await _factory.RunAsync<IPermissionService, bool>(s => s.HasPermissionAsync(adminRoleId, moduleMenu.MenuCode)));
        Assert.Contains(moduleMenu.MenuCode, await _factory.RunAsync<IPermissionService, List<string>>(s => s.GetRoleMenusAsync(adminRoleId)));
        // An unknown menu code yields false rather than an exception.
        Assert.False(await _factory.RunAsync<IPermissionService, bool>(s => s.HasPermissionAsync(driverRoleId, "NO_SUCH_MENU")));

        // A module switched off for the company's business type hides its menus from that branch.
        var moduleCode = await _factory.DbAsync(db => db.AdmBusinessModules
            .Where(m => m.BusinessModuleId == moduleMenu.BusinessModuleId).Select(m => m.ModuleCode).SingleAsync());
        // Adds a row switching the module off for this branch and the company's business type;
        // ModuleCode ties it to the menu's module through the code looked up just above.
        await _factory.DbAsync(async db =>
        {
            db.AccBusinessTypeConfigurations.Add(new AccBusinessTypeConfiguration
            {
                BranchId = ho.BranchId, BusinessType = ho.Company.BusinessType, ModuleCode = moduleCode, IsEnabled = false, UserCreated = "TEST"
            });
            return await db.SaveChangesAsync();
        });
        // With the real branch id the switch applies and the effective permission is denied; with
        // branch id 0 in the next check the permission stays granted, so the switch is matched per
        // branch.
        Assert.False(await _factory.RunAsync<IPermissionService, bool>(
            s => s.HasEffectivePermissionAsync(adminRoleId, moduleMenu.MenuCode, ho.BranchId, ho.CompanyId)));
        Assert.True(await _factory.RunAsync<IPermissionService, bool>(
            s => s.HasEffectivePermissionAsync(adminRoleId, moduleMenu.MenuCode, 0, ho.CompanyId)));
        // The branch-aware menu list drops the menu as well, not only the permission check.
        var branchMenus = await _factory.RunAsync<IMenuService, List<AdmMenu>>(s => s.GetMenusAsync(adminRoleId, ho.BranchId, ho.CompanyId));
        Assert.DoesNotContain(branchMenus, m => m.MenuId == moduleMenu.MenuId);

        // An unlicensed module's menus are hidden from every branch.
        await _factory.DbAsync(async db =>
        {
            (await db.AdmBusinessModules.SingleAsync(m => m.ModuleCode == moduleCode)).IsLicensed = false;
            return await db.SaveChangesAsync();
        });
        // Once IsLicensed is false, GetMenusAsync hides the menu even without a branch or company,
        // unlike the business-type switch.
        Assert.DoesNotContain(await _factory.RunAsync<IMenuService, List<AdmMenu>>(s => s.GetMenusAsync(adminRoleId)),
            m => m.MenuId == moduleMenu.MenuId);
    }

    [Fact]
    public async Task Number_series_follow_in_order_and_preview_does_not_consume()
    {
        var ho = await HoAsync();
        // PreviewAsync reports the next number without consuming it, which is why the first
        // GenerateAsync returns the same value.
        var preview = await _factory.RunAsync<INumberSeriesService, string>(s => s.PreviewAsync(ho.BranchId, "INVENTORY", "BRAND"));
        var first = await _factory.RunAsync<INumberSeriesService, string>(s => s.GenerateAsync(ho.BranchId, "INVENTORY", "BRAND"));
        var second = await _factory.RunAsync<INumberSeriesService, string>(s => s.GenerateAsync(ho.BranchId, "INVENTORY", "BRAND"));
        Assert.Equal(preview, first);
        // These values hold only while the INVENTORY/BRAND series is unused in this fixture:
        // prefix BR and four digits give BR0001, then BR0002.
        Assert.Equal("BR0001", first);
        Assert.Equal("BR0002", second);

        // GenerateOrCreateAsync creates the missing TEST/NEW series on first use. With the NEW
        // prefix and three digits the first value is NEW001, and the second call continues from
        // the created series with NEW002.
        Assert.Equal("NEW001", await _factory.RunAsync<INumberSeriesService, string>(s => s.GenerateOrCreateAsync(ho.BranchId, "TEST", "NEW", "New", 3, "NEW")));
        Assert.Equal("NEW002", await _factory.RunAsync<INumberSeriesService, string>(s => s.GenerateOrCreateAsync(ho.BranchId, "TEST", "NEW", "New", 3, "NEW")));

        var seriesId = await _factory.DbAsync(db => db.AdmNumberSeries
            .Where(x => x.ModuleCode == "TEST" && x.TransactionCode == "NEW").Select(x => x.NumberSeriesId).SingleAsync());
        // ResetAsync yields no value, so the lambda returns true only to fit the result type of
        // RunAsync; after the reset the preview is back to NEW001.
        await _factory.RunAsync<INumberSeriesService, bool>(async s => { await s.ResetAsync(seriesId); return true; });
        Assert.Equal("NEW001", await _factory.RunAsync<INumberSeriesService, string>(s => s.PreviewAsync(ho.BranchId, "TEST", "NEW")));

        // An unknown transaction code throws InvalidOperationException instead of creating a
        // series, unlike GenerateOrCreateAsync.
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            _factory.RunAsync<INumberSeriesService, string>(s => s.GenerateAsync(ho.BranchId, "INVENTORY", "NO_SUCH")));
    }

    [Fact]
    public async Task Company_settings_and_tally_log()
    {
        var ho = await HoAsync();
        // Tally integration starts switched off for the seeded company.
        Assert.False(await _factory.RunAsync<IGlobalConfigurationService, bool>(s => s.IsTallyIntegrationEnabledAsync(ho.CompanyId)));
        var settings = (await _factory.RunAsync<IGlobalConfigurationService, GlobalConfigurationDto?>(s => s.GetAsync(ho.CompanyId)))!;
        Assert.False(settings.EnableTallyIntegration);
        settings.EnableTallyIntegration = true;
        // Saving the loaded DTO updates the existing configuration row, so the returned Id equals
        // its GlobalConfigurationId rather than a new id.
        var saved = await _factory.RunAsync<IGlobalConfigurationService, GlobalConfigurationSaveResultDto>(s => s.SaveAsync(settings, "TEST"));
        Assert.True(saved.Success);
        Assert.Equal(settings.GlobalConfigurationId, saved.Id);
        Assert.True(await _factory.RunAsync<IGlobalConfigurationService, bool>(s => s.IsTallyIntegrationEnabledAsync(ho.CompanyId)));

        foreach (var type in new[] { "ledger", "item" })
        {
            await _factory.RunAsync<ITallyIntegrationHistoryService, TallyIntegrationHistoryDto>(s => s.AddAsync(new TallyIntegrationHistoryDto
            {
                CompanyId = ho.CompanyId, BranchId = ho.BranchId, MasterType = type, Direction = "Export", RecordCount = 2, Success = true
            }, "TEST"));
            // The short pause keeps the creation times of the two log entries apart, because
            // GetRecentAsync with a limit of 1 is expected to return only the later entry, item.
            await Task.Delay(20);
        }
        var recent = await _factory.RunAsync<ITallyIntegrationHistoryService, IReadOnlyList<TallyIntegrationHistoryDto>>(s => s.GetRecentAsync(ho.CompanyId, ho.BranchId, 1));
        Assert.Equal("item", Assert.Single(recent).MasterType);
    }

    [Fact]
    public async Task Saves_stamp_audit_columns_and_removes_are_soft()
    {
        var ho = await HoAsync();
        var role = new AdmRole { RoleCode = "AUDIT", RoleName = "Audit", UserCreated = "TEST" };
        await _factory.DbAsync(async db => { db.AdmRoles.Add(role); return await db.SaveChangesAsync(); });

        var created = await _factory.DbAsync(db => db.AdmRoles.AsNoTracking().SingleAsync(r => r.RoleCode == "AUDIT"));
        // SaveChanges stamps UserCreatedOn on insert, checked against a five-minute window rather
        // than an exact time; UserModifiedOn stays null until the first update.
        Assert.True(created.UserCreatedOn > DateTime.UtcNow.AddMinutes(-5));
        Assert.Null(created.UserModifiedOn);

        await _factory.DbAsync(async db =>
        {
            var r = await db.AdmRoles.SingleAsync(x => x.RoleCode == "AUDIT");
            r.RoleName = "Audit 2";
            // UserCreatedOn is moved back a year before saving, yet the assertion below expects
            // the original value, so an update keeps the stored creation time.
            r.UserCreatedOn = DateTime.UtcNow.AddYears(-1);
            return await db.SaveChangesAsync();
        });
        var modified = await _factory.DbAsync(db => db.AdmRoles.AsNoTracking().SingleAsync(r => r.RoleCode == "AUDIT"));
        Assert.NotNull(modified.UserModifiedOn);
        Assert.Equal(created.UserCreatedOn, modified.UserCreatedOn);

        await _factory.DbAsync(async db =>
        {
            // Remove becomes a soft delete. A query filter hides the row from normal queries,
            // while IgnoreQueryFilters still finds it with IsDeleted and DeletedOn set.
            db.AdmRoles.Remove(await db.AdmRoles.SingleAsync(x => x.RoleCode == "AUDIT"));
            return await db.SaveChangesAsync();
        });
        Assert.False(await _factory.DbAsync(db => db.AdmRoles.AnyAsync(r => r.RoleCode == "AUDIT")));
        var deleted = await _factory.DbAsync(db => db.AdmRoles.IgnoreQueryFilters().SingleAsync(r => r.RoleCode == "AUDIT"));
        Assert.True(deleted.IsDeleted);
        Assert.NotNull(deleted.DeletedOn);
    }

    [Fact]
    public async Task Generic_services_repositories_and_unit_of_work()
    {
        var ho = await HoAsync();
        // The root group with the lowest GroupCode becomes the parent. The child code appends 999
        // to it, so a root code of 1 would give 1999.
        var root = await _factory.DbAsync(db => db.AccGroups.Where(g => g.ParentGroupId == null).OrderBy(g => g.GroupCode).FirstAsync());

        using var scope = _factory.Services.CreateScope();
        var entities = scope.ServiceProvider.GetRequiredService<IEntityService<AccGroup>>();
        var group = new AccGroup
        {
            BranchId = ho.BranchId, ParentGroupId = root.AccGroupId, GroupCode = root.GroupCode + "999", GroupName = "Generic",
            UserCreated = "TEST"
        };
        await entities.AddAsync(group);
        Assert.Equal("Generic", (await entities.GetByIdAsync(group.AccGroupId))!.GroupName);
        var spec = new AccGroupByParentSpecification(root.AccGroupId);
        // The specification selects groups by parent id, and the new child must be among them.
        Assert.Equal(root.GroupCode + "999", (await entities.FirstOrDefaultAsync(spec))!.GroupCode);
        var children = await entities.CountAsync(spec);
        // CountAsync and ListAsync on the same specification must agree; children is kept to check
        // the delete below.
        Assert.Equal(children, (await entities.ListAsync(spec)).Count);

        await scope.ServiceProvider.GetRequiredService<IWriteService<AccGroup>>().DeleteAsync(group);
        // Deleting through IWriteService lowers the count seen by IReadService by exactly one, so
        // 4 children before the delete leave 3.
        Assert.Equal(children - 1, await scope.ServiceProvider.GetRequiredService<IReadService<AccGroup>>().CountAsync(spec));

        // A rolled-back unit of work leaves nothing behind; a committed one saves.
        var unitOfWork = scope.ServiceProvider.GetRequiredService<UnitOfWork>();
        var roles = scope.ServiceProvider.GetRequiredService<RepositoryFactory>().Create<AdmRole>();
        // SaveChangesAsync writes the role inside the open transaction and
        // RollbackTransactionAsync discards it; DbAsync then confirms that no ROLLBACK row
        // remains.
        await unitOfWork.BeginTransactionAsync();
        await roles.AddAsync(new AdmRole { RoleCode = "ROLLBACK", RoleName = "Rollback", UserCreated = "TEST" });
        await unitOfWork.SaveChangesAsync();
        await unitOfWork.RollbackTransactionAsync();
        Assert.False(await _factory.DbAsync(db => db.AdmRoles.AnyAsync(r => r.RoleCode == "ROLLBACK")));

        // The commit path uses a UnitOfWork and a RepositoryFactory resolved from a new scope. No
        // SaveChangesAsync is called, so the assertion depends on CommitTransactionAsync saving
        // the pending role.
        using var next = _factory.Services.CreateScope();
        unitOfWork = next.ServiceProvider.GetRequiredService<UnitOfWork>();
        await unitOfWork.BeginTransactionAsync();
        await next.ServiceProvider.GetRequiredService<RepositoryFactory>().Create<AdmRole>()
            .AddAsync(new AdmRole { RoleCode = "COMMIT", RoleName = "Commit", UserCreated = "TEST" });
        await unitOfWork.CommitTransactionAsync();
        Assert.True(await _factory.DbAsync(db => db.AdmRoles.AnyAsync(r => r.RoleCode == "COMMIT")));
    }
}
