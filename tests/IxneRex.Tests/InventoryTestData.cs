/*
 * Seeds inventory and accounts rows straight into the database for tests. Each helper runs in its
 * own context through ErpFactory.DbAsync and saves before returning. AddAsync lets a caller queue
 * an entity and hand back a delegate that reads the key only after the save. The purchase and
 * opening stock helpers first get or create the branch's current financial year. PurchaseAsync
 * also creates a new supplier ledger for each call.
 */
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.Inventory;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Tests;

/// <summary>
/// Masters and documents no job of this project creates (units, items, godowns, ledgers, purchases,
/// opening stock), put in through the DbContext of the HO branch. Codes are unique per call.
/// </summary>
public static class InventoryTestData
{
    /// <summary>
    /// Appends the first 8 of the GUID's 32 hex digits, in upper case, so UnitAsync yields "U"
    /// followed by eight hex characters.
    /// </summary>
    public static string NewCode(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8].ToUpperInvariant();

    /// <summary>
    /// FirstAsync throws if the HO branch has not been seeded.
    /// </summary>
    public static Task<long> BranchIdAsync(ErpFactory f) =>
        f.DbAsync(db => db.AdmBranches.Where(b => b.BranchCode == "HO").Select(b => b.BranchId).FirstAsync());

    public static Task<long> UnitAsync(ErpFactory f, long branchId) => AddAsync(f, db =>
    {
        var u = new InvUnit { BranchId = branchId, UnitCode = NewCode("U"), UnitName = "Numbers", Symbol = "Nos", UserCreated = "test" };
        db.InvUnits.Add(u);
        // Returns a delegate instead of the id, so the key is read after AddAsync has run
        // SaveChangesAsync.
        return () => u.InvUnitId;
    });

    public static Task<long> GodownAsync(ErpFactory f, long branchId) => AddAsync(f, db =>
    {
        // The name also gets a fresh code, so godown names do not repeat between calls.
        var g = new InvGodown { BranchId = branchId, GodownCode = NewCode("G"), GodownName = NewCode("Godown "), UserCreated = "test" };
        db.InvGodowns.Add(g);
        return () => g.InvGodownId;
    });

    public static Task<InvItem> ItemAsync(ErpFactory f, long branchId, long unitId,
        TrackingMode serial = TrackingMode.Disabled, TrackingMode batch = TrackingMode.Disabled, long? purchaseLedgerId = null) =>
        f.DbAsync(async db =>
        {
            var code = NewCode("IT");
            var item = new InvItem
            {
                BranchId = branchId, ItemCode = code, ItemName = "Item " + code, BaseUnitId = unitId,
                InvItemGroupId = await db.InvItemGroups.Where(g => g.BranchId == branchId).Select(g => g.InvItemGroupId).FirstAsync(),
                SerialNumberTrackingMode = serial, BatchTrackingMode = batch, PurchaseLedgerId = purchaseLedgerId, UserCreated = "test"
            };
            db.InvItems.Add(item);
            await db.SaveChangesAsync();
            return item;
        });

    public static Task<long> LedgerAsync(ErpFactory f, long branchId) => f.DbAsync(async db =>
    {
        var code = NewCode("L");
        var ledger = new AccLedger
        {
            BranchId = branchId, LedgerCode = code, LedgerName = "Ledger " + code, UserCreated = "test",
            AccGroupId = await db.AccGroups.Where(g => g.BranchId == branchId).Select(g => g.AccGroupId).FirstAsync()
        };
        db.AccLedgers.Add(ledger);
        await db.SaveChangesAsync();
        return ledger.AccLedgerId;
    });

    /// <summary>The branch's current open accounting year, made on first use.</summary>
    public static Task<long> FinancialYearAsync(ErpFactory f, long branchId) => f.DbAsync(async db =>
    {
        var fy = await db.AccFinancialYears.FirstOrDefaultAsync(x => x.BranchId == branchId && x.IsCurrent);
        // Only creates a year when the branch has none flagged current, so repeat calls reuse the
        // same year.
        if (fy == null)
        {
            fy = new AccFinancialYear
            {
                BranchId = branchId, Code = "FY2627", Name = "2026-2027", IsCurrent = true, UserCreated = "test",
                FromDate = new DateOnly(2026, 4, 1), ToDate = new DateOnly(2027, 3, 31)
            };
            db.AccFinancialYears.Add(fy);
            await db.SaveChangesAsync();
        }
        return fy.AccFinancialYearId;
    });

    /// <summary>A purchase with one line per (item, quantity, batch, serials one per line).</summary>
    public static async Task<AccPurchase> PurchaseAsync(ErpFactory f, long branchId,
        params (InvItem Item, decimal Qty, string? Batch, string? Serials)[] lines)
    {
        // The year and the supplier ledger are saved in their own contexts before the purchase
        // context opens; that ledger is used both as supplier and as every line's purchase ledger.
        var fyId = await FinancialYearAsync(f, branchId);
        var ledgerId = await LedgerAsync(f, branchId);
        return await f.DbAsync(async db =>
        {
            var purchase = new AccPurchase
            {
                BranchId = branchId, AccFinancialYearId = fyId, PurchaseNo = NewCode("PUR-"), PurchaseDate = new DateOnly(2026, 5, 4),
                SupplierLedgerId = ledgerId, SupplierInvoiceNo = NewCode("INV"), SupplierInvoiceDate = new DateOnly(2026, 5, 4), UserCreated = "test",
                Items = lines.Select((l, i) => new AccPurchaseItem
                {
                    LineNo = i + 1, InvItemId = l.Item.InvItemId, InvUnitId = l.Item.BaseUnitId, Quantity = l.Qty, Description = l.Item.ItemName,
                    BatchNo = l.Batch, SerialNumbers = l.Serials, PurchaseLedgerId = ledgerId, UserCreated = "test"
                }).ToList()
            };
            db.AccPurchases.Add(purchase);
            await db.SaveChangesAsync();
            return purchase;
        });
    }

    public static async Task OpeningStockAsync(ErpFactory f, long branchId, InvItem item, long godownId, decimal qty, decimal rate)
    {
        var fyId = await FinancialYearAsync(f, branchId);
        await AddAsync(f, db =>
        {
            db.InvItemOpeningStocks.Add(new InvItemOpeningStock
            {
                BranchId = branchId, AccFinancialYearId = fyId, InvItemId = item.InvItemId, InvGodownId = godownId, InvUnitId = item.BaseUnitId,
                Quantity = qty, BaseQuantity = qty, Rate = rate, StockValue = qty * rate, OpeningDate = new DateTime(2026, 4, 1), UserCreated = "test"
            });
            // No id is needed here, so the delegate returns 0.
            return () => 0L;
        });
    }

    private static Task<long> AddAsync(ErpFactory f, Func<ErpDbContext, Func<long>> add) => f.DbAsync(async db =>
    {
        // Runs the caller's add first, saves, then calls the delegate so it sees the generated
        // key.
        var id = add(db);
        await db.SaveChangesAsync();
        return id();
    });
}
