/*
 * Builds read-only cylinder reports for one branch from the EF Core context. The reports are the
 * posted movement history of one cylinder, current status and stock lists of cylinders, a
 * date-bounded movement register, a per-item reconciliation of openings and posted movements
 * against cylinders at store, a test-due list, and the paged item-change audit with its count.
 * Each method runs its own no-tracking queries and returns new DTOs or entities, so calls share no
 * state beyond the injected context. Names are looked up in two ways: some methods read them
 * through correlated subqueries or navigation properties inside the database projection, while
 * others load cylinders first and then fetch item, ledger and unit names in three batched
 * dictionary queries joined in memory.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS;

/// <summary>
/// Read-only cylinder tracking reports. All queries are branch-scoped
/// and exclude soft-deleted rows; transaction-based reports only use
/// posted transactions.
/// </summary>
public class CtmReportService : ICtmReportService
{
    /// <summary>
    /// The only state the class holds. Every query goes through this context, and since all reads
    /// use AsNoTracking, nothing returned is tracked for a later save.
    /// </summary>
    private readonly ErpDbContext _context;

    /// <summary>
    /// The context is stored as given; no method here opens or disposes it.
    /// </summary>
    public CtmReportService(ErpDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Returns one row per posted transaction detail for the cylinder, newest RefDate first. The
    /// detail and its transaction header must both be undeleted, and the header must belong to the
    /// branch. The ledger name is read by a correlated subquery in the projection and becomes an
    /// empty string when no ledger row matches.
    /// </summary>
    public async Task<List<CtmCylinderHistoryDto>> CylinderHistoryAsync(
        long branchId, long cylinderId)
    {
        // The Include names the header, but the Select projection is what reads its fields. The
        // Transaction null check drops details that have no header.
        return await _context.CtmTransactionDetails.AsNoTracking()
            .Include(x => x.Transaction)
            .Where(x => x.CylinderId == cylinderId
                && !x.IsDeleted
                && x.Transaction != null
                && x.Transaction.BranchId == branchId
                && x.Transaction.Status == CtmTransactionStatus.Posted
                && !x.Transaction.IsDeleted)
            .OrderByDescending(x => x.Transaction.RefDate)
            .Select(x => new CtmCylinderHistoryDto
            {
                CtmTransactionId = x.CtmTransactionId.Value,
                RefNo = x.Transaction.RefNo,
                RefDate = x.Transaction.RefDate,
                MoveType = x.Transaction.MoveType,
                Status = x.Transaction.Status,
                LedgerId = x.Transaction.LedgerId,
                LedgerName = _context.AccLedgers
                    .Where(l => l.AccLedgerId == x.Transaction.LedgerId)
                    .Select(l => l.LedgerName).FirstOrDefault() ?? "",
                TruckNo = x.Transaction.TruckNo,
                Rate = x.Rate,
                BillingQty = x.BillingQty,
                CylinderRemarks = x.CylinderRemarks
            })
            .ToListAsync();
    }

    /// <summary>
    /// Lists every undeleted cylinder of the branch, optionally narrowed by current item and by
    /// owner ledger; a null filter means no narrowing on that field.
    /// </summary>
    public async Task<List<CtmCylinderDto>> CurrentStatusAsync(
        long branchId, long? itemId, long? ownerLedgerId)
    {
        var query = _context.CtmCylinders.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (itemId.HasValue)
            query = query.Where(x => x.CurrentItemId == itemId.Value);
        if (ownerLedgerId.HasValue)
            query = query.Where(x => x.OwnerLedgerId == ownerLedgerId.Value);

        // The cylinders are materialised here so the three name lookups below can run as batched
        // queries keyed only by the ids actually present, rather than one lookup per row.
        var cylinders = await query.ToListAsync();

        // Distinct keeps each id once in the IN list. With no cylinders, all three lists are empty
        // and the lookups return empty dictionaries.
        var itemIds = cylinders.Select(x => x.CurrentItemId).Distinct().ToList();
        var ownerIds = cylinders.Select(x => x.OwnerLedgerId).Distinct().ToList();
        var unitIds = cylinders.Select(x => x.UnitId).Distinct().ToList();

        var itemNames = await _context.InvItems.AsNoTracking()
            .Where(x => itemIds.Contains(x.InvItemId))
            .ToDictionaryAsync(x => x.InvItemId, x => x.ItemName);
        var ownerNames = await _context.AccLedgers.AsNoTracking()
            .Where(x => ownerIds.Contains(x.AccLedgerId))
            .ToDictionaryAsync(x => x.AccLedgerId, x => x.LedgerName);
        var unitSymbols = await _context.InvUnits.AsNoTracking()
            .Where(x => unitIds.Contains(x.InvUnitId))
            .ToDictionaryAsync(x => x.InvUnitId, x => x.Symbol);

        // Sorting by cylinder name happens in memory after the lookups. GetValueOrDefault yields
        // null for a unit, item or owner id with no matching row, so these name fields can be null
        // here, unlike the empty-string fallback in the transaction-based reports.
        return cylinders.OrderBy(x => x.CylinderName).Select(x => new CtmCylinderDto
        {
            CtmCylinderId = x.CtmCylinderId,
            BranchId = x.BranchId,
            CylinderName = x.CylinderName,
            OriginalNo = x.OriginalNo,
            QrCode = x.QrCode,
            Capacity = x.Capacity,
            UnitId = x.UnitId,
            UnitSymbol = unitSymbols.GetValueOrDefault(x.UnitId),
            CurrentItemId = x.CurrentItemId,
            ItemName = itemNames.GetValueOrDefault(x.CurrentItemId),
            OwnerLedgerId = x.OwnerLedgerId,
            OwnerName = ownerNames.GetValueOrDefault(x.OwnerLedgerId),
            PurchaseOn = x.PurchaseOn,
            TestOn = x.TestOn,
            Status = x.Status,
            MovementStatus = x.MovementStatus,
            CurrentLedgerId = x.CurrentLedgerId,
            StatusRef = x.StatusRef,
            IsActive = x.IsActive,
            Remarks = x.Remarks
        }).ToList();
    }

    /// <summary>
    /// Only the date part of each bound is used. A from at 14:30 on day D still takes rows from
    /// midnight at the start of D, and a to on day E takes rows up to but not including midnight at
    /// the start of day E+1. A from date later than the to date gives an empty list.
    /// </summary>
    public async Task<List<CtmMovementDto>> MovementRegisterAsync(
        long branchId, DateTime from, DateTime to, CtmMoveType? moveType)
    {
        // The from and to bounds are both inclusive on RefDate.
        var query = _context.CtmTransactionDetails.AsNoTracking()
            .Include(x => x.Transaction)
            .Where(x => x.Transaction != null
                && x.Transaction.BranchId == branchId
                && x.Transaction.Status == CtmTransactionStatus.Posted
                && !x.Transaction.IsDeleted
                && !x.IsDeleted
                && x.Transaction.RefDate >= from.Date
                && x.Transaction.RefDate < to.Date.AddDays(1));

        // A null moveType keeps all move types; a value keeps only details whose transaction
        // header has that move type.
        if (moveType.HasValue)
            query = query.Where(x => x.Transaction.MoveType == moveType.Value);

        // Item and ledger names come from correlated subqueries and fall back to an empty string.
        // CylinderName is taken from the detail row itself, not from the cylinder table.
        return await query.OrderByDescending(x => x.Transaction.RefDate)
            .Select(x => new CtmMovementDto
            {
                CtmTransactionId = x.CtmTransactionId.Value,
                RefNo = x.Transaction.RefNo,
                RefDate = x.Transaction.RefDate,
                MoveType = x.Transaction.MoveType,
                Status = x.Transaction.Status,
                ItemId = x.ItemId,
                ItemName = _context.InvItems.Where(i => i.InvItemId == x.ItemId)
                    .Select(i => i.ItemName).FirstOrDefault() ?? "",
                CylinderId = x.CylinderId,
                CylinderName = x.CylinderName,
                LedgerId = x.Transaction.LedgerId,
                LedgerName = _context.AccLedgers
                    .Where(l => l.AccLedgerId == x.Transaction.LedgerId)
                    .Select(l => l.LedgerName).FirstOrDefault() ?? "",
                CylinderQty = x.CylinderQty,
                BillingQty = x.BillingQty,
                TruckNo = x.Transaction.TruckNo,
                Remarks = x.CylinderRemarks
            })
            .ToListAsync();
    }

    /// <summary>
    /// Cylinder-item stock reconciliation:
    /// opening (quantity openings) + inward - outward
    /// reconciled against the physical count of cylinders with
    /// CurrentItemId = item and Status = AtStore.
    /// </summary>
    public async Task<List<CtmReconciliationDto>> ReconciliationAsync(long branchId)
    {
        // Openings are summed per item over every undeleted opening row of the branch, with no
        // date limit, matching the all-dates movement totals below.
        var openingByItem = await _context.CtmQuantityOpenings.AsNoTracking()
            .Where(x => x.BranchId == branchId && !x.IsDeleted)
            .GroupBy(x => x.ItemId)
            .Select(g => new { ItemId = g.Key, Opening = g.Sum(x => x.OpeningQty) })
            .ToListAsync();

        // Every posted, non-deleted detail counts, whatever its date. Sales, EmptyOutward
        // and Scrap add to Outward; EmptyCylinderReturn, StockIn, SalesReturn, EmptyOutwardReturn and
        // DamageReturn add to Inward. A move type in neither list adds to neither total, so a new move type has
        // to be placed here deliberately.
        var movementByItem = await _context.CtmTransactionDetails.AsNoTracking()
            .Where(x => x.Transaction != null
                && x.Transaction.BranchId == branchId
                && x.Transaction.Status == CtmTransactionStatus.Posted
                && !x.Transaction.IsDeleted
                && !x.IsDeleted)
            .GroupBy(x => x.ItemId)
            .Select(g => new
            {
                ItemId = g.Key,
                Outward = g.Sum(x => x.Transaction.MoveType == CtmMoveType.Sales
                    || x.Transaction.MoveType == CtmMoveType.EmptyOutward
                    || x.Transaction.MoveType == CtmMoveType.Scrap
                        ? x.CylinderQty : 0),
                Inward = g.Sum(x => x.Transaction.MoveType == CtmMoveType.EmptyCylinderReturn
                    || x.Transaction.MoveType == CtmMoveType.StockIn
                    || x.Transaction.MoveType == CtmMoveType.SalesReturn
                    || x.Transaction.MoveType == CtmMoveType.EmptyOutwardReturn
                    || x.Transaction.MoveType == CtmMoveType.DamageReturn
                        ? x.CylinderQty : 0)
            })
            .ToListAsync();

        // The physical side counts cylinder rows, not quantities: each non-deleted cylinder whose
        // Status is AtStore adds one to the item it currently holds. IsActive is not checked here.
        var physicalByItem = await _context.CtmCylinders.AsNoTracking()
            .Where(x => x.BranchId == branchId
                && !x.IsDeleted
                && x.Status == CtmCylinderStatus.AtStore)
            .GroupBy(x => x.CurrentItemId)
            .Select(g => new { ItemId = g.Key, Qty = g.Count() })
            .ToListAsync();

        // Names come only from items of this branch. An item id from another branch, or with no
        // item row, gets an empty name in the result, which then sorts first.
        var itemNames = await _context.InvItems.AsNoTracking()
            .Where(x => x.BranchId == branchId)
            .ToDictionaryAsync(x => x.InvItemId, x => x.ItemName);

        // An item shows up if it has any opening, any posted movement or any cylinder that is AtStore.
        // Items missing from a source get 0 for that column in the loop below.
        var allItemIds = openingByItem.Select(x => x.ItemId)
            .Union(movementByItem.Select(x => x.ItemId))
            .Union(physicalByItem.Select(x => x.ItemId))
            .Distinct();

        var result = new List<CtmReconciliationDto>();
        // Worked case: opening 10, inward 4 and outward 7 give a book figure of 10 + 4 - 7 = 7. If
        // six cylinders of that item are AtStore, the row carries Opening 10, Inward 4, Outward 7
        // and 6 in OutstandingPerCylinder. This method only fills the columns and computes no
        // difference itself.
        foreach (var itemId in allItemIds)
        {
            // Each lookup returns the source row for this item or null, and each null becomes 0 in
            // the DTO below.
            var op = openingByItem.FirstOrDefault(x => x.ItemId == itemId);
            var mv = movementByItem.FirstOrDefault(x => x.ItemId == itemId);
            var ph = physicalByItem.FirstOrDefault(x => x.ItemId == itemId);
            result.Add(new CtmReconciliationDto
            {
                ItemId = itemId,
                ItemName = itemNames.GetValueOrDefault(itemId) ?? "",
                Opening = op?.Opening ?? 0,
                Outward = mv?.Outward ?? 0,
                Inward = mv?.Inward ?? 0,
                OutstandingPerCylinder = ph?.Qty ?? 0
            });
        }

        // Sorted by item name in memory, after the empty-string fallback has been applied.
        return result.OrderBy(x => x.ItemName).ToList();
    }

    /// <summary>
    /// Cylinders whose next test is due within the day window
    /// (TestOn + NextTestDurationDays &lt;= today + withinDays).
    /// A cylinder never tested is always due. Returned and scrapped
    /// cylinders are excluded.
    /// </summary>
    public async Task<List<CtmCylinderDto>> TestDueAsync(long branchId, int withinDays)
    {
        // DateTime.Today is midnight of the server's local date, so cutOff is midnight withinDays
        // days ahead. Example: a cylinder tested on day D with NextTestDurationDays 365 and
        // withinDays 30 is listed once D + 365 is at or before today + 30. Zero lists only
        // cylinders due by today; a negative value lists only those overdue by more than that many
        // days.
        var cutOff = DateTime.Today.AddDays(withinDays);

        // The order puts never-tested cylinders first by giving them DateTime.MinValue, then the
        // rest by earliest due date. IsActive and MovementStatus play no part in the filter.
        var cylinders = await _context.CtmCylinders.AsNoTracking()
            .Where(x => x.BranchId == branchId
                && !x.IsDeleted
                && x.Status != CtmCylinderStatus.ReturnedToOwner
                && x.Status != CtmCylinderStatus.Scrapped
                && (x.TestOn == null
                    || x.TestOn.Value.AddDays(x.NextTestDurationDays) <= cutOff))
            .OrderBy(x => x.TestOn == null
                ? DateTime.MinValue
                : x.TestOn.Value.AddDays(x.NextTestDurationDays))
            .ToListAsync();

        // Same batched name lookup as in CurrentStatusAsync; names with no matching row stay null.
        var itemIds = cylinders.Select(x => x.CurrentItemId).Distinct().ToList();
        var ownerIds = cylinders.Select(x => x.OwnerLedgerId).Distinct().ToList();
        var unitIds = cylinders.Select(x => x.UnitId).Distinct().ToList();

        var itemNames = await _context.InvItems.AsNoTracking()
            .Where(x => itemIds.Contains(x.InvItemId))
            .ToDictionaryAsync(x => x.InvItemId, x => x.ItemName);
        var ownerNames = await _context.AccLedgers.AsNoTracking()
            .Where(x => ownerIds.Contains(x.AccLedgerId))
            .ToDictionaryAsync(x => x.AccLedgerId, x => x.LedgerName);
        var unitSymbols = await _context.InvUnits.AsNoTracking()
            .Where(x => unitIds.Contains(x.InvUnitId))
            .ToDictionaryAsync(x => x.InvUnitId, x => x.Symbol);

        // Unlike CurrentStatusAsync, this mapping copies NextTestDurationDays but not
        // MovementStatus or CurrentLedgerId, so those DTO fields keep their defaults.
        return cylinders.Select(x => new CtmCylinderDto
        {
            CtmCylinderId = x.CtmCylinderId,
            BranchId = x.BranchId,
            CylinderName = x.CylinderName,
            OriginalNo = x.OriginalNo,
            QrCode = x.QrCode,
            Capacity = x.Capacity,
            UnitId = x.UnitId,
            UnitSymbol = unitSymbols.GetValueOrDefault(x.UnitId),
            CurrentItemId = x.CurrentItemId,
            ItemName = itemNames.GetValueOrDefault(x.CurrentItemId),
            OwnerLedgerId = x.OwnerLedgerId,
            OwnerName = ownerNames.GetValueOrDefault(x.OwnerLedgerId),
            PurchaseOn = x.PurchaseOn,
            TestOn = x.TestOn,
            NextTestDurationDays = x.NextTestDurationDays,
            Status = x.Status,
            StatusRef = x.StatusRef,
            IsActive = x.IsActive,
            Remarks = x.Remarks
        }).ToList();
    }

    /// <summary>
    /// Cylinder-wise stock view - one row per active cylinder with the
    /// given movement status, its current item, owner and unit.
    /// Optional free-text search over cylinder name, original no,
    /// QR code and track id.
    /// </summary>
    public async Task<List<CtmCylinderDto>> CylinderStocksAsync(
        long branchId, string? search, long? itemId,
        CtmCylinderMovementStatus movementStatus = CtmCylinderMovementStatus.StockIn)
    {
        // The default movementStatus is StockIn, so callers that don't pass a status see only
        // cylinders with a StockIn movement status. Inactive cylinders are always excluded.
        var query = _context.CtmCylinders.AsNoTracking()
            .Where(x => x.BranchId == branchId
                && !x.IsDeleted && x.IsActive
                && x.MovementStatus == movementStatus);

        // A null, empty or whitespace-only search applies no text filter.
        if (!string.IsNullOrWhiteSpace(search))
        {
            // Trimming means "  A12 " searches for "A12"; each field is matched as a substring.
            var s = search.Trim();
            // The nullable fields are checked for null before Contains; CylinderName is matched
            // without that check.
            query = query.Where(x => x.CylinderName.Contains(s)
                || (x.OriginalNo != null && x.OriginalNo.Contains(s))
                || (x.QrCode != null && x.QrCode.Contains(s))
                || (x.TrackId != null && x.TrackId.Contains(s)));
        }
        // The item filter combines with the text filter, so a row must pass both.
        if (itemId.HasValue)
            query = query.Where(x => x.CurrentItemId == itemId.Value);

        // Unlike the batched lookups elsewhere, names here come through the Unit, CurrentItem and
        // OwnerLedger navigations inside one database projection, and a null navigation gives a
        // null name. Rows are ordered by item name, then cylinder name. PurchaseOn,
        // NextTestDurationDays and Remarks are not filled.
        return await query
            .OrderBy(x => x.CurrentItem.ItemName).ThenBy(x => x.CylinderName)
            .Select(x => new CtmCylinderDto
            {
                CtmCylinderId = x.CtmCylinderId,
                BranchId = x.BranchId,
                CylinderName = x.CylinderName,
                OriginalNo = x.OriginalNo,
                QrCode = x.QrCode,
                TrackId = x.TrackId,
                Capacity = x.Capacity,
                UnitId = x.UnitId,
                UnitSymbol = x.Unit != null ? x.Unit.Symbol : null,
                CurrentItemId = x.CurrentItemId,
                ItemName = x.CurrentItem != null ? x.CurrentItem.ItemName : null,
                OwnerLedgerId = x.OwnerLedgerId,
                OwnerName = x.OwnerLedger != null ? x.OwnerLedger.LedgerName : null,
                TestOn = x.TestOn,
                Status = x.Status,
                MovementStatus = x.MovementStatus,
                StatusRef = x.StatusRef,
                IsActive = x.IsActive
            })
            .ToListAsync();
    }

    /// <summary>
    /// Item-change history - audit rows recorded when a cylinder's
    /// current item was changed. Global over the branch, newest first.
    /// </summary>
    public async Task<List<CtmCylinderItemHistory>> ItemChangeHistoryAsync(
        long branchId, int pageNo = 1, int pageSize = Int32.MaxValue)
    {
        // Rows belonging to deleted cylinders are left out.
        return await _context.CtmCylinderItemHistories.AsNoTracking()
            .Include(x => x.Cylinder)
            .Include(x => x.OldItem)
            .Include(x => x.NewItem)
            .Where(x => x.Cylinder != null && x.Cylinder.BranchId == branchId
                && !x.Cylinder.IsDeleted)
            .OrderByDescending(x => x.ChangedOn)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .ToListAsync();
    }

    /// <summary>
    /// Total item-change history rows for the branch.
    /// </summary>
    public Task<int> ItemChangeHistoryCountAsync(long branchId)
    {
        // Uses the same branch and undeleted-cylinder filter as ItemChangeHistoryAsync, so the
        // count matches the rows that method pages through. For example, with 45 rows and pageSize
        // 20, pages 1 to 3 skip 0, 20 and 40 rows, and the last page returns 5.
        return _context.CtmCylinderItemHistories.AsNoTracking()
            .Where(x => x.Cylinder != null && x.Cylinder.BranchId == branchId
                && !x.Cylinder.IsDeleted)
            .CountAsync();
    }
}
