/*
 * Builds the CTMS master data a test needs inside one DbContext scope and writes it all with a
 * single save. It reads the seeded HO branch and account groups, then adds new entities linked
 * through navigation properties rather than ids, so one SaveChangesAsync inserts them in the right
 * order. Only after that save are the generated keys read into a CtmsWorld. Calling it again with
 * another tag reuses the party groups and the tax ledgers, while every other row is new.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Administration;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Accounts;
using IxneRex.Core.Enums.CTMS;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>Ids of the CTMS masters one test made.</summary>
public record CtmsWorld(long BranchId, long CustomerId, long OwnerId, long ItemId, long Item2Id, long UnitId,
    long VehicleId, long DriverId, string DriverName, long[] CylinderIds);

/// <summary>
/// Masters that no CTMS job creates (party groups and ledgers, tax ledgers, unit, items, cylinders,
/// vehicle, driver user), put in through the DbContext; <paramref name="tag"/> keeps codes unique.
/// </summary>
public static class CtmsTestData
{
    public static Task<CtmsWorld> CreateAsync(ErpFactory f, string tag, int cylinders = 3) => f.DbAsync(async db =>
    {
        // The seeded HO branch must exist exactly once. Setting its State is only tracked here and
        // reaches the database with the save at the end, together with the ledgers, whose State is
        // also Kerala.
        var branch = await db.AdmBranches.SingleAsync(x => x.BranchCode == "HO");
        var b = branch.BranchId;
        branch.State = "Kerala";
        // Reuses a group of this name in the branch, or else adds one under the group coded
        // parentCode. The new code is the parent code plus 901 when the name contains Debtor and
        // 902 otherwise, so Sundry Debtors under A01001 becomes A01001901. The lookup sees only
        // saved rows, not groups added earlier in the same call.
        async Task<AccGroup> Group(string name, string parentCode) =>
            await db.AccGroups.FirstOrDefaultAsync(x => x.BranchId == b && x.GroupName == name)
            ?? db.AccGroups.Add(new AccGroup
            {
                BranchId = b, GroupCode = parentCode + (name.Contains("Debtor") ? "901" : "902"), GroupName = name,
                ParentGroupId = (await db.AccGroups.SingleAsync(x => x.BranchId == b && x.GroupCode == parentCode)).AccGroupId
            }).Entity;
        var debtors = await Group("Sundry Debtors", "A01001");
        var creditors = await Group("Sundry Creditors", "L01001");
        var sales = await db.AccGroups.SingleAsync(x => x.BranchId == b && x.GroupCode == "I01003");
        var duties = await db.AccGroups.SingleAsync(x => x.BranchId == b && x.GroupCode == "L01001");
        AccLedger Ledger(string code, string name, AccGroup g, LedgerSystemType type = default) => db.AccLedgers.Add(new AccLedger
        {
            BranchId = b, LedgerCode = $"{tag}{code}", LedgerName = $"{name} {tag}", AccGroup = g, SystemLedgerType = type,
            State = "Kerala", CreditDays = 30, EnableBillWiseSettlement = true
        }).Entity;
        var customer = Ledger("C", "Customer", debtors);
        var owner = Ledger("O", "Owner", creditors);
        var salesLedger = Ledger("S", "Gas Sales", sales);
        // Only the CGST ledger is checked, and the SGST ledger is added alongside it, so calls for
        // later tags keep the pair made by the first call.
        if (!await db.AccLedgers.AnyAsync(x => x.BranchId == b && x.SystemLedgerType == LedgerSystemType.OutputCGST))
        {
            Ledger("CG", "Output CGST", duties, LedgerSystemType.OutputCGST);
            Ledger("SG", "Output SGST", duties, LedgerSystemType.OutputSGST);
        }
        var unit = db.InvUnits.Add(new InvUnit { BranchId = b, UnitCode = $"KG{tag}", UnitName = "Kilogram", Symbol = "kg" }).Entity;
        var groupId = await db.InvItemGroups.Where(x => x.BranchId == b).Select(x => x.InvItemGroupId).FirstAsync();
        InvItem Item(string code, string name) => db.InvItems.Add(new InvItem
        {
            BranchId = b, ItemCode = $"{code}{tag}", ItemName = $"{name} {tag}", InvItemGroupId = groupId, BaseUnit = unit,
            SalesLedger = salesLedger, HsnSacCode = "280440", GstRate = 18
        }).Entity;
        var oxygen = Item("OX", "Oxygen");
        var nitrogen = Item("NI", "Nitrogen");
        var driverRole = await db.AdmRoles.SingleAsync(x => x.RoleCode == "DRIVER");
        var driver = db.AdmUsers.Add(new AdmUser
        {
            BranchId = b, RoleId = driverRole.RoleId, UserCode = $"DRV{tag}", LoginName = $"driver{tag}",
            FullName = $"Driver {tag}", MobileNo = $"9000{tag}"
        }).Entity;
        var vehicle = db.CtmVehicles.Add(new CtmVehicle { BranchId = b, VehicleNumber = $"KL01{tag}", VehicleType = "Truck" }).Entity;
        // ToList runs the Adds now. The Select is lazy, so without ToList the cylinders would only
        // be added when their ids are read after the save, and they would come back without keys.
        // A cylinders count of 0 gives an empty id array.
        var cyls = Enumerable.Range(1, cylinders).Select(i => db.CtmCylinders.Add(new CtmCylinder
        {
            BranchId = b, CylinderName = $"{tag}-{i}", QrCode = $"QR{tag}{i}", TrackId = $"T{tag}{i}", Capacity = 47,
            Unit = unit, CurrentItem = oxygen, OwnerLedger = owner, Status = CtmCylinderStatus.AtStore,
            MovementStatus = CtmCylinderMovementStatus.StockIn, TestOn = DateTime.Today.AddYears(-5), NextTestDurationDays = 365
        }).Entity).ToList();
        await db.SaveChangesAsync();
        return new CtmsWorld(b, customer.AccLedgerId, owner.AccLedgerId, oxygen.InvItemId, nitrogen.InvItemId, unit.InvUnitId,
            vehicle.CtmVehicleId, driver.UserId, driver.FullName, cyls.Select(x => x.CtmCylinderId).ToArray());
    });
}
