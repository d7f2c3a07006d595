/*
 * Creates, edits, posts, cancels and deletes the cylinder stock movements of one branch, and
 * writes the cylinder states that follow from them. SaveAsync checks a movement and stores it as a
 * draft with its lines numbered 1 to n. PostAsync uses StateAfter and Move to set each cylinder
 * line to the state of the move type and stamps it with "<move code> / <RefNo>". CancelAsync only
 * restores cylinders that still carry that exact stamp, so PostAsync and CancelAsync must build it
 * the same way. Every lookup is scoped by branchId and skips soft-deleted rows, and every outcome
 * is returned as a CtmTransactionResultDto built by Ok or Fail.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Enums.CTMS;
using IxneRex.Core.Extensions;
using IxneRex.Core.Interfaces;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;

namespace IxneRex.Infrastructure.Services.CTMS;

/// <summary>
/// CTMS stock movements (stock in, sales DC, empty receipt, ...): drafts are saved, then posted,
/// which moves each cylinder to the place and holder of the move type; cancel reverses a posted
/// movement and delete removes a draft.
/// </summary>
public class CtmTransactionService : ICtmTransactionService
{
    private readonly ErpDbContext _context;
    /// <summary>
    /// Supplies the running number inside RefNo; see GenerateRefNoAsync.
    /// </summary>
    private readonly INumberSeriesService _numberSeriesService;

    public CtmTransactionService(ErpDbContext context, INumberSeriesService numberSeriesService)
    {
        _context = context;
        _numberSeriesService = numberSeriesService;
    }

    /// <summary>
    /// Returns null when the id is unknown, belongs to another branch or is soft-deleted. The
    /// filtered Include loads only live lines, and the untracked entity is mapped straight to a
    /// DTO.
    /// </summary>
    public async Task<CtmTransactionEntryDto?> GetAsync(long id, long branchId)
    {
        var e = await _context.CtmTransactions.AsNoTracking()
            .Include(x => x.Details.Where(d => !d.IsDeleted))
            .FirstOrDefaultAsync(x => x.CtmTransactionId == id && x.BranchId == branchId && !x.IsDeleted);
        return e is null ? null : Map(e);
    }

    public async Task<List<CtmTransactionEntryDto>> SearchAsync(long branchId, CtmMoveType? moveType,
        CtmTransactionStatus? status, int pageNo, int pageSize)
    {
        // pageNo is 1-based: pageNo 3 with pageSize 20 skips 40 rows and takes 20. Ordering by id
        // after RefDate keeps movements with the same date in a fixed order across pages.
        var rows = await Filter(branchId, moveType, status)
            .OrderByDescending(x => x.RefDate).ThenByDescending(x => x.CtmTransactionId)
            .Skip((pageNo - 1) * pageSize).Take(pageSize)
            .Include(x => x.Details.Where(d => !d.IsDeleted))
            .ToListAsync();
        return rows.Select(Map).ToList();
    }

    /// <summary>
    /// Uses the same Filter as SearchAsync, so the total matches the pages it returns.
    /// </summary>
    public Task<int> CountAsync(long branchId, CtmMoveType? moveType, CtmTransactionStatus? status) =>
        Filter(branchId, moveType, status).CountAsync();

    /// <summary>
    /// Saves a new movement, or replaces the lines of a draft, as a draft; PostAsync moves the
    /// cylinders.
    /// </summary>
    public async Task<CtmTransactionResultDto> SaveAsync(CtmTransactionEntryDto dto, long branchId, string user)
    {
        // A default DateTime means no date was entered.
        if (dto.RefDate == default) return Fail("Enter the movement date.");
        // The party must be an active, undeleted ledger of this branch.
        if (!await _context.AccLedgers.AnyAsync(x => x.AccLedgerId == dto.LedgerId && x.BranchId == branchId && x.IsActive && !x.IsDeleted))
            return Fail("Select a valid party ledger.");

        // Rows with no item are blank entries. They are dropped before the count check and before
        // numbering.
        var lines = dto.Details.Where(x => x.ItemId > 0).ToList();
        if (lines.Count == 0) return Fail("Add at least one line.");
        // Also trims BookRefNo on the dto, or sets it to null when blank, and SetHeader later
        // stores that value, so this call must come before SetHeader.
        var headerError = await CheckBookRefAsync(dto, branchId);
        if (headerError != null) return Fail(headerError);

        var cylinderIds = lines.Where(x => x.CylinderId != null).Select(x => x.CylinderId!.Value).ToList();
        // Ids [5, 7, 5] give 3 against 2 distinct, so the save is refused.
        if (cylinderIds.Count != cylinderIds.Distinct().Count()) return Fail("A cylinder is listed more than once.");
        // Loaded untracked, so this is only used for checks and for filling in line defaults. A
        // cylinder of another branch, or a deleted one, is absent and fails the check below.
        var cylinders = await _context.CtmCylinders.AsNoTracking()
            .Where(x => cylinderIds.Contains(x.CtmCylinderId) && x.BranchId == branchId && !x.IsDeleted)
            .ToDictionaryAsync(x => x.CtmCylinderId);
        foreach (var line in lines.Where(x => x.CylinderId != null))
        {
            if (!cylinders.TryGetValue(line.CylinderId!.Value, out var cyl))
                return Fail($"Cylinder {line.CylinderName ?? line.CylinderId.ToString()} is not valid for this branch.");
            // The status the line was picked in must still hold, or the cylinder has moved since.
            if (line.CylinderStatus != null && cyl.Status != line.CylinderStatus)
                return Fail($"Cylinder {cyl.CylinderName} is now {cyl.Status}, no longer {line.CylinderStatus}.");
        }

        CtmTransaction entity;
        // An id above zero edits an existing draft; zero or less creates a new movement.
        if (dto.CtmTransactionId > 0)
        {
            var existing = await _context.CtmTransactions.Include(x => x.Details)
                .FirstOrDefaultAsync(x => x.CtmTransactionId == dto.CtmTransactionId && x.BranchId == branchId && !x.IsDeleted);
            if (existing is null) return Fail("Movement not found.");
            // Posted and cancelled movements keep their lines; only SaveHeaderAsync can still
            // change a posted header.
            if (existing.Status != CtmTransactionStatus.Draft) return Fail($"Only draft movements can be edited; {existing.RefNo} is {existing.Status}.");
            entity = existing;
            // The old lines are deleted outright, as a vehicle load's draft edit does: a soft-deleted
            // line would keep its LineNo and collide with the new lines in the unique index.
            await _context.CtmTransactionDetails.IgnoreQueryFilters()
                .Where(x => x.CtmTransactionId == entity.CtmTransactionId).ExecuteDeleteAsync();
            // ExecuteDeleteAsync removed the rows in the database without the change tracker. The
            // tracked copies are detached so that Clear does not make EF issue its own statements
            // for rows that are already gone.
            foreach (var old in entity.Details.ToList())
                _context.Entry(old).State = EntityState.Detached;
            entity.Details.Clear();
            entity.UserModified = user;
        }
        else
        {
            // The number is drawn before the entity is added: the series saves the shared context.
            var fy = await GetCurrentFyAsync(branchId);
            // A new movement always starts as Draft, with its FYear from the current financial
            // year and its RefNo taken from that year's series.
            entity = new CtmTransaction
            {
                BranchId = branchId, RefNo = await GenerateRefNoAsync(branchId, fy, dto.MoveType), FYear = fy,
                MoveType = dto.MoveType, Status = CtmTransactionStatus.Draft, UserCreated = user
            };
            _context.CtmTransactions.Add(entity);
        }

        // The party is set only here and not in SetHeader, so SaveHeaderAsync cannot change it.
        entity.LedgerId = dto.LedgerId;
        SetHeader(entity, dto);
        // Numbering restarts at 1 on every save, so the lines become 1..n in the order they were
        // entered, whatever LineNo the dto carried.
        var lineNo = 1;
        foreach (var line in lines)
        {
            // Every cylinder id passed the lookup above, so the indexer finds it.
            CtmCylinder? cyl = line.CylinderId != null ? cylinders[line.CylinderId.Value] : null;
            // Values entered on the line take priority, and the cylinder's own name, track id,
            // owner, capacity and unit fill any left null.
            entity.Details.Add(new CtmTransactionDetail
            {
                LineNo = lineNo++,
                FYear = entity.FYear,
                ItemId = line.ItemId,
                CylinderId = line.CylinderId,
                CylinderName = line.CylinderName ?? cyl?.CylinderName,
                TrackId = line.TrackId ?? cyl?.TrackId,
                RefTrackId = line.RefTrackId,
                BatchNo = line.BatchNo,
                CylinderRemarks = line.CylinderRemarks,
                OwnerLedgerId = line.OwnerLedgerId ?? cyl?.OwnerLedgerId,
                CylinderQty = line.CylinderQty,
                BillingQty = line.BillingQty,
                Capacity = line.Capacity ?? cyl?.Capacity,
                UnitId = line.UnitId ?? cyl?.UnitId,
                Rate = line.Rate,
                RentAmount = line.RentAmount,
                UserCreated = user
            });
        }
        // A missing rate counts as zero: lines (BillingQty 2, Rate 150) and (3, null) give 300.
        entity.GrandTotal = lines.Sum(x => x.BillingQty * x.Rate.GetValueOrDefault());

        // One save writes the header and the new lines together.
        await _context.SaveChangesAsync();
        return Ok($"Movement {entity.RefNo} saved as draft.", entity);
    }

    /// <summary>
    /// Changes only the header fields that SetHeader sets. Lines, party, move type and status stay
    /// as they are, and both draft and posted movements may be edited.
    /// </summary>
    public async Task<CtmTransactionResultDto> SaveHeaderAsync(CtmTransactionEntryDto dto, long branchId, string user)
    {
        var entity = await _context.CtmTransactions
            .FirstOrDefaultAsync(x => x.CtmTransactionId == dto.CtmTransactionId && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Movement not found.");
        if (entity.Status == CtmTransactionStatus.Cancelled) return Fail($"Movement {entity.RefNo} is cancelled.");
        if (dto.RefDate == default) return Fail("Enter the movement date.");
        // The stored move type replaces the one sent, so the book reference rules and uniqueness
        // apply to the real type. The dto's id keeps the movement from clashing with its own book
        // number.
        dto.MoveType = entity.MoveType;
        var headerError = await CheckBookRefAsync(dto, branchId);
        if (headerError != null) return Fail(headerError);

        SetHeader(entity, dto);
        entity.UserModified = user;
        await _context.SaveChangesAsync();
        return Ok($"Movement {entity.RefNo} header saved.", entity);
    }

    /// <summary>
    /// Moves every cylinder line to the status, movement and holder of the move type, records an
    /// item change when the line's item differs from the cylinder's, and marks the movement Posted.
    /// </summary>
    public async Task<CtmTransactionResultDto> PostAsync(long id, long branchId, string user)
    {
        var entity = await _context.CtmTransactions.Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.CtmTransactionId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Movement not found.");
        if (entity.Status != CtmTransactionStatus.Draft) return Fail($"Only draft movements can be posted; {entity.RefNo} is {entity.Status}.");

        // Lines without a cylinder are quantity-only and move nothing.
        var lines = entity.Details.Where(x => !x.IsDeleted && x.CylinderId != null).ToList();
        var cylinderIds = lines.Select(x => x.CylinderId!.Value).ToList();
        // Tracked, so the state changes below are written by the final save.
        var cylinders = await _context.CtmCylinders.Where(x => cylinderIds.Contains(x.CtmCylinderId))
            .ToDictionaryAsync(x => x.CtmCylinderId);
        // The same target state applies to every line of the movement.
        var (status, movement, withParty) = StateAfter(entity.MoveType);
        foreach (var line in lines)
        {
            var cyl = cylinders[line.CylinderId!.Value];
            // These states are final; a post that includes such a cylinder is refused.
            if (cyl.Status is CtmCylinderStatus.Scrapped or CtmCylinderStatus.ReturnedToOwner)
                return Fail($"Cylinder {cyl.CylinderName} is {cyl.Status} and cannot be moved.");
            // When the line carries a different item from the cylinder, the change is logged with
            // this RefNo and the cylinder takes the line's item.
            if (line.ItemId != cyl.CurrentItemId)
            {
                _context.CtmCylinderItemHistories.Add(new CtmCylinderItemHistory
                {
                    CtmCylinderId = cyl.CtmCylinderId, OldItemId = cyl.CurrentItemId, NewItemId = line.ItemId,
                    ChangedOn = DateTime.Now, Remarks = entity.RefNo, UserCreated = user
                });
                cyl.CurrentItemId = line.ItemId;
            }
            // The party ledger becomes the holder only for move types whose state is with the
            // party; otherwise the holder is cleared.
            Move(cyl, status, movement, withParty ? entity.LedgerId : null, $"{CtmMoveCodes.Code(entity.MoveType)} / {entity.RefNo}", user);
        }

        entity.Status = CtmTransactionStatus.Posted;
        entity.UserModified = user;
        await _context.SaveChangesAsync();
        return Ok($"Movement {entity.RefNo} posted.", entity);
    }

    /// <summary>
    /// Reverses a posted movement: each cylinder it still holds goes back to the state of its
    /// previous posted movement (or to the store when it has none). A billed sales DC is refused.
    /// </summary>
    public async Task<CtmTransactionResultDto> CancelAsync(long id, long branchId, string user)
    {
        var entity = await _context.CtmTransactions.Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.CtmTransactionId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Movement not found.");
        if (entity.Status != CtmTransactionStatus.Posted) return Fail($"Only posted movements can be cancelled; {entity.RefNo} is {entity.Status}.");
        // Any invoice link that is neither void nor deleted blocks the cancel.
        if (await _context.CtmInvoiceDcLinks.AnyAsync(x => x.CtmTransactionId == id && !x.IsVoid && !x.IsDeleted))
            return Fail($"Movement {entity.RefNo} is billed; cancel its invoice first.");

        // Must equal the stamp PostAsync wrote, or no cylinder will match.
        var statusRef = $"{CtmMoveCodes.Code(entity.MoveType)} / {entity.RefNo}";
        var cylinderIds = entity.Details.Where(x => !x.IsDeleted && x.CylinderId != null).Select(x => x.CylinderId!.Value).ToList();
        // A cylinder that has moved on under another reference keeps its current state.
        var cylinders = await _context.CtmCylinders
            .Where(x => cylinderIds.Contains(x.CtmCylinderId) && x.StatusRef == statusRef).ToListAsync();
        foreach (var cyl in cylinders)
        {
            // The cylinder's latest other posted, undeleted movement, taken by RefDate and then by
            // id, newest first.
            var previous = await _context.CtmTransactionDetails.AsNoTracking()
                .Where(d => d.CylinderId == cyl.CtmCylinderId && !d.IsDeleted && d.CtmTransactionId != id
                            && d.Transaction!.Status == CtmTransactionStatus.Posted && !d.Transaction.IsDeleted)
                .OrderByDescending(d => d.Transaction!.RefDate).ThenByDescending(d => d.CtmTransactionId)
                .Select(d => new { d.Transaction!.MoveType, d.Transaction.LedgerId })
                .FirstOrDefaultAsync();
            // With no earlier movement the StockIn state applies: at store, no holder. withParty
            // is then false, so previous! below is only read when previous exists.
            var (status, movement, withParty) = StateAfter(previous?.MoveType ?? CtmMoveType.StockIn);
            // The new stamp no longer matches this movement's stamp.
            Move(cyl, status, movement, withParty ? previous!.LedgerId : null, $"Cancelled / {entity.RefNo}", user);
        }

        entity.Status = CtmTransactionStatus.Cancelled;
        entity.UserModified = user;
        await _context.SaveChangesAsync();
        return Ok($"Movement {entity.RefNo} cancelled.", entity);
    }

    public async Task<CtmTransactionResultDto> DeleteAsync(long id, long branchId, string user)
    {
        var entity = await _context.CtmTransactions.Include(x => x.Details)
            .FirstOrDefaultAsync(x => x.CtmTransactionId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity is null) return Fail("Movement not found.");
        // Posted movements have moved cylinders, so they are cancelled rather than deleted.
        if (entity.Status != CtmTransactionStatus.Draft) return Fail($"Only draft movements can be deleted; cancel {entity.RefNo} instead.");

        // Lines are removed along with the header in the same save.
        foreach (var d in entity.Details.Where(x => !x.IsDeleted).ToList())
            _context.CtmTransactionDetails.Remove(d);
        entity.UserModified = user;
        _context.CtmTransactions.Remove(entity);
        await _context.SaveChangesAsync();
        return Ok($"Draft movement {entity.RefNo} deleted.", entity);
    }

    /// <summary>Where a cylinder stands after a move type, and whether the party then holds it.</summary>
    private static (CtmCylinderStatus Status, CtmCylinderMovementStatus Movement, bool WithParty) StateAfter(CtmMoveType moveType) => moveType switch
    {
        CtmMoveType.Sales => (CtmCylinderStatus.WithParty, CtmCylinderMovementStatus.Sales, true),
        CtmMoveType.EmptyCylinderReturn => (CtmCylinderStatus.AtStore, CtmCylinderMovementStatus.EmptyReceipt, false),
        CtmMoveType.EmptyOutward => (CtmCylinderStatus.AtFillingStation, CtmCylinderMovementStatus.EmptyOutForRefilling, true),
        CtmMoveType.SalesReturn => (CtmCylinderStatus.AtStore, CtmCylinderMovementStatus.SalesReturn, false),
        CtmMoveType.EmptyOutwardReturn => (CtmCylinderStatus.AtStore, CtmCylinderMovementStatus.EmptyReceipt, false),
        CtmMoveType.DamageReturn => (CtmCylinderStatus.ForTesting, CtmCylinderMovementStatus.DamageReturn, false),
        CtmMoveType.Scrap => (CtmCylinderStatus.Scrapped, CtmCylinderMovementStatus.Scrap, false),
        _ => (CtmCylinderStatus.AtStore, CtmCylinderMovementStatus.StockIn, false)
    };

    /// <summary>
    /// Overwrites the cylinder's status, movement, holder, stamp and time, using the local clock.
    /// It saves nothing; the caller's SaveChangesAsync does.
    /// </summary>
    private static void Move(CtmCylinder cyl, CtmCylinderStatus status, CtmCylinderMovementStatus movement,
        long? holderLedgerId, string statusRef, string user)
    {
        cyl.Status = status;
        cyl.MovementStatus = movement;
        cyl.CurrentLedgerId = holderLedgerId;
        cyl.StatusRef = statusRef;
        cyl.StatusOn = DateTime.Now;
        cyl.UserModified = user;
    }

    /// <summary>
    /// Null when the book number passes: required when the active configuration asks for it on
    /// this move type, and unique per branch and move type.
    /// </summary>
    private async Task<string?> CheckBookRefAsync(CtmTransactionEntryDto dto, long branchId)
    {
        // A blank entry becomes null, so it counts as no book number for both checks below.
        var bookRef = string.IsNullOrWhiteSpace(dto.BookRefNo) ? null : dto.BookRefNo.Trim();
        dto.BookRefNo = bookRef;
        // Picks one active configuration: a row for this branch comes before a global row with
        // null BranchId, and the highest id wins within each group. With a global row 3 and a
        // branch row 1, row 1 is used.
        var config = await _context.CtmConfigurations.AsNoTracking()
            .Where(x => x.IsActive && (x.BranchId == branchId || x.BranchId == null))
            .OrderByDescending(x => x.BranchId.HasValue).ThenByDescending(x => x.CtmConfigurationId)
            .FirstOrDefaultAsync();
        // With no configuration, or a move type not listed, the book number is optional.
        var required = config != null && dto.MoveType switch
        {
            CtmMoveType.StockIn => config.StockInBookReferenceRequired,
            CtmMoveType.Sales => config.SalesBookReferenceRequired,
            CtmMoveType.EmptyCylinderReturn => config.EmptyReceiptBookReferenceRequired,
            CtmMoveType.EmptyOutward => config.EmptyOutwardBookReferenceRequired,
            CtmMoveType.SalesReturn => config.SalesReturnBookReferenceRequired,
            CtmMoveType.EmptyOutwardReturn => config.EmptyOutwardReturnBookReferenceRequired,
            CtmMoveType.DamageReturn => config.DamageReturnBookReferenceRequired,
            CtmMoveType.Scrap => config.ScrapBookReferenceRequired,
            _ => false
        };
        if (required && bookRef == null) return "Enter the book reference number.";
        // Drafts, posted and cancelled movements all hold their numbers until they are deleted. A
        // new movement has id 0, so the id check excludes nothing.
        if (bookRef != null && await _context.CtmTransactions.AnyAsync(x => x.BranchId == branchId && x.MoveType == dto.MoveType
                && x.BookRefNo == bookRef && x.CtmTransactionId != dto.CtmTransactionId && !x.IsDeleted))
            return $"Book reference {bookRef} is already used.";
        return null;
    }

    private static void SetHeader(CtmTransaction entity, CtmTransactionEntryDto dto)
    {
        entity.BookRefNo = dto.BookRefNo;
        entity.RefDate = dto.RefDate;
        // RefYear always follows RefDate, e.g. a date in March 2025 gives 2025.
        entity.RefYear = dto.RefDate.Year;
        entity.TruckNo = dto.TruckNo;
        entity.OrderNo = dto.OrderNo;
        entity.DeliveryCompanyId = dto.DeliveryCompanyId;
        entity.ToBranchId = dto.ToBranchId;
        entity.Remarks = dto.Remarks;
    }

    /// <summary>
    /// Base query for search and count: branch, not deleted, and the move type and status only when
    /// given.
    /// </summary>
    private IQueryable<CtmTransaction> Filter(long branchId, CtmMoveType? moveType, CtmTransactionStatus? status)
    {
        var query = _context.CtmTransactions.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (moveType.HasValue) query = query.Where(x => x.MoveType == moveType.Value);
        if (status.HasValue) query = query.Where(x => x.Status == status.Value);
        return query;
    }

    /// <summary>
    /// Lines come out ordered by LineNo, so Details must already be loaded.
    /// </summary>
    private static CtmTransactionEntryDto Map(CtmTransaction e) => new()
    {
        CtmTransactionId = e.CtmTransactionId,
        RefNo = e.RefNo,
        BookRefNo = e.BookRefNo,
        RefDate = e.RefDate,
        MoveType = e.MoveType,
        Status = e.Status,
        LedgerId = e.LedgerId,
        TruckNo = e.TruckNo,
        OrderNo = e.OrderNo,
        DeliveryCompanyId = e.DeliveryCompanyId,
        ToBranchId = e.ToBranchId,
        Remarks = e.Remarks,
        Details = e.Details.OrderBy(x => x.LineNo).Select(x => new CtmTransactionDetailDto
        {
            LineNo = x.LineNo,
            ItemId = x.ItemId,
            CylinderId = x.CylinderId,
            CylinderName = x.CylinderName,
            TrackId = x.TrackId,
            RefTrackId = x.RefTrackId,
            BatchNo = x.BatchNo,
            OwnerLedgerId = x.OwnerLedgerId,
            CylinderQty = x.CylinderQty,
            BillingQty = x.BillingQty,
            Capacity = x.Capacity,
            UnitId = x.UnitId,
            Rate = x.Rate,
            RentAmount = x.RentAmount,
            CylinderRemarks = x.CylinderRemarks
        }).ToList()
    };

    private async Task<string> GetCurrentFyAsync(long branchId)
    {
        // An unknown branch gives companyId 0, which matches no year, so the code comes from
        // today's date.
        var companyId = await _context.AdmBranches.AsNoTracking()
            .Where(x => x.BranchId == branchId).Select(x => x.CompanyId).FirstOrDefaultAsync();
        // If several years are marked current and open, the one with the earliest FromDate is
        // used.
        var fy = await _context.AdmFinancialYears.AsNoTracking()
            .Where(x => x.CompanyId == companyId && x.IsCurrent && !x.IsClosed)
            .OrderBy(x => x.FromDate)
            .FirstOrDefaultAsync();
        return fy is null ? FinancialYearHelper.CodeForDate(DateTime.Now) : FinancialYearHelper.Code(fy.FromDate);
    }

    /// <summary>One series per move code and financial year, e.g. STKIN-2526-00001.</summary>
    private async Task<string> GenerateRefNoAsync(long branchId, string fy, CtmMoveType moveType)
    {
        var code = CtmMoveCodes.Code(moveType);
        // The series key joins the move code and the financial year, so each code and year keeps
        // its own count.
        var number = await _numberSeriesService.GenerateOrCreateAsync(branchId, "CTM", $"{code}-{fy}", $"{code} {fy}", 5, "");
        return $"{code}-{fy}-{number}";
    }

    /// <summary>
    /// Carries the id and RefNo, which a new movement has only after its save.
    /// </summary>
    private static CtmTransactionResultDto Ok(string message, CtmTransaction e) =>
        new() { Success = true, Message = message, CtmTransactionId = e.CtmTransactionId, RefNo = e.RefNo };

    /// <summary>
    /// Leaves the id and RefNo at their defaults.
    /// </summary>
    private static CtmTransactionResultDto Fail(string message) => new() { Success = false, Message = message };
}
