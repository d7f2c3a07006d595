/*
 * Stores and reads per-branch rates that a party ledger is charged for an item, each valid from an
 * effective date, using the ERP database context. The lookup returns the newest active rate whose
 * effective day is on or before a given day, while the search lists every non-deleted rate, active
 * or not, newest first. Saving validates the ledger, item, rate and uniqueness of party, item and
 * day before it inserts or updates. All queries are limited to the caller's branch and skip rows
 * flagged IsDeleted.
 */
using Microsoft.EntityFrameworkCore;
using IxneRex.Core.DTOs.CTMS;
using IxneRex.Core.Entities.Accounts;
using IxneRex.Core.Entities.CTMS;
using IxneRex.Core.Entities.Inventory;
using IxneRex.Core.Interfaces.CTMS;
using IxneRex.Data.Context;

namespace IxneRex.Infrastructure.Services.CTMS
{
    public class CtmPartyRateService : ICtmPartyRateService
    {
        private readonly ErpDbContext _context;

        public CtmPartyRateService(ErpDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns null when no active rate has started by the requested day. Example: with rates
        /// effective on day 5 and day 20, a query for day 10 returns the day-5 rate.
        /// </summary>
        public async Task<decimal?> GetEffectiveRateAsync(
            long branchId, long ledgerId, long itemId, DateTime? onDate)
        {
            // With no date given, the lookup uses the local current time. Only the day part is
            // compared below, so time of day never excludes a rate.
            var date = onDate ?? DateTime.Now;
            return await _context.CtmPartyItemRates.AsNoTracking()
                .Where(x => x.BranchId == branchId && x.LedgerId == ledgerId && x.ItemId == itemId
                         && x.IsActive && !x.IsDeleted && x.EffectiveDate.Date <= date.Date)
                .OrderByDescending(x => x.EffectiveDate)
                .Select(x => (decimal?)x.Rate)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// A null ledger or item filter leaves that column unfiltered.
        /// </summary>
        public async Task<List<CtmPartyItemRateDto>> SearchAsync(
            long branchId, long? ledgerId, long? itemId)
        {
            var query = _context.CtmPartyItemRates.AsNoTracking()
                .Where(x => x.BranchId == branchId && !x.IsDeleted);
            if (ledgerId.HasValue)
                query = query.Where(x => x.LedgerId == ledgerId.Value);
            if (itemId.HasValue)
                query = query.Where(x => x.ItemId == itemId.Value);

            return await query.OrderByDescending(x => x.EffectiveDate)
                .Select(x => new CtmPartyItemRateDto
                {
                    CtmPartyItemRateId = x.CtmPartyItemRateId,
                    LedgerId = x.LedgerId,
                    ItemId = x.ItemId,
                    Rate = x.Rate,
                    EffectiveDate = x.EffectiveDate,
                    IsActive = x.IsActive,
                    Remarks = x.Remarks
                })
                .ToListAsync();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned as a message without
        /// saving anything.
        /// </summary>
        public async Task<CtmSaveResultDto> SaveRateAsync(
            CtmPartyItemRateDto dto, long branchId, string user)
        {
            if (!await _context.AccLedgers.AnyAsync(x => x.AccLedgerId == dto.LedgerId
                                                      && x.BranchId == branchId && x.IsActive && !x.IsDeleted))
                return Fail("Select a valid party ledger.");

            if (!await _context.InvItems.AnyAsync(x => x.InvItemId == dto.ItemId
                                                    && x.BranchId == branchId && x.IsActive && !x.IsDeleted))
                return Fail("Select a valid item.");

            if (dto.Rate < 0)
                return Fail("Rate cannot be negative.");

            // The current row's own id is excluded, so re-saving a rate on its existing day
            // passes. A new row has id 0, so it is checked against every existing row.
            var duplicate = await _context.CtmPartyItemRates.AnyAsync(x => x.BranchId == branchId
                && x.CtmPartyItemRateId != dto.CtmPartyItemRateId && !x.IsDeleted
                && x.LedgerId == dto.LedgerId && x.ItemId == dto.ItemId
                && x.EffectiveDate.Date == dto.EffectiveDate.Date);
            if (duplicate)
                return Fail("A rate already exists for this party, item and effective date.");

            CtmPartyItemRate entity;
            // UserCreated and BranchId are set only on insert. Both paths then take the same field
            // assignments below.
            if (dto.CtmPartyItemRateId == 0)
            {
                entity = new CtmPartyItemRate { BranchId = branchId, UserCreated = user };
                _context.CtmPartyItemRates.Add(entity);
            }
            else
            {
                // The branch filter keeps an update from reaching another branch's row even if its
                // id is known.
                entity = await _context.CtmPartyItemRates
                    .FirstOrDefaultAsync(x => x.CtmPartyItemRateId == dto.CtmPartyItemRateId
                                           && x.BranchId == branchId && !x.IsDeleted);
                if (entity is null)
                    return Fail("Rate record not found.");
            }

            entity.LedgerId = dto.LedgerId;
            entity.ItemId = dto.ItemId;
            entity.Rate = dto.Rate;
            entity.EffectiveDate = dto.EffectiveDate;
            entity.IsActive = dto.IsActive;
            entity.Remarks = dto.Remarks;
            entity.UserModified = user;

            // Id is read after SaveChangesAsync so that an inserted row reports its stored key.
            await _context.SaveChangesAsync();
            return new CtmSaveResultDto
            {
                Success = true,
                Message = "Party item rate saved.",
                Id = entity.CtmPartyItemRateId
            };
        }

        public async Task<CtmSaveResultDto> DeleteRateAsync(long id, long branchId)
        {
            var entity = await _context.CtmPartyItemRates
                .FirstOrDefaultAsync(x => x.CtmPartyItemRateId == id && x.BranchId == branchId && !x.IsDeleted);
            if (entity is null)
                return Fail("Rate record not found.");

            // The row is passed to Remove and saved in a single call. A missing or already flagged
            // row gets the not-found message instead.
            _context.CtmPartyItemRates.Remove(entity);
            await _context.SaveChangesAsync();
            return new CtmSaveResultDto { Success = true, Message = "Party item rate deleted." };
        }

        /// <summary>
        /// Shared by every validation and not-found path, leaving Id unset.
        /// </summary>
        private static CtmSaveResultDto Fail(string message) =>
            new() { Success = false, Message = message };
    }
}
