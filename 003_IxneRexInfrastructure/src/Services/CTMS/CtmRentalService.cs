/*
 * Manages per-branch daily rental rates for a party ledger and item pair, stored in
 * CtmPartyItemRentals through an EF Core context. Lookups and searches read without tracking.
 * SaveAsync checks the ledger, the item, the rate and that the effective date is unique, then
 * inserts or updates a row. DeleteAsync removes a row. Every query is scoped to the given branch
 * and skips rows flagged as deleted, and validation failures come back as result objects carrying
 * a message.
 */
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;
using Microsoft.EntityFrameworkCore;
namespace IxneRex.Infrastructure.Services.CTMS;
public class CtmRentalService : ICtmRentalService
{
    private readonly ErpDbContext _context;
    public CtmRentalService(ErpDbContext context) { _context = context; }
    /// <summary>
    /// Returns the rate of the latest active row whose effective date falls on or before the
    /// requested day. For example, with rows effective on the 1st and the 15th, a request for the
    /// 10th yields the 1st's rate. It returns null when no row qualifies, which callers must tell
    /// apart from a zero rate. Without a date, the local current time is used.
    /// </summary>
    public async Task<decimal?> GetDailyRateAsync(long branchId, long ledgerId, long itemId, DateTime? onDate)
    {
        var date = onDate ?? DateTime.Now;
        return await _context.CtmPartyItemRentals.AsNoTracking()
            .Where(x => x.BranchId == branchId && x.LedgerId == ledgerId && x.ItemId == itemId && x.IsActive && !x.IsDeleted && x.EffectiveDate.Date <= date.Date)
            .OrderByDescending(x => x.EffectiveDate)
            .Select(x => (decimal?)x.DailyRate)
            .FirstOrDefaultAsync();
    }

    public async Task<List<CtmPartyItemRentalDto>> SearchAsync(long branchId, long? ledgerId, long? itemId)
    {
        // The optional ids narrow the query only when given, and inactive rows are still listed,
        // unlike in GetDailyRateAsync.
        var query = _context.CtmPartyItemRentals.AsNoTracking().Where(x => x.BranchId == branchId && !x.IsDeleted);
        if (ledgerId.HasValue) query = query.Where(x => x.LedgerId == ledgerId.Value);
        if (itemId.HasValue) query = query.Where(x => x.ItemId == itemId.Value);
        return await query.OrderByDescending(x => x.EffectiveDate)
            .Select(x => new CtmPartyItemRentalDto
            {
                CtmPartyItemRentalId = x.CtmPartyItemRentalId,
                LedgerId = x.LedgerId,
                ItemId = x.ItemId,
                DailyRate = x.DailyRate,
                EffectiveDate = x.EffectiveDate,
                IsActive = x.IsActive,
                Remarks = x.Remarks
            }).ToListAsync();
    }

    public async Task<CtmSaveResultDto> SaveAsync(CtmPartyItemRentalDto dto, long branchId, string user)
    {
        if (!await _context.AccLedgers.AnyAsync(x => x.AccLedgerId == dto.LedgerId && x.BranchId == branchId && x.IsActive && !x.IsDeleted))
            return Fail("Select a valid party ledger.");
        if (!await _context.InvItems.AnyAsync(x => x.InvItemId == dto.ItemId && x.BranchId == branchId && x.IsActive && !x.IsDeleted))
            return Fail("Select a valid item.");
        if (dto.DailyRate < 0) return Fail("Daily rate cannot be negative.");
        // The duplicate check compares calendar dates only and excludes the row being edited. For
        // a new row the id is 0, so no existing row is excluded.
        var exists = await _context.CtmPartyItemRentals.AnyAsync(x =>
            x.BranchId == branchId && x.CtmPartyItemRentalId != dto.CtmPartyItemRentalId && !x.IsDeleted &&
            x.LedgerId == dto.LedgerId && x.ItemId == dto.ItemId && x.EffectiveDate.Date == dto.EffectiveDate.Date);
        if (exists) return Fail("A rental rate already exists for this party, item and effective date.");

        CtmPartyItemRental entity;
        // An id of 0 means insert. The entity is added before its fields are set, which works
        // because tracked changes are only written at SaveChangesAsync.
        if (dto.CtmPartyItemRentalId == 0)
        {
            entity = new CtmPartyItemRental { BranchId = branchId, UserCreated = user };
            _context.CtmPartyItemRentals.Add(entity);
        }
        else
        {
            entity = await _context.CtmPartyItemRentals.FirstOrDefaultAsync(x => x.CtmPartyItemRentalId == dto.CtmPartyItemRentalId && x.BranchId == branchId && !x.IsDeleted);
            // Edits are limited to rows of the same branch that are not deleted.
            if (entity == null) return Fail("Rental record not found.");
        }

        entity.LedgerId = dto.LedgerId;
        entity.ItemId = dto.ItemId;
        entity.DailyRate = dto.DailyRate;
        entity.EffectiveDate = dto.EffectiveDate;
        entity.IsActive = dto.IsActive;
        entity.Remarks = dto.Remarks;
        entity.UserModified = user;
        await _context.SaveChangesAsync();
        // Id is read after saving, so a new row can report the key assigned on save.
        return new CtmSaveResultDto { Success = true, Message = "Party item rental saved.", Id = entity.CtmPartyItemRentalId };
    }

    public async Task<CtmSaveResultDto> DeleteAsync(long id, long branchId)
    {
        // Uses the same branch and not-deleted filter as SaveAsync, so a row from another branch
        // reports not found.
        var entity = await _context.CtmPartyItemRentals.FirstOrDefaultAsync(x => x.CtmPartyItemRentalId == id && x.BranchId == branchId && !x.IsDeleted);
        if (entity == null) return Fail("Rental record not found.");
        _context.CtmPartyItemRentals.Remove(entity);
        await _context.SaveChangesAsync();
        return new CtmSaveResultDto { Success = true, Message = "Party item rental deleted." };
    }

    /// <summary>
    /// Builds the unsuccessful result used by each validation branch, leaving Id at its default.
    /// </summary>
    private static CtmSaveResultDto Fail(string message) => new() { Success = false, Message = message };
}
